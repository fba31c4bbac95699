// Stand-in for the Xamarin.Forms.DebugRainbows package (not served here): only the IsDebug
// attached property the pages set; it draws nothing.
namespace Xamarin.Forms.DebugRainbows
{
    public static class DebugRainbow
    {
        public static readonly BindableProperty IsDebugProperty =
            BindableProperty.CreateAttached("IsDebug", typeof(bool), typeof(DebugRainbow), false);

        public static bool GetIsDebug(BindableObject view) => (bool)view.GetValue(IsDebugProperty);

        public static void SetIsDebug(BindableObject view, bool value) => view.SetValue(IsDebugProperty, value);
    }
}
