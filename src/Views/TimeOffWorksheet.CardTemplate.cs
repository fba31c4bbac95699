using System;

using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class TimeOffWorksheet : ContentPage
    {
        /// <summary>
        /// Builds the worksheet card in code: a Frame holding a two-column Grid whose bindings
        /// resolve against whatever BindingContext the returned view inherits, so every Path below
        /// must exist on that context.
        /// </summary>
        internal object LoadDataTemplate()
        {
            Frame fr = new Frame();
            fr.SetDynamicResource(VisualElement.StyleProperty, "frameSection");

            // Seven Auto rows match the six label/value pairs plus the closing sentence; adding a
            // line means adding a row here too. Columns split 80/20, so the value column is narrow
            // and numbers align right.
            Grid grid = new Grid()
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto,Auto,Auto,Auto,Auto"),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString(".8*,.2*"),
                ColumnSpacing = 0,
                BackgroundColor = FindColorResource("PageBackgroundColor"),
                RowSpacing = 1
            };

            // The one-pixel RowSpacing on a page-coloured grid shows through between these tinted
            // labels, which is what draws the separators.
            Label lbl1 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Available PTO Hours:" };
            Grid.SetRow(lbl1, 0);
            Grid.SetColumn(lbl1, 0);
            grid.Children.Add(lbl1);

            Label lbl2 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(lbl2, 0);
            Grid.SetColumn(lbl2, 1);
            lbl2.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "AvailablePTOHours" });
            grid.Children.Add(lbl2);

            Label lbl3 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Total Scheduled Hours:" };
            Grid.SetRow(lbl3, 1);
            Grid.SetColumn(lbl3, 0);
            grid.Children.Add(lbl3);

            Label lbl4 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(lbl4, 1);
            Grid.SetColumn(lbl4, 1);
            lbl4.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "TotalScheduledHours" });
            grid.Children.Add(lbl4);

            Label lbl5 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Bid Hours Already Committed:" };
            Grid.SetRow(lbl5, 2);
            Grid.SetColumn(lbl5, 0);
            grid.Children.Add(lbl5);

            Label lbl6 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(lbl6, 2);
            Grid.SetColumn(lbl6, 1);
            lbl6.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "HoursBid" });
            grid.Children.Add(lbl6);

            // This caption wraps because it is the longest text and shares the 80% column with the
            // others.
            Label lbl7 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Hours Bid (Not Committed) By Higher-Ranking Participants:", LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(lbl7, 3);
            Grid.SetColumn(lbl7, 0);
            grid.Children.Add(lbl7);

            Label lbl8 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(lbl8, 3);
            Grid.SetColumn(lbl8, 1);
            // The caption in row 3 speaks of uncommitted bids while this binds
            // BidHoursAlreadyCommitted; row 2 binds HoursBid beside the committed caption.
            lbl8.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "BidHoursAlreadyCommitted" });
            grid.Children.Add(lbl8);

            Label lbl9 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Likely Remaining Hours Of PTO:" };
            Grid.SetRow(lbl9, 4);
            Grid.SetColumn(lbl9, 0);
            grid.Children.Add(lbl9);

            Label lbl10 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(lbl10, 4);
            Grid.SetColumn(lbl10, 1);
            lbl10.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "LikelyRemainingHours" });
            grid.Children.Add(lbl10);

            Label lbl11 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Your Calculated Likelihood Score:" };
            Grid.SetRow(lbl11, 5);
            Grid.SetColumn(lbl11, 0);
            grid.Children.Add(lbl11);

            Label lbl12 = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(lbl12, 5);
            Grid.SetColumn(lbl12, 1);
            // The score takes three decimals, unlike the two used for hours, and its colour
            // follows the same LikelihoodPartitionColor as the sentence below, so both change
            // together.
            lbl12.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.000}", Path = "CalculatedLikelihood" });
            lbl12.SetBinding(Label.TextColorProperty, new Binding { Path = "LikelihoodPartitionColor" });
            grid.Children.Add(lbl12);

            // The sentence spans both columns and has no padding, unlike the rows above.
            Label lbl13 = new Label() { LineBreakMode = LineBreakMode.WordWrap, BackgroundColor = FindColorResource("RoundedViewBackGroundColor") };
            Grid.SetRow(lbl13, 6);
            Grid.SetColumnSpan(lbl13, 2);
            FormattedString fs = new FormattedString();
            fs.Spans.Add(new Span { Text = "Based On This Data, You Are " });
            // Only the middle span is bound; the fixed text on both sides assumes
            // LikelihoodPartitionVerbiage fits "You Are ... To Have".
            Span spanSoft = new Span();
            spanSoft.SetBinding(Span.TextProperty, "LikelihoodPartitionVerbiage");
            spanSoft.SetBinding(Span.TextColorProperty, "LikelihoodPartitionColor");
            fs.Spans.Add(spanSoft);
            fs.Spans.Add(new Span { Text = " To Have Time Off Approved On This Date." });
            lbl13.FormattedText = fs;
            grid.Children.Add(lbl13);

            fr.Content = grid;
            return fr;
        }

        /// <summary>
        /// Page resources win over application resources. A key missing from both throws from the
        /// application dictionary indexer, and a non-Color value throws at the cast.
        /// </summary>
        private Color FindColorResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Color)value;
            return (Color)Application.Current.Resources[key];
        }
    }
}
