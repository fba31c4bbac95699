/*
 * Loads and shows a paid time off worksheet: accrual totals for the current accrual period, a list
 * of bidding partitions, and two calendars with per-day markers. Each time the page appears it
 * sets a localized title and starts GetOverview. GetOverview makes a chain of awaited web service
 * calls and writes each successful result straight into controls named in the XAML. The activity
 * id from the agent call feeds the accrual calendar requests, so that call must come first. Any
 * exception stops the chain and is passed to the App Center handler, and the loading indicator is
 * stopped afterwards.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using QUAVILIO.Products.Mobile.Models.CalendarPartition;
using QUAVILIO.Products.Mobile.Models.CalendarPartition.PtoClassificationBidRoundParticipant;
using Microsoft.AppCenter.Analytics;
using QUAVILIO.Products.Mobile.ViewModels;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeOffWorksheet : ContentPage
    {
        #region Constructor
        /// <summary>
        /// Builds the page, turns on the iOS safe area, and creates the view model that becomes the
        /// binding context and is also kept in _viewModel.
        /// </summary>
        public TimeOffWorksheet()
        {
            InitializeComponent();
            // Applies only on iOS and keeps content inside the safe area of the screen.
            On<iOS>().SetUseSafeArea(true);
            BindingContext = _viewModel = new TimeOffWorksheetModel();
        }
        #endregion
        #region ContentPage Methods
        /// <summary>
        /// Runs on every appearance, so returning to the page reloads all data. GetOverview is
        /// async void and is not awaited, so this method returns before any data arrives.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            var titleView = new QUAVILIO.Products.Mobile.Utilities.TitleView();
            // The title text comes from the resource key NavigationTimeOffWorksheet, so it follows
            // the app's resource culture.
            titleView.SetTitle(QUAVILIO.Products.Mobile.Resources.AppResources.ResourceManager.GetString("NavigationTimeOffWorksheet"), this);
            GetOverview();

            // Analytics
            Analytics.TrackEvent("Time Off Overview Page Loaded");
        }
        #endregion
        #region API Methods
        /// <summary>
        /// Each block below checks Success and skips its controls on failure, leaving their earlier
        /// values in place. Because the method is async void, a caller could not observe its
        /// exceptions, so everything is caught inside.
        /// </summary>
        async void GetOverview()
        {
            // Shows the spinner while the calls below run.
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            WebService myWebService = new WebService();

            // Stays 0 if the agent call fails, and 0 is then sent to both accrual calendar
            // requests.
            int activityId = 0;

            try
            {
                var agent = await myWebService.GetAgent();
                if (agent.Success)
                {
                    // GET ACTIVITY ID
                    activityId = agent.Data.ActivityId;
                }

                // The parameterless call returns a list of policies, and each one is fetched again
                // by its PolicyId.
                var ptoPolicy = await myWebService.GetPtoPolicy();
                if (ptoPolicy.Success)
                {
                    // Every policy overwrites the same labels, so the last successful policy
                    // decides what is shown. The accrual requests do not depend on the policy, so
                    // they repeat once per policy.
                    foreach (PtoPolicyDataRoot ref_PtoPolicy in ptoPolicy.Data)
                    {
                        // GET PARENT POLICY OVERVIEW
                        var parentPtoPolicy = await myWebService.GetPtoPolicy(ref_PtoPolicy.PolicyId);
                        if (parentPtoPolicy.Success)
                        {
                            // Shows the name of the policy fetched by id, not of the list entry.
                            Activity.Text = parentPtoPolicy.Data.Name;


                            // GET ACCRUAL CALENDAR PERIODS
                            var calendar = await myWebService.GetPublishedAccrualCalendar(Constants.PTO.PublishedAccrualCalendarListOptions.AccrualPeriodsList, activityId);

                            if (calendar.Success)
                            {
                                foreach (PublishedAccrualCalendar_AccrualPeriodsListDataRoot ref_AccrualCalendar in calendar.Data)
                                {
                                    // Only periods flagged with 1 fill the labels. If several are
                                    // flagged, the last one wins.
                                    if (ref_AccrualCalendar.IsCurrentPeriod == 1)
                                    {
                                        // DEFINE VARIABLES
                                        string calenderStart = ref_AccrualCalendar.AccrualPeriodStart;


                                        // CURRENT TIME OFF YEAR OVERVIEW DATES
                                        CalendarStart.Text = DateTime.Parse(calenderStart).ToString("dd MMM yyyy");
                                        // End date is one year after the start, minus one day, so
                                        // a period starting on the 1st of April ends on the 31st
                                        // of March of the next year. DateTime.Parse uses the
                                        // current culture.
                                        CalendarEnd.Text = DateTime.Parse(calenderStart).AddYears(1).AddDays(-1).ToString("dd MMM yyyy");

                                        // Sends the start string exactly as received, not the
                                        // parsed date.
                                        var calendarPeriod = await myWebService.GetPublishedAccrualCalendar(Constants.PTO.PublishedAccrualCalendarListOptions.TotalsByActivity, activityId, calenderStart);



                                        // WORKSHEET TOTALS
                                        if (calendarPeriod.Success && calendarPeriod.Data.AccrualSummary.Count > 0)
                                        {
                                            // Only the first summary entry is read; an empty
                                            // summary list leaves the totals blank.
                                            TotalAccruedHoursFullYear.Text = calendarPeriod.Data.AccrualSummary[0].TotalAccruedHours.ToString();
                                            // Each total is shown in two forms, a year-to-date
                                            // label and a full-year label, and they are filled
                                            // from separate summary fields.
                                            ScheduledHoursYearToDate.Text = calendarPeriod.Data.AccrualSummary[0].TotalYTDScheduledHours.ToString();
                                            AccrualBalanceFullYear.Text = calendarPeriod.Data.AccrualSummary[0].TotalAccrualBalance.ToString();
                                            TotalAccruedHoursYearToDate.Text = calendarPeriod.Data.AccrualSummary[0].TotalYTDAccruedHours.ToString();
                                            ScheduledHoursFullYear.Text = calendarPeriod.Data.AccrualSummary[0].TotalScheduledHours.ToString();
                                            AccrualBalanceYearToDate.Text = calendarPeriod.Data.AccrualSummary[0].TotalYTDAccrualBalance.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

               

                // GET BIDDING PARTITIONS
                var calendarPartition_CalendarsForParticipant = await myWebService.GetCalendarPartitionCalendarsForParticipant();
                // The partition list binds directly to the returned data, with no filtering or
                // sorting.
                if (calendarPartition_CalendarsForParticipant.Success)
                {
                    PartitionList.ItemsSource = calendarPartition_CalendarsForParticipant.Data;
                }



                // GET BIDDING TIME OFF RULE CALENDAR INFO
                var calendarPartition = await myWebService.GetCalendarPartition(2);
                // Partition 2's date range limits which days the availability calendar can show.
                // On failure, the calendar keeps its current bounds.
                if (calendarPartition.Success)
                {
                    AvailabilityCalendar.MinimumDate = DateTime.Parse(calendarPartition.Data.FromDate);
                    AvailabilityCalendar.MaximumDate = DateTime.Parse(calendarPartition.Data.ThruDate);
                }

                // Replacing the collection clears the markers from an earlier load before the
                // rules add new ones. This runs whether or not the bounds call succeeded.
                AvailabilityCalendar.Events = new Xamarin.Plugin.Calendar.Models.EventCollection();


                // HIDE CALENDAR FOOTER
                AvailabilityCalendar.FooterSectionVisible = false;





                // TIME OFF RULE 1
                var calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId1 = await myWebService.GetCalendarPartitionTimeOffRule(2, Constants.PTO.TimeOffRules.Blackout);
                // Blackout rules: each rule's date range is expanded to one marker per day, with
                // both ends included. For example, a start on the 3rd and an end on the 5th adds
                // three days.
                if (calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId1.Success)
                {
                    foreach (CalendarPartitionTimeOffRuleDataRoot ref_TimeOffRuleId1 in calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId1.Data)
                    {
                        var iterator = DateTime.Parse(ref_TimeOffRuleId1.StartDate);
                        var iteratorEnd = DateTime.Parse(ref_TimeOffRuleId1.EndDate);

                        // If EndDate is earlier than StartDate, no days are added.
                        for (; iterator <= iteratorEnd; iterator = iterator.AddDays(1))
                        {
                            // The rule color is passed for both constructor arguments. The empty
                            // CalendarEventDisplay only marks the day and carries no details.
                            AvailabilityCalendar.Events.Add(iterator, new DayEventCollection<CalendarEventDisplay>(ref_TimeOffRuleId1.TimeOffRuleIdColor, ref_TimeOffRuleId1.TimeOffRuleIdColor)
                            {
                                new CalendarEventDisplay()
                            });
                        }
                    }
                }



                // TIME OFF RULE 2
                var calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId2 = await myWebService.GetCalendarPartitionTimeOffRule(2, Constants.PTO.TimeOffRules.Brownout);
                // Brownout rules use the same day-by-day expansion and rule coloring as the
                // blackout rules above.
                if (calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId2.Success)
                {
                    foreach (CalendarPartitionTimeOffRuleDataRoot ref_TimeOffRuleId2 in calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId2.Data)
                    {
                        var iterator = DateTime.Parse(ref_TimeOffRuleId2.StartDate);
                        var iteratorEnd = DateTime.Parse(ref_TimeOffRuleId2.EndDate);

                        for (; iterator <= iteratorEnd; iterator = iterator.AddDays(1))
                        {
                            AvailabilityCalendar.Events.Add(iterator, new DayEventCollection<CalendarEventDisplay>(ref_TimeOffRuleId2.TimeOffRuleIdColor, ref_TimeOffRuleId2.TimeOffRuleIdColor)
                            {
                                new CalendarEventDisplay()
                            });
                        }
                    }
                }



                // TIME OFF RULE 3
                var calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId3 = await myWebService.GetCalendarPartitionTimeOffRule(2, Constants.PTO.TimeOffRules.MinimumRequest);
                // Minimum-request rules follow the same pattern, so all three rule types share the
                // one availability calendar.
                if (calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId3.Success)
                {
                    foreach (CalendarPartitionTimeOffRuleDataRoot ref_TimeOffRuleId3 in calendarPartition_CalendarPartitionTimeOffRule_TimeOffRuleId3.Data)
                    {
                        var iterator = DateTime.Parse(ref_TimeOffRuleId3.StartDate);
                        var iteratorEnd = DateTime.Parse(ref_TimeOffRuleId3.EndDate);

                        for (; iterator <= iteratorEnd; iterator = iterator.AddDays(1))
                        {
                            AvailabilityCalendar.Events.Add(iterator, new DayEventCollection<CalendarEventDisplay>(ref_TimeOffRuleId3.TimeOffRuleIdColor, ref_TimeOffRuleId3.TimeOffRuleIdColor)
                            {
                                new CalendarEventDisplay()
                            });
                        }
                    }
                }






                // GET BIDDING TIME OFF RULE CALENDAR INFO
                var calendarPartition_2 = await myWebService.GetCalendarPartition(2);
                // Fetches partition 2 a second time, this time to set the bounds of the partition
                // calendar.
                if (calendarPartition_2.Success)
                {
                    PartitionCalendar.MinimumDate = DateTime.Parse(calendarPartition_2.Data.FromDate);
                    PartitionCalendar.MaximumDate = DateTime.Parse(calendarPartition_2.Data.ThruDate);
                }

                // Cleared on each load, for the same reason as the availability calendar.
                PartitionCalendar.Events = new Xamarin.Plugin.Calendar.Models.EventCollection();



                // SETUP CALENDAR
                var calendarPartition_PtoClassificationBidRoundParticipant_BidRoundParticipantAvailablePTO = await myWebService.GetCalendarPartitionPtoClassificationBidRoundParticipant_BidRoundParticipantAvailablePTO(1);
                // On failure, the partition calendar is left with an empty event collection.
                if (calendarPartition_PtoClassificationBidRoundParticipant_BidRoundParticipantAvailablePTO.Success)
                {
                    foreach (BidRoundParticipantAvailablePTODataRoot ref_availablePTO in calendarPartition_PtoClassificationBidRoundParticipant_BidRoundParticipantAvailablePTO.Data)
                    {
                        // Adds one entry per ScheduleDate, colored by its likelihood partition.
                        // The display object carries that day's PTO figures for the calendar to
                        // show.
                        PartitionCalendar.Events.Add(DateTime.Parse(ref_availablePTO.ScheduleDate), new DayEventCollection<CalendarEventDisplay>(ref_availablePTO.LikelihoodPartitionColor, ref_availablePTO.LikelihoodPartitionColor)
                        {
                            new CalendarEventDisplay()
                            {
                                // CalculatedLikelihood turns the factor into a percentage string
                                // with three decimals, so 0.12345 becomes "12.345".
                                AvailablePTOHours = ref_availablePTO.MaxAvailablePTOHours,
                                TotalScheduledHours = ref_availablePTO.UsageHours,
                                HoursBid = ref_availablePTO.CommittedHours,
                                BidHoursAlreadyCommitted = ref_availablePTO.BidHoursByHighRankedParticipants,
                                LikelyRemainingHours = ref_availablePTO.LikelyAvailableBalance,
                                CalculatedLikelihood = (ref_availablePTO.LikelihoodFactor * 100).ToString("0.000"),
                                LikelihoodPartition = ref_availablePTO.LikelihoodPartition,
                                LikelihoodPartitionVerbiage = ref_availablePTO.LikelihoodPartitionVerbiage,
                                LikelihoodPartitionColor = ref_availablePTO.LikelihoodPartitionColor
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Records the exception through App Center. Calls that had not yet run are
                // skipped, so later controls keep their old values.
                var handler = new AppCenterExceptionHandler(ex);
                handler.Save();
            }

            // Sits after the try/catch, so the spinner is hidden both after success and after a
            // caught failure.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }
        #endregion
    }
}
