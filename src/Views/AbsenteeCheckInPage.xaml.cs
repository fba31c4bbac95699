/*
 * A page for filing an absentee check-in. Each time it appears, it loads event types from
 * WebService into a picker and a name-to-id map. The save handler checks the stored build number
 * and the form, then posts the mapped id with the explanation and reports the outcome in a popup.
 * The EventTypes dictionary links loading to saving: the picker shows only names, and saving looks
 * up the id by the selected name. Both network calls wrap the request in the activity indicator
 * and pass exceptions to AppCenterExceptionHandler instead of showing them.
 */
using System;
using System.Collections.Generic;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsenteeCheckInPage : ContentPage
    {
        /// <summary>
        /// Keyed by displayed name and holding ExceptionTypeId, so if two results share a name,
        /// only the first id is kept and used on save.
        /// </summary>
        private readonly Dictionary<string, int> EventTypes = new Dictionary<string, int>();

        public AbsenteeCheckInPage()
        {
            InitializeComponent();

            // Change this to be true for iPhoneX to allow top notch
            On<iOS>().SetUseSafeArea(true);

            // Done in the constructor rather than OnAppearing, so each label is altered once per
            // page instance however often the page reappears.
            AbsenteeCheckInRequestType.Text = AbsenteeCheckInRequestType.Text.AddColonSpace();
            AbsenteeCheckInExplanation.Text = AbsenteeCheckInExplanation.Text.AddColonSpace();

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            TitleView tv = new TitleView();
            tv.SetTitle(AppResources.NavigationAbsenteeCheckIn, this);

            // GetEventTypes is async void, so OnAppearing does not wait for it and the analytics
            // event below is tracked before the list has loaded.
            GetEventTypes();

            Analytics.TrackEvent("Absentee Page Loaded");
        }

        /// <summary>
        /// Keeps only types that are neither work nor queue and have a name other than the empty
        /// string. For example, results "Sick" (IsWork false, IsQueue false) and "Break" (IsWork
        /// true) add only "Sick". The Contains and ContainsKey checks stop repeat appearances from
        /// duplicating entries.
        /// </summary>
        private async void GetEventTypes()
        {
            //mimics IsBusy
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            WebService webService = new WebService();
            try
            {
                var eventTypeResults = await webService.GetEventTypes();

                // When Success is false nothing is added and no message is shown, so the picker
                // keeps whatever it held before.
                if (eventTypeResults.Success)
                {
                    for (int i = 0; i < eventTypeResults.Data.Count; i++)
                    {
                        if (eventTypeResults.Data[i].IsWork == false && eventTypeResults.Data[i].IsQueue == false && eventTypeResults.Data[i].Name != string.Empty)
                        {
                            if (!EventTypePicker.Items.Contains(eventTypeResults.Data[i].Name))
                            {
                                EventTypePicker.Items.Add(eventTypeResults.Data[i].Name);
                            }

                            if (!EventTypes.ContainsKey(eventTypeResults.Data[i].Name))
                            {
                                EventTypes.Add(eventTypeResults.Data[i].Name, eventTypeResults.Data[i].ExceptionTypeId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded, not rethrown, so execution continues and the
                // indicator below is still stopped.
                var _handler = new AppCenterExceptionHandler(ex);
                _handler.Save();
            }

            //mimics IsBusy
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }

        async void SaveButton_Clicked(object sender, EventArgs e)
        {
            // The comparison is strict, so a build number equal to the minimum gets the version
            // popup, and an unset preference is compared as 0.
            if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.AbsenteeCheckInMinimum)
            {
                // Runs before the indicator starts, so a failed check leaves the page interactive
                // with the validation popup showing.
                if (ValidateForm())
                {
                    ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

                    WebService webService = new WebService();
                    try
                    {
                        // Sends the mapped type id as a string, an empty second value, the typed
                        // explanation and the fixed sick/absent status. SelectedItem is non-null here
                        // because ValidateForm returned true first.
                        var ScheduleCheckinResponse = await webService.PostAgentScheduleCheckin(EventTypes[EventTypePicker.SelectedItem.ToString()].ToString(), string.Empty, Explanation.Text, Constants.CheckInStatus.Sick_Absent);

                        if (ScheduleCheckinResponse.Success)
                        {
                            InfoPopup infoPopup = new InfoPopup
                            {
                                TitleText = AppResources.AlertTitleInformation,
                                MessageText = AppResources.AlertMessageAbseneteeCheckinSuccess,
                                ButtonText = AppResources.AlertButtonOk
                            };

                            await PopupNavigation.Instance.PushAsync(infoPopup, true);
                        }
                        else
                        {
                            // The server's own message is shown as it stands.
                            InfoPopup infoPopup = new InfoPopup
                            {
                                TitleText = AppResources.AlertTitleInformation,
                                MessageText = ScheduleCheckinResponse.Message,
                                ButtonText = AppResources.AlertButtonOk
                            };

                            await PopupNavigation.Instance.PushAsync(infoPopup, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed post shows no popup to the user, only the recorded exception.
                        var _handler = new AppCenterExceptionHandler(ex);
                        _handler.Save();
                    }

                    ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
                }
            }
            else
            {
                InfoPopup infoPopup = new InfoPopup
                {
                    TitleText = AppResources.AlertTitleInformation,
                    MessageText = AppResources.AlertMessageVersion,
                    ButtonText = AppResources.AlertButtonOk
                };

                await PopupNavigation.Instance.PushAsync(infoPopup, true);
            }

            // Reached on every path, including version rejection and failed validation, so the
            // analytics event is tracked even when nothing was sent.
            await AbsenteeScroll.ScrollToAsync(0, 0, false);
            Analytics.TrackEvent("Absentee Time Submitted");
        }

        void Explanation_Completed(object sender, EventArgs e)
        {
            // Not awaited; it only returns the scroll to the top after the explanation entry is
            // completed.
            AbsenteeScroll.ScrollToAsync(0, 0, false);
        }

        void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Tell Shell to go to another location in shell itself
            Shell.Current.GoToAsync("//DashboardPage");
        }

        /// <summary>
        /// Stops at the first missing field, so only one popup is pushed per check. The popups are
        /// not awaited, and false is returned at once. Whitespace-only text passes, because only
        /// null or empty is rejected.
        /// </summary>
        private bool ValidateForm()
        {
            //check if assigned in some manner
            if (EventTypePicker.SelectedItem == null)
            {
                InfoPopup infoPopup = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageRequestTypeRequired,
                    ButtonText = AppResources.AlertButtonOk
                };

                PopupNavigation.Instance.PushAsync(infoPopup, true);

                return false;
            }

            if (string.IsNullOrEmpty(Explanation.Text))
            {
                InfoPopup infoPopup = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageExplanationRequired,
                    ButtonText = AppResources.AlertButtonOk
                };

                PopupNavigation.Instance.PushAsync(infoPopup, true);

                return false;
            }

            return true;
        }
    }
}
