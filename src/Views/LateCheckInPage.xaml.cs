/*
 * Lets an agent report a late check-in by choosing an estimated delay from a localized picker and
 * entering an explanation, then posts it to the web service. The constructor builds the fixed list
 * of delay labels, and OnAppearing binds that list to the picker each time the page is shown. On
 * save, the build version gate and ValidateForm must both pass before the selected label is turned
 * into a minute count and sent. The outcome is shown in an InfoPopup, and the page then scrolls
 * back to the top.
 */
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using System;
using QUAVILIO.Products.Mobile.Models.Agent;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LateCheckInPage : ContentPage
    {
        public LateCheckInPage()
        {
            InitializeComponent();

            // Keeps page content inside the iOS safe area so it is not drawn under the notch or
            // the home indicator.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), true);

            // The order here is the order shown in the picker; SaveButton_Clicked maps the
            // selection back to minutes by comparing against these same resource strings, not by
            // index.
            LateCheckinTimes = new string[]
            {
                AppResources.LateCheckinTimesFiveMinutes,
                AppResources.LateCheckinTimesTenMinutes,
                AppResources.LateCheckinTimesFifteenMinutes,
                AppResources.LateCheckinTimesTwentyMinutes,
                AppResources.LateCheckinTimesThirtyMinutes,
                AppResources.LateCheckinTimesFortyFiveMinutes,
                AppResources.LateCheckinTimesOneHour,
                AppResources.LateCheckinTimesTwoHours,
                AppResources.LateCheckinTimesThreeHours,
                AppResources.LateCheckinTimesFourHours
            };

            // Both labels take their starting text from the XAML and pass it through the
            // AddColonSpace extension once, at construction.
            LateCheckInEstimatedLateTime.Text = LateCheckInEstimatedLateTime.Text.AddColonSpace();
            LateCheckinExplanation.Text = LateCheckinExplanation.Text.AddColonSpace();
        }

        private readonly string[] LateCheckinTimes;

        /// <summary>
        /// Runs on every appearance, so the title view and the picker source are set again each
        /// time the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            TitleView titleView = new TitleView();
            titleView.SetTitle(AppResources.NavigationLateCheckIn, this);
            LateCheckinPicker.ItemsSource = LateCheckinTimes;

            Analytics.TrackEvent("LateCheckin Page Loaded");
        }

        /// <summary>
        /// Runs the version gate, then validation, then the post; the scroll to top and the
        /// analytics event run on every path, including a failed version check or failed
        /// validation.
        /// </summary>
        private async void SaveButton_Clicked(object sender, EventArgs e)
        {
            // A missing preference reads as 0, and the stored build must be strictly greater than
            // the minimum; a value equal to it gets the version popup.
            if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.LateCheckInMinimum)
            {
                if (ValidateForm())
                {
                    ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

                    string lateTimeEstimate;

                    // Matches the selected label by exact string equality with the localized
                    // resources; for example, selecting AppResources.LateCheckinTimesOneHour
                    // yields "60".
                    if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesFiveMinutes)
                    {
                        lateTimeEstimate = "5";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesTenMinutes)
                    {
                        lateTimeEstimate = "10";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesFifteenMinutes)
                    {
                        lateTimeEstimate = "15";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesTwentyMinutes)
                    {
                        lateTimeEstimate = "20";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesThirtyMinutes)
                    {
                        lateTimeEstimate = "30";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesFortyFiveMinutes)
                    {
                        lateTimeEstimate = "45";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesOneHour)
                    {
                        lateTimeEstimate = "60";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesTwoHours)
                    {
                        lateTimeEstimate = "120";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesThreeHours)
                    {
                        lateTimeEstimate = "180";
                    }
                    else if ((string)LateCheckinPicker.SelectedItem == AppResources.LateCheckinTimesFourHours)
                    {
                        lateTimeEstimate = "240";
                    }
                    else
                    {
                        // Any selection that matches none of the labels is sent as "0" minutes.
                        lateTimeEstimate = "0";
                    }

                    WebService webService = new WebService();

                    try
                    {
                        // Posts an empty first argument, the minutes as a string, the raw
                        // explanation text and the Late status.
                        ScheduleCheckin scheduleCheckin = await webService.PostAgentScheduleCheckin(string.Empty, lateTimeEstimate, Explanation.Text, Constants.CheckInStatus.Late);

                        string title;
                        string message;

                        // On failure, the server's own Message is shown under the same information
                        // title used for success.
                        if (scheduleCheckin.Success == true)
                        {
                            title = AppResources.AlertTitleInformation;
                            message = AppResources.AlertMessageLateCheckinSuccess;
                        }
                        else
                        {
                            title = AppResources.AlertTitleInformation;
                            message = scheduleCheckin.Message;
                        }

                        InfoPopup infoPopup = new InfoPopup()
                        {
                            TitleText = title,
                            MessageText = message,
                            ButtonText = AppResources.AlertButtonOk
                        };

                        await PopupNavigation.Instance.PushAsync(infoPopup);
                    }
                    catch (Exception exception)
                    {
                        AppCenterExceptionHandler appCenterExceptionHandler = new AppCenterExceptionHandler(exception);
                        appCenterExceptionHandler.Save();
                    }

                    // Reached after both success and a caught exception, so the content is
                    // restored either way.
                    ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
                }
            }
            else
            {
                InfoPopup infoPopup = new InfoPopup()
                {
                    TitleText = AppResources.AlertTitleInformation,
                    MessageText = AppResources.AlertMessageVersion,
                    ButtonText = AppResources.AlertButtonOk
                };

                await PopupNavigation.Instance.PushAsync(infoPopup);
            }

            await LateScroll.ScrollToAsync(0, 0, false);

            Analytics.TrackEvent("LateCheckIn Submitted");
        }

        private void Explanation_Completed(object sender, EventArgs e)
        {
            // Returns the view to the top once the explanation entry is completed.
            LateScroll.ScrollToAsync(0, 0, false);
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // The leading // makes this an absolute Shell route to the dashboard.
            Shell.Current.GoToAsync("//DashboardPage");
        }

        /// <summary>
        /// Checks the picker first and then the explanation, so only the first missing field is
        /// reported; whitespace-only text passes the IsNullOrEmpty check.
        /// </summary>
        private bool ValidateForm()
        {
            if (LateCheckinPicker.SelectedItem == null)
            {
                InfoPopup infoPopup = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageLateTimeRequired,
                    ButtonText = AppResources.AlertButtonOk
                };

                PopupNavigation.Instance.PushAsync(infoPopup);

                return false;
            }
            else if (string.IsNullOrEmpty(Explanation.Text))
            {
                InfoPopup infoPopup = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageExplanationRequired,
                    ButtonText = AppResources.AlertButtonOk
                };

                PopupNavigation.Instance.PushAsync(infoPopup);

                return false;
            }

            return true;
        }
    }
}
