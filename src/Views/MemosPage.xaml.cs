/*
 * Shows the memos fetched from a web service, reloading them when the page appears, on
 * pull-to-refresh and after a memo is dismissed. All three paths go through GetMemos, which shows
 * an activity indicator, binds the fetched data to the list, toggles the empty-state label and
 * then stops the indicator and the refresh spinner. Dismissing posts the memo's id before
 * reloading. Failures are saved through the exception handler instead of being shown, so the page
 * stays usable.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUAVILIO.Products.Mobile.Resources;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.ViewModels;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemosPage : ContentPage
    {
        public MemosPage()
        {
            InitializeComponent();
            Page.SetUseSafeArea(On<iOS>(), true);
            // Starts hidden so the empty-state label doesn't appear before the first fetch has
            // reported a count.
            NoMemos.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            TitleView tv = new TitleView();
            tv.SetTitle(AppResources.NavigationMemos, this);
           
            // GetMemos is async void, so the analytics event below is tracked without waiting for
            // the fetch to finish.
            GetMemos();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Memos Page Loaded");
        }

        private async void Dismiss_Clicked(object sender, EventArgs e)
        {
            WebService client = new WebService();
            try
            {
                // The tap gesture's parameter must be the row's MemoDataRoot; any other value
                // makes the cast throw, which is caught and saved below.
                MemoDataRoot memo = (MemoDataRoot)((TappedEventArgs)e).Parameter;
                await client.PostMemoDismiss(memo.MemoId);

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Memo Dismissed");
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler exception = new AppCenterExceptionHandler(ex);
                exception.Save();
            }
            // Reloads after both success and failure, so the list matches the server either way.
            GetMemos();            
        }

        private async void GetMemos()
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            WebService client = new WebService();
            try
            {
                MemoRoot memoRoot = await client.GetMemos();
                if (memoRoot.Success)
                {
                    // When Success is false the previously bound items stay in the list.
                    MemoList.ItemsSource = memoRoot.Data;
                }

                if (memoRoot.Data.Count == 0)
                    NoMemos.IsVisible = true;
                else
                    NoMemos.IsVisible = false;

            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler exception = new AppCenterExceptionHandler(ex);
                exception.Save();
            }

            // Runs after both success and a caught exception, so neither the indicator nor the
            // pull-to-refresh spinner is left spinning.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            MemoList.EndRefresh();
        }

        private void MemoList_Refreshing(object sender, EventArgs e)
        {
            // GetMemos ends the pull-to-refresh spinner once the fetch finishes.
            GetMemos();
        }
    }
}
