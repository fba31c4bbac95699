/*
 * Passes a message string straight to App Center Analytics as an event name, with no properties
 * attached.
 */
using Microsoft.AppCenter.Analytics;

namespace QUAVILIO.Products.Mobile.Utilities
{
    public static class AnalyticsHandler
    {
        public static void TrackEvent(string message)
        {
            Analytics.TrackEvent(message);
        }
    }
}
