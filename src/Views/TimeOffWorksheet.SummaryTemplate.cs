/*
 * Builds the card template for a worksheet summary. Each time the template is used, it creates a
 * frame holding a two-column grid. Rows 0–5 pair a fixed caption on the left with a formatted,
 * bound value on the right. Row 6 is a full-width sentence whose middle part and colour come from
 * bindings. Colours come from the page's resources first and then the application's, and a key
 * missing from both throws.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
	public partial class TimeOffWorksheet : ContentPage
	{
		/// <summary>
		/// Each get returns a new template, and the template calls the factory once per item. So
		/// every item gets its own frame, whose bindings resolve against that item's
		/// BindingContext.
		/// </summary>
		private DataTemplate WorksheetSummaryTemplate => new DataTemplate(CreateWorksheetSummaryFrame);

		private Frame CreateWorksheetSummaryFrame()
		{
			var frame = new Frame();
			frame.SetDynamicResource(VisualElement.StyleProperty, "frameSection");

			var grid = new Grid
			{
				ColumnSpacing = 0,
				RowSpacing = 1,
				BackgroundColor = GetResourceColor("PageBackgroundColor")
			};
			// Seven auto-height rows: six caption/value pairs plus the verdict sentence in row 6.
			for (int row = 0; row < 7; row++)
			{
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			// Star sizes of .8 and .2 split the width 4:1, so a 300-unit grid gives 240 and 60.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.8, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.2, GridUnitType.Star) });

			AddCaption(grid, 0, "Available PTO Hours:", false);
			// "{0:0.00}" shows 12.5 as "12.50".
			AddValue(grid, 0, "AvailablePTOHours", "{0:0.00}");

			AddCaption(grid, 1, "Total Scheduled Hours:", false);
			AddValue(grid, 1, "TotalScheduledHours", "{0:0.00}");

			AddCaption(grid, 2, "Bid Hours Already Committed:", false);
			AddValue(grid, 2, "HoursBid", "{0:0.00}");

			AddCaption(grid, 3, "Hours Bid (Not Committed) By Higher-Ranking Participants:", true);
			AddValue(grid, 3, "BidHoursAlreadyCommitted", "{0:0.00}");

			AddCaption(grid, 4, "Likely Remaining Hours Of PTO:", false);
			AddValue(grid, 4, "LikelyRemainingHours", "{0:0.00}");

			AddCaption(grid, 5, "Your Calculated Likelihood Score:", false);
			// Three decimals here, so 0.4567 shows as "0.457".
			var likelihoodLabel = AddValue(grid, 5, "CalculatedLikelihood", "{0:0.000}");
			// Uses the same colour property as the verdict span, so the score and the verdict word
			// always share a colour.
			likelihoodLabel.SetBinding(Label.TextColorProperty, "LikelihoodPartitionColor");

			var verdictSpan = new Span();
			verdictSpan.SetBinding(Span.TextProperty, "LikelihoodPartitionVerbiage");
			verdictSpan.SetBinding(Span.TextColorProperty, "LikelihoodPartitionColor");

			var verdict = new FormattedString();
			verdict.Spans.Add(new Span { Text = "Based On This Data, You Are " });
			verdict.Spans.Add(verdictSpan);
			verdict.Spans.Add(new Span { Text = " To Have Time Off Approved On This Date." });

			var summaryLabel = new Label
			{
				LineBreakMode = LineBreakMode.WordWrap,
				BackgroundColor = GetResourceColor("RoundedViewBackGroundColor"),
				FormattedText = verdict
			};
			Grid.SetRow(summaryLabel, 6);
			// Spanning both columns lets the sentence use the full grid width.
			Grid.SetColumnSpan(summaryLabel, 2);
			grid.Children.Add(summaryLabel);

			frame.Content = grid;
			return frame;
		}

		private void AddCaption(Grid grid, int row, string text, bool wrap)
		{
			var label = new Label
			{
				Padding = new Thickness(5),
				BackgroundColor = GetResourceColor("RoundedViewBackGroundColor"),
				Text = text
			};
			// Only the caller passing true (row 3's long caption) gets word wrapping.
			if (wrap)
			{
				label.LineBreakMode = LineBreakMode.WordWrap;
			}
			Grid.SetRow(label, row);
			Grid.SetColumn(label, 0);
			grid.Children.Add(label);
		}

		private Label AddValue(Grid grid, int row, string path, string format)
		{
			var label = new Label
			{
				Padding = new Thickness(5),
				BackgroundColor = GetResourceColor("RoundedViewBackGroundColor"),
				HorizontalTextAlignment = TextAlignment.End
			};
			label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
			Grid.SetRow(label, row);
			Grid.SetColumn(label, 1);
			grid.Children.Add(label);
			return label;
		}

		private Color GetResourceColor(string key)
		{
			object value;
			// Page resources are checked first, so a page-level key overrides an application-level
			// one. A value that is not a Color fails at the cast.
			if (Resources.TryGetValue(key, out value) || Application.Current.Resources.TryGetValue(key, out value))
			{
				return (Color)value;
			}
			throw new KeyNotFoundException(key);
		}
	}
}
