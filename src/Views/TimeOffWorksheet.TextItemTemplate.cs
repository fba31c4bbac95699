/*
 * Supplies a static data template in which every realized item is a stack layout holding a single
 * label whose text is an empty string.
 */
using QUAVILIO.Products.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class TimeOffWorksheet : ContentPage
    {
        private TimeOffWorksheetModel _viewModel;
        private static DataTemplate CreateTextItemTemplate()
        {
            // The lambda runs once per realized item, so items do not share layout or label
            // instances.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();
                layout.Children.Add(new Label { Text = "" });
                return layout;
            });
        }
    }
}
