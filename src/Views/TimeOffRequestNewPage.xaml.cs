/*
 * Lets the user compose a new time-off request and send it to the server. Each time the page
 * appears, it loads event types from the WebService. It keeps only the types that are neither work
 * nor queue and that need approval, and it fills the picker and a name-to-ID map with them. The
 * picker, date and time controls, every-day or selected-day mode and the seven day flags all live
 * in fields on the page. Save reads them at click time, checks them with ValidateForm in a fixed
 * order, and then posts the request. Choosing a type fills in default start and end times from the
 * same cached server result.
 */
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using QUAVILIO.Products.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    /// <summary>
    /// TimeOffRequestNewPage UI.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeOffRequestNewPage : ContentPage
    {
        /// <summary>
        /// False means every-day mode, which is also the starting state. Only when this is true
        /// does ValidateForm require at least one day flag to be set.
        /// </summary>
        bool IsSelectedDay;
        /// <summary>
        /// Holds the last GetEventTypes response so that EventTypePicker_SelectedIndexChanged can
        /// look up the defaults for the chosen type without calling the server again.
        /// </summary>
        EventTypeRoot EventTypeRootResult;
        DateTime StartDateTime;
        DateTime EndDateTime;
        /// <summary>
        /// The day flags start true to match every-day mode. Save always sends all seven flags,
        /// whichever mode is active.
        /// </summary>
        bool IsSundaySelected = true;
        bool IsMondaySelected = true;
        bool IsTuesdaySelected = true;
        bool IsWednesdaySelected = true;
        bool IsThursdaySelected = true;
        bool IsFridaySelected = true;
        bool IsSaturdaySelected = true;
        /// <summary>
        /// Maps each event type name shown in the picker to its ExceptionTypeId, because the picker
        /// holds only names. If two types share a name, the first ID is kept.
        /// </summary>
        readonly Dictionary<string, int> EventTypes = new Dictionary<string, int>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeOffRequestNewPage()
        {
            InitializeComponent();
            // Tells iOS to keep the page content inside the safe area.
            On<iOS>().SetUseSafeArea(true);

            // Each label's XAML text goes through AddColonSpace in the constructor, so it is
            // applied once per page instance and not again each time the page reappears.
            TimeOffRequestRequestType.Text = TimeOffRequestRequestType.Text.AddColonSpace();
            TimeOffRequestStartDate.Text = TimeOffRequestStartDate.Text.AddColonSpace();
            TimeOffRequestStartTime.Text = TimeOffRequestStartTime.Text.AddColonSpace();
            TimeOffRequestEndDate.Text = TimeOffRequestEndDate.Text.AddColonSpace();
            TimeOffRequestEndTime.Text = TimeOffRequestEndTime.Text.AddColonSpace();
            TimeOffRequestRecurrancePattern.Text = TimeOffRequestRecurrancePattern.Text.AddColonSpace();
            TimeOffRequestExplanation.Text = TimeOffRequestExplanation.Text.AddColonSpace();
        }

        /// <summary>
        /// OnAppearing event.
        /// </summary>
        protected override void OnAppearing()
        {
            // Sets the page title and starts loading event types each time the page becomes
            // visible. The load is not awaited, so the picker may fill in after the page is shown.
            base.OnAppearing();
            TitleView titleView = new TitleView();
            titleView.SetTitle(AppResources.NavigationNewTimeOffRequests, this);

            GetEventTypes();
            Analytics.TrackEvent("TimeOffRequestNew Page Loaded");
        }

        /// <summary>
        /// Returns true only when every check passes. The checks run in order: request type, date
        /// range, selected days, then explanation. The first failure pushes its popup without
        /// awaiting it and returns false, so the user sees one message at a time.
        /// </summary>
        bool ValidateForm()
        {
            if (EventTypePicker.SelectedItem == null)
            {
                InfoPopup RequiredResult = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageRequestTypeRequired,
                    ButtonText = AppResources.AlertButtonOk
                };
                _ = PopupNavigation.Instance.PushAsync(RequiredResult);
                return false;
            }

            // Compares the combined values that Save built just before this call. An end equal to
            // the start is also rejected, so a request for 9:00 to 9:00 on the same day fails.
            if (StartDateTime >= EndDateTime)
            {
                InfoPopup TimeResult = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageInValidDateRange,
                    ButtonText = AppResources.AlertButtonOk
                };
                _ = PopupNavigation.Instance.PushAsync(TimeResult);
                return false;
            }

            // This check applies only in selected-day mode with all seven days turned off. In
            // every-day mode the flags are forced to true.
            if (IsSelectedDay == true && IsSundaySelected == false && IsMondaySelected == false && IsTuesdaySelected == false && IsWednesdaySelected == false && IsThursdaySelected == false && IsFridaySelected == false && IsSaturdaySelected == false)
            {
                InfoPopup SelectedDayResult = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageSelectedDaysRequired,
                    ButtonText = AppResources.AlertButtonOk
                };
                _ = PopupNavigation.Instance.PushAsync(SelectedDayResult);
                return false;
            }

            // An explanation made only of spaces still passes this check.
            if (string.IsNullOrEmpty(Explanation.Text))
            {
                InfoPopup ExplanationResult = new InfoPopup
                {
                    TitleText = AppResources.AlertTitlePleaseCorrect,
                    MessageText = AppResources.AlertMessageExplanationRequired,
                    ButtonText = AppResources.AlertButtonOk
                };
                _ = PopupNavigation.Instance.PushAsync(ExplanationResult);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called on every OnAppearing. The Contains and ContainsKey checks keep a second load from
        /// adding duplicate picker items or throwing on a duplicate dictionary key. Any exception,
        /// including one from the server call, is logged through AppCenterExceptionHandler, and the
        /// picker keeps whatever it already had.
        /// </summary>
        async void GetEventTypes()
        {
            WebService webService = new WebService();
            try
            {
                EventTypeRootResult = await webService.GetEventTypes();

                if (EventTypeRootResult.Success == true)
                {
                    for (int i = 0; i < EventTypeRootResult.Data.Count; i++)
                    {
                        // Only types that are neither work nor queue and that need approval can be
                        // requested here. The same filter is repeated in
                        // EventTypePicker_SelectedIndexChanged.
                        if (!EventTypeRootResult.Data[i].IsWork && !EventTypeRootResult.Data[i].IsQueue && EventTypeRootResult.Data[i].Approval)
                        {
                            if (!EventTypePicker.Items.Contains(EventTypeRootResult.Data[i].Name))
                            {
                                EventTypePicker.Items.Add(EventTypeRootResult.Data[i].Name);
                            }

                            if (!EventTypes.ContainsKey(EventTypeRootResult.Data[i].Name))
                            {
                                EventTypes.Add(EventTypeRootResult.Data[i].Name, EventTypeRootResult.Data[i].ExceptionTypeId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler appCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                appCenterExceptionHandler.Save();
            }
        }

        /// <summary>
        /// Flips one day button's highlight and returns the new state. The bool is passed by value,
        /// so callers must assign the result back to their flag. Passing false always yields the
        /// highlighted colour and a result of true.
        /// </summary>
        bool ToggleDayButton(Button button, bool isDaySelected)
        {
            if (isDaySelected == true)
            {
                button.BackgroundColor = Color.Transparent;
                isDaySelected = false;
            }
            else
            {
                button.BackgroundColor = (Color)ThemeManager.GetResourceValue("DaySelectBackgroundOn");
                isDaySelected = true;
            }
            return isDaySelected;
        }

        void SundayButton_Clicked(object sender, EventArgs e)
        {
            IsSundaySelected = ToggleDayButton(SundayButton, IsSundaySelected);
        }

        void MondayButton_Clicked(object sender, EventArgs e)
        {
            IsMondaySelected = ToggleDayButton(MondayButton, IsMondaySelected);
        }

        void TuesdayButton_Clicked(object sender, EventArgs e)
        {
            IsTuesdaySelected = ToggleDayButton(TuesdayButton, IsTuesdaySelected);
        }

        void WednesdayButton_Clicked(object sender, EventArgs e)
        {
            IsWednesdaySelected = ToggleDayButton(WednesdayButton, IsWednesdaySelected);
        }

        void ThursdayButton_Clicked(object sender, EventArgs e)
        {
            IsThursdaySelected = ToggleDayButton(ThursdayButton, IsThursdaySelected);
        }

        void FridayButton_Clicked(object sender, EventArgs e)
        {
            IsFridaySelected = ToggleDayButton(FridayButton, IsFridaySelected);
        }

        void SaturdayButton_Clicked(object sender, EventArgs e)
        {
            IsSaturdaySelected = ToggleDayButton(SaturdayButton, IsSaturdaySelected);
        }

        /// <summary>
        /// Save Button Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        async void SaveButton_Clicked(object sender, EventArgs e)
        {
            // A DatePicker's Date is midnight of the chosen day. Adding the TimePicker's TimeSpan
            // gives the full moment, so a time of 8:30 turns the chosen day's midnight into 8:30
            // that day.
            StartDateTime = StartDate.Date + StartTime.Time;
            EndDateTime = EndDate.Date + EndTime.Time;

            // Validation reads the fields set just above, so these two assignments must come
            // first.
            if (ValidateForm() == true)
            {
                WebService webService = new WebService();
                try
                {
                    // The picker name is turned back into its ID through EventTypes. ValidateForm
                    // has already made sure an item is selected.
                    SingleRecurringEventRoot TimeOffRequestResult = await webService.PostTimeOffRequest(EventTypes[EventTypePicker.SelectedItem.ToString()], StartDateTime, EndDateTime, Explanation.Text, IsSundaySelected, IsMondaySelected, IsTuesdaySelected, IsWednesdaySelected, IsThursdaySelected, IsFridaySelected, IsSaturdaySelected);
                    if (TimeOffRequestResult.Success == true)
                    {
                        InfoPopup ApprovalResult = new InfoPopup
                        {
                            TitleText = AppResources.AlertTitleInformation,
                            MessageText = AppResources.AlertMessageTimeOffRequestSuccess,
                            ButtonText = AppResources.AlertButtonOk
                        };
                        // The success popup is awaited before the page is popped, so it is shown
                        // before the page leaves the navigation stack.
                        await PopupNavigation.Instance.PushAsync(ApprovalResult);
                        await Shell.Current.Navigation.PopAsync();
                    }
                    else
                    {
                        // A server-side failure shows the server's own message, and the page stays
                        // open so the user can correct the request.
                        InfoPopup ErrorResult = new InfoPopup
                        {
                            TitleText = AppResources.AlertTitleInformation,
                            MessageText = TimeOffRequestResult.Message,
                            ButtonText = AppResources.AlertButtonOk
                        };
                        await PopupNavigation.Instance.PushAsync(ErrorResult);
                    }
                }
                catch (Exception ex)
                {
                    AppCenterExceptionHandler appCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                    appCenterExceptionHandler.Save();
                }
                // Runs whenever validation passed, whether the post succeeded, failed on the
                // server or threw.
                Analytics.TrackEvent("Time Off Requested");
            }
        }

        /// <summary>
        /// Cancel Button Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Pops the page without awaiting it and discards the form's contents.
            Shell.Current.Navigation.PopAsync();
        }

        /// <summary>
        /// Switches to every-day mode. It sets all seven flags to true and highlights all seven
        /// buttons, so the flags and button colours agree if the user switches back to selected-day
        /// mode. The return values of ToggleDayButton are not needed because the flags are set
        /// directly.
        /// </summary>
        void EveryDay_Clicked(object sender, EventArgs e)
        {
            DaySelectionFrame.IsVisible = false;
            IsSundaySelected = true;
            IsMondaySelected = true;
            IsTuesdaySelected = true;
            IsWednesdaySelected = true;
            IsThursdaySelected = true;
            IsFridaySelected = true;
            IsSaturdaySelected = true;
            ToggleDayButton(SundayButton, false);
            ToggleDayButton(MondayButton, false);
            ToggleDayButton(TuesdayButton, false);
            ToggleDayButton(WednesdayButton, false);
            ToggleDayButton(ThursdayButton, false);
            ToggleDayButton(FridayButton, false);
            ToggleDayButton(SaturdayButton, false);
            EveryDayFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("SegmentedControlSelectedColor");
            SelectedDayFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("SegmentedControlNotSelectedColor");
            IsSelectedDay = false;
        }

        /// <summary>
        /// Shows the day buttons with whatever flags they already hold, which are all true after an
        /// every-day click.
        /// </summary>
        void SelectedDay_Clicked(object sender, EventArgs e)
        {
            DaySelectionFrame.IsVisible = true;
            EveryDayFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("SegmentedControlNotSelectedColor");
            SelectedDayFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("SegmentedControlSelectedColor");
            IsSelectedDay = true;
        }

        /// <summary>
        /// Fills in the start and end times from the cached type data for the chosen type.
        /// Exceptions are logged through AppCenterExceptionHandler.
        /// </summary>
        void EventTypePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (EventTypeRootResult.Success == true)
                {
                    for (int i = 0; i < EventTypeRootResult.Data.Count; i++)
                    {
                        // Matches the type through its ExceptionTypeId instead of its name, using
                        // the same filter GetEventTypes used.
                        if (!EventTypeRootResult.Data[i].IsWork && !EventTypeRootResult.Data[i].IsQueue && EventTypeRootResult.Data[i].Approval && EventTypeRootResult.Data[i].ExceptionTypeId == EventTypes[EventTypePicker.SelectedItem.ToString()])
                        {
                            if (DateTime.TryParse(EventTypeRootResult.Data[i].StartTime, out DateTime StartTimeResult))
                            {
                                StartTime.Time = StartTimeResult.TimeOfDay;
                                if (double.TryParse(EventTypeRootResult.Data[i].DefaultIntervalDuration, out double DefaultDurationResult))
                                {
                                    // The end time is the start plus DefaultIntervalDuration
                                    // hours, taken as a time of day, so it wraps past midnight.
                                    // For example, a start of 22:00 with a duration of 4 gives an
                                    // end of 02:00. If the duration does not parse, the end time
                                    // is left as it was.
                                    EndTime.Time = StartTimeResult.AddHours(DefaultDurationResult).TimeOfDay;
                                }
                            }
                            else
                            {
                                // When the type has no start time that parses, both pickers are
                                // reset to midnight, because DateTime.Today has a zero time of
                                // day.
                                StartTime.Time = DateTime.Today.TimeOfDay;
                                EndTime.Time = DateTime.Today.TimeOfDay;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler appCenterExceptionHandler = new AppCenterExceptionHandler(ex);
                appCenterExceptionHandler.Save();
            }
        }
    }
}
