using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Effects
{
    /// <summary>
    /// Removes the native underline of pickers; the platform projects carry the effect itself.
    /// </summary>
    public class BorderlessEntryEffect : RoutingEffect
    {
        public BorderlessEntryEffect() : base("QUAVILIO.BorderlessEntryEffect")
        {
        }
    }

    /// <summary>
    /// Gives entries a clear button; the platform projects carry the effect itself.
    /// </summary>
    public class ClearEntryEffect : RoutingEffect
    {
        public ClearEntryEffect() : base("QUAVILIO.ClearEntryEffect")
        {
        }
    }
}
