/*
 * Shows the agent's notifications in a pull-to-refresh list and sends an accept, decline or
 * dismiss answer for a tapped card. OnAppearing sets the title and loads the list through
 * GetNotifications, which also runs on pull-to-refresh and after every answer. Each load swaps in
 * the server's items, sets the empty-state label, and stops both the activity indicator and the
 * list's refresh spinner. The three button handlers share Respond, passing the WebService call and
 * the analytics event name. Both paths are async void, and their exceptions are saved through
 * AppCenterExceptionHandler instead of propagating.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUAVILIO.Products.Mobile.Resources;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using Rg.Plugins.Popup.Services;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsPage : ContentPage
    {
        public NotificationsPage()
        {
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);
            // Stays hidden until a load sets it from the list's count.
            NoNotifications.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            TitleView tv = new TitleView();
            tv.SetTitle(AppResources.NavigationNotifications, this);

            // Runs each time the page appears, so coming back to the page reloads the list.
            GetNotifications();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Notifications Page Loaded");
        }

        private void Accept_Clicked(object sender, EventArgs e) =>
            Respond(sender, (client, id) => client.PostNotificationAccept(id), "Notification Accepted");

        private void Decline_Clicked(object sender, EventArgs e) =>
            Respond(sender, (client, id) => client.PostNotificationDecline(id), "Notification Declined");

        private void Dismiss_Clicked(object sender, EventArgs e) =>
            Respond(sender, (client, id) => client.PostNotificationDismiss(id), "Notification Dismissed");

        /// <summary>
        /// Sends the answer for the notification of the tapped card; a refusal shows the server's
        /// message. The list reloads from the server after every answer.
        /// </summary>
        private async void Respond(object sender, Func<WebService, int, Task<MobileMessageResponseRoot>> send, string analyticsEvent)
        {
            WebService client = new WebService();
            try
            {
                // The button's CommandParameter must hold the notification; anything else throws
                // InvalidCastException, which the catch saves.
                NotificationDataRoot notification = (NotificationDataRoot)((Button)sender).CommandParameter;
                MobileMessageResponseRoot response = await send(client, notification.MobileNotificationId);

                // A null response, which WebService returns when no reply came, throws here and
                // lands in the catch, so no popup is shown.
                if (!response.Success)
                {
                    InfoPopup infoPopup = new InfoPopup
                    {
                        TitleText = AppResources.AlertTitleInformation,
                        MessageText = response.Message,
                        ButtonText = AppResources.AlertButtonOk
                    };
                    await PopupNavigation.Instance.PushAsync(infoPopup);
                }

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(analyticsEvent);
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler exception = new AppCenterExceptionHandler(ex);
                exception.Save();
            }
            // Placed outside the try, so the list reloads even when the answer failed.
            GetNotifications();
        }

        private async void GetNotifications()
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            WebService client = new WebService();
            try
            {
                NotificationRoot notificationRoot = await client.GetNotifications();
                // On a failed reply the previous items stay in the list.
                if (notificationRoot.Success)
                {
                    NotificationList.ItemsSource = notificationRoot.Data;
                }

                // Also read when Success is false, from that reply's Data. A null reply throws
                // here and goes to the catch, and the indicator still stops because the stop calls
                // follow the catch.
                NoNotifications.IsVisible = notificationRoot.Data.Count == 0;
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler exception = new AppCenterExceptionHandler(ex);
                exception.Save();
            }

            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            // Called after every load, not only after pull-to-refresh.
            NotificationList.EndRefresh();
        }

        private void NotificationList_Refreshing(object sender, EventArgs e)
        {
            GetNotifications();
        }
    }
}
