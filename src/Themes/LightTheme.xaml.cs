/*
 * Code-behind for a resource dictionary whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Fills this dictionary from its XAML; without this call it holds nothing.
            InitializeComponent();
        }
    }
}
