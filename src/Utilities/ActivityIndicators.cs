/*
 * Toggles a loading view: Start runs the spinner and swaps the content stack for the activity
 * stack, and Stop swaps them back, so callers pair Start before a slow task with Stop after it.
 */
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Utilities
{
    public static class ActivityIndicators
    {
        public static void StartActivityIndicator(ActivityIndicator activityIndicator, StackLayout contentStack, StackLayout activityStack)
        {
            activityIndicator.IsRunning = true;
            contentStack.IsVisible = false;
            activityStack.IsVisible = true;
        }

        public static void StopActivityIndicator(ActivityIndicator activityIndicator, StackLayout contentStack, StackLayout activityStack)
        {
            activityStack.IsVisible = false;
            contentStack.IsVisible = true;
            activityIndicator.IsRunning = false;
        }
    }
}
