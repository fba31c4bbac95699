/*
 * Loads the current user's time-off requests from a web service into a pull-to-refresh list and
 * opens a page for creating new requests. Every appearance and every pull-to-refresh runs
 * GetTimeOff, which shows a busy overlay, fetches the data, binds its detail events to the list
 * and records failures with App Center.
 */
using System;
using Microsoft.AppCenter.Analytics;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeOffRequestsPage : ContentPage
    {
        public TimeOffRequestsPage()
        {
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            TitleView titleView = new TitleView();
            titleView.SetTitle(AppResources.ResourceManager.GetString("NavigationTimeOffRequests"), this);
            // GetTimeOff is async void and not awaited, so the analytics event is sent before
            // loading finishes.
            GetTimeOff();

            Analytics.TrackEvent("TimeOffRequest Page Loaded", null);
        }

        private async void NewTimeOffRequest_Clicked(object sender, EventArgs e)
        {
            // Coming back from the new-request page raises OnAppearing again, which reloads the
            // list.
            await Shell.Current.Navigation.PushAsync(new TimeOffRequestNewPage());
        }

        protected void ListItems_Refreshing(object sender, EventArgs e)
        {
            // GetTimeOff ends the pull-to-refresh spinner once the data has arrived.
            GetTimeOff();
        }

        private async void GetTimeOff()
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            WebService webService = new WebService();
            try
            {
                TimeOffRoot timeOffRoot = await webService.GetTimeOff();

                // When Success is false, the list keeps its previous items and no message is
                // shown.
                if (timeOffRoot.Success)
                {
                    TimeOffRequestList.ItemsSource = timeOffRoot.Data.DetailEvents;
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps an exception out of the async void method, where it would
                // otherwise go unobserved by any caller.
                var crashes = new AppCenterExceptionHandler(ex);
                crashes.Save();
            }

            // This runs after both success and a caught exception, so the overlay and the
            // pull-to-refresh spinner always clear.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            TimeOffRequestList.EndRefresh();
        }
    }
}
