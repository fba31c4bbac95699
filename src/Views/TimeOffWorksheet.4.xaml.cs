using QUAVILIO.Products.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeOffWorksheet : ContentPage
    {
        private TimeOffWorksheetModel _viewModel;
        public TimeOffWorksheet()
        {
            InitializeComponent();
            // Set after InitializeComponent so XAML-built controls exist and bind to this model;
            // the field keeps a typed reference to the same instance.
            BindingContext = _viewModel = new TimeOffWorksheetModel();
        }

        private static DataTemplate CreateTextItemTemplate()
        {
            // The factory runs for each list item, so every row gets its own StackLayout and
            // Label.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();
                layout.Children.Add(new Label { Text = "" });
                return layout;
            });
        }
    }
}
