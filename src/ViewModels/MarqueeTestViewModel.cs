/*
 * Declares a view model with no state or logic of its own beyond what its base class provides.
 */
namespace QUAVILIO.Products.Mobile.ViewModels
{
    public class MarqueeTestViewModel : BaseViewModel
    {
        public MarqueeTestViewModel()
        {

        }
    }
}
