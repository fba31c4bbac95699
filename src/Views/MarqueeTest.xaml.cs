/*
 * Declares a page whose members Preserve keeps from linker removal; its constructor sets nothing
 * up and loads no layout.
 */
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QUAVILIO.Products.Mobile.Views
{
    [DesignTimeVisible(true)]
    [Preserve(AllMembers = true)]
    public partial class MarqueeTest : ContentPage
    {
        public MarqueeTest()
        {
        }
    }
}
