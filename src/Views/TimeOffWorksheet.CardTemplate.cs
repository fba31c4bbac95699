/*
 * Builds, in code, the card shown for each item of the time-off worksheet: a framed two-column
 * grid of captions and bound values, ending in a sentence that states the verdict.
 * LoadDataTemplate creates a new visual tree on each call. Its bindings set no Source, so they
 * resolve against whatever BindingContext the card receives. FindColorResource supplies every
 * background colour, looking first in the page's resources and then in the application's.
 */
using System;

using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class TimeOffWorksheet : ContentPage
    {
        /// <summary>
        /// Returns object rather than View, which fits the Func&lt;object&gt; factory that a
        /// Xamarin.Forms DataTemplate accepts. Each call builds a separate Frame, so cards never
        /// share label instances.
        /// </summary>
        internal object LoadDataTemplate()
        {
            Frame frame = new Frame();
            // A dynamic resource, so the frame picks up a later change to "frameSection" instead
            // of keeping the style it had when built.
            frame.SetDynamicResource(VisualElement.StyleProperty, "frameSection");

            Grid grid = new Grid()
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto,Auto,Auto,Auto,Auto"),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString(".8*,.2*"),
                ColumnSpacing = 0,
                BackgroundColor = FindColorResource("PageBackgroundColor"),
                RowSpacing = 1
            };

            Label availableCaption = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Available PTO Hours:" };
            Grid.SetRow(availableCaption, 0);
            Grid.SetColumn(availableCaption, 0);
            grid.Children.Add(availableCaption);

            // End alignment right-aligns the number in the narrow column.
            Label availableValue = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(availableValue, 0);
            Grid.SetColumn(availableValue, 1);
            // "{0:0.00}" always shows two decimals, so a bound value of 12.5 reads "12.50". The
            // same format is used for every hours row.
            availableValue.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "AvailablePTOHours" });
            grid.Children.Add(availableValue);

            Label scheduledCaption = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Total Scheduled Hours:" };
            Grid.SetRow(scheduledCaption, 1);
            Grid.SetColumn(scheduledCaption, 0);
            grid.Children.Add(scheduledCaption);

            Label scheduledValue = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(scheduledValue, 1);
            Grid.SetColumn(scheduledValue, 1);
            scheduledValue.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "TotalScheduledHours" });
            grid.Children.Add(scheduledValue);

            Label committedCaption = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Bid Hours Already Committed:" };
            Grid.SetRow(committedCaption, 2);
            Grid.SetColumn(committedCaption, 0);
            grid.Children.Add(committedCaption);

            Label committedValue = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(committedValue, 2);
            Grid.SetColumn(committedValue, 1);
            committedValue.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "HoursBid" });
            grid.Children.Add(committedValue);

            // This caption is the longest, so WordWrap lets it break across lines inside the 80%
            // column, and its Auto row grows to fit.
            Label notCommittedCaption = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Hours Bid (Not Committed) By Higher-Ranking Participants:", LineBreakMode = LineBreakMode.WordWrap };
            Grid.SetRow(notCommittedCaption, 3);
            Grid.SetColumn(notCommittedCaption, 0);
            grid.Children.Add(notCommittedCaption);

            Label notCommittedValue = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(notCommittedValue, 3);
            Grid.SetColumn(notCommittedValue, 1);
            notCommittedValue.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "BidHoursAlreadyCommitted" });
            grid.Children.Add(notCommittedValue);

            Label remainingCaption = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Likely Remaining Hours Of PTO:" };
            Grid.SetRow(remainingCaption, 4);
            Grid.SetColumn(remainingCaption, 0);
            grid.Children.Add(remainingCaption);

            Label remainingValue = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(remainingValue, 4);
            Grid.SetColumn(remainingValue, 1);
            remainingValue.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.00}", Path = "LikelyRemainingHours" });
            grid.Children.Add(remainingValue);

            Label likelihoodCaption = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), Text = "Your Calculated Likelihood Score:" };
            Grid.SetRow(likelihoodCaption, 5);
            Grid.SetColumn(likelihoodCaption, 0);
            grid.Children.Add(likelihoodCaption);

            Label likelihoodValue = new Label() { Padding = new Thickness(5), BackgroundColor = FindColorResource("RoundedViewBackGroundColor"), HorizontalTextAlignment = TextAlignment.End };
            Grid.SetRow(likelihoodValue, 5);
            Grid.SetColumn(likelihoodValue, 1);
            // The score gets three decimals, so 0.4567 shows as "0.457".
            likelihoodValue.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:0.000}", Path = "CalculatedLikelihood" });
            // The colour binding uses the same path as verdictSpan below, so the score and the
            // verdict word are always coloured alike.
            likelihoodValue.SetBinding(Label.TextColorProperty, new Binding { Path = "LikelihoodPartitionColor" });
            grid.Children.Add(likelihoodValue);

            Label verdictLabel = new Label() { LineBreakMode = LineBreakMode.WordWrap, BackgroundColor = FindColorResource("RoundedViewBackGroundColor") };
            Grid.SetRow(verdictLabel, 6);
            // No column is set, so the label starts at the default column 0 and spans both columns
            // to fill the whole bottom row.
            Grid.SetColumnSpan(verdictLabel, 2);
            // Mixes fixed text with one bound span, so only the middle word or phrase changes with
            // the item.
            FormattedString verdict = new FormattedString();
            verdict.Spans.Add(new Span { Text = "Based On This Data, You Are " });
            Span verdictSpan = new Span();
            // Uses the path-only SetBinding overload, which has the same effect as a Binding with
            // just Path set.
            verdictSpan.SetBinding(Span.TextProperty, "LikelihoodPartitionVerbiage");
            verdictSpan.SetBinding(Span.TextColorProperty, "LikelihoodPartitionColor");
            verdict.Spans.Add(verdictSpan);
            verdict.Spans.Add(new Span { Text = " To Have Time Off Approved On This Date." });
            verdictLabel.FormattedText = verdict;
            grid.Children.Add(verdictLabel);

            // The grid is the frame's only content, so the card's size comes from the grid.
            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// The cast assumes the resource stored under key is a Color. Any other type makes the cast
        /// throw.
        /// </summary>
        private Color FindColorResource(string key)
        {
            // TryGetValue returns false instead of throwing when the page has no entry for key,
            // and the code then falls back to the application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Color)value;
            // Unlike TryGetValue, the ResourceDictionary indexer throws KeyNotFoundException when
            // the application resources also lack key.
            return (Color)Application.Current.Resources[key];
        }
    }
}
