/*
 * Supplies two item templates for the time-off worksheet: an empty placeholder and a framed card
 * for each calendar. Each is built in code whenever the template creates a cell, and the card
 * takes its values by binding to the item's properties.
 */
using QUAVILIO.Products.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class TimeOffWorksheet : ContentPage
    {
        /// <summary>
        /// Each instance is a stack with one blank label, so a row is present without showing any
        /// data.
        /// </summary>
        private static DataTemplate CreateEmptyItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var stack = new StackLayout();
                stack.Children.Add(new Label { Text = "" });
                return stack;
            });
        }

        private static DataTemplate CreateCalendarItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var frame = new Frame { Margin = new Thickness(0, 5, 0, 5) };
                // Set as a dynamic resource, so the frame restyles when a theme change replaces
                // frameSection in the app resources.
                frame.SetDynamicResource(VisualElement.StyleProperty, "frameSection");

                var stack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

                var nameLabel = new Label();
                // Binding paths are resolved against each item's BindingContext; a path the item
                // lacks leaves the label empty.
                nameLabel.SetBinding(Label.TextProperty, "Name");
                stack.Children.Add(nameLabel);

                // Two auto-sized rows by three auto-sized columns, with captions on the top row
                // and bound values beneath them.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                // Children.Add takes the column and then the row, so this caption sits in column
                // 0, row 0, above the start date in column 0, row 1.
                grid.Children.Add(new Label { Text = "Calendar start" }, 0, 0);

                var fromLabel = new Label();
                fromLabel.SetBinding(Label.TextProperty, "FromDateString");
                grid.Children.Add(fromLabel, 0, 1);

                grid.Children.Add(new Label { Text = "Calendar end" }, 1, 0);

                var thruLabel = new Label();
                thruLabel.SetBinding(Label.TextProperty, "ThruDateString");
                grid.Children.Add(thruLabel, 1, 1);

                grid.Children.Add(new Label { Text = "Default rank" }, 2, 0);

                var ordinalLabel = new Label();
                ordinalLabel.SetBinding(Label.TextProperty, "Ordinal");
                grid.Children.Add(ordinalLabel, 2, 1);

                stack.Children.Add(grid);

                frame.Content = stack;
                return frame;
            });
        }
    }
}
