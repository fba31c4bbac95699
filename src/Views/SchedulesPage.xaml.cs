/*
 * Shows one week of a schedule as seven day columns. When the page appears it picks the week's
 * start date, resets each column's weekday label, date and shift text, then fills the shifts from
 * a web service call. A second path draws a timeline for each day: hour boxes, dividers and labels
 * go into each day's absolute layout, then coloured schedule and adherence bars whose position and
 * width scale minutes by a ratio. Both loaders read the StartDate field for labels, send each
 * returned item to a column by its weekday name, save exceptions through App Center, and stop the
 * activity indicator that the constructor starts.
 */
using System;
using System.Linq;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchedulesPage : ContentPage
    {
        /// <summary>
        /// First day of the week on screen. SetDefaultDates builds all seven labels from this
        /// field, not from any method argument, so it must hold the requested week before a loader
        /// runs.
        /// </summary>
        DateTime StartDate;

        public SchedulesPage()
        {
            InitializeComponent();

            // On iOS this pads the page so its content stays out of the status bar and similar
            // screen areas.
            On<iOS>().SetUseSafeArea(true);

            ScheduleAdherence.Text = ScheduleAdherence.Text.AddColonSpace();

            // The indicator stays visible until GetScheduleSummary or GetScheduleAdherence stops
            // it, and both do so after their try/catch, so a failed request still clears it.
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }

        /// <summary>
        /// Runs each time the page becomes visible, so returning to the page resets it to the week
        /// that GetFirstDayOfWeek gives for the current time.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            var titleView = new TitleView();
            titleView.SetTitle(AppResources.NavigationSchedules, this);
            Title = AppResources.NavigationSchedules;

            // White icons are used when the theme is dark or the page background resource is
            // black, so the arrow and calendar buttons stay visible on a dark background; every
            // other case uses black icons.
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Dark || (Color)ThemeManager.GetResourceValue("PageBackgroundColor") == Color.Black)
            {
                LeftButton.Source = "buttonleftwhite.png";
                RightButton.Source = "buttonrightwhite.png";
                CalenderButton.Source = "buttoncalenderwhite.png";
            }
            else
            {
                LeftButton.Source = "buttonleftblack.png";
                RightButton.Source = "buttonrightblack.png";
                CalenderButton.Source = "buttoncalenderblack.png";
            }

            StartDate = GetFirstDayOfWeek(DateTime.Now);
            // GetScheduleSummary is async void, so this call returns at its first await and
            // GetEventTypes starts while the request is still pending.
            GetScheduleSummary(StartDate, DaysToAdd);
            GetEventTypes();      
        }

        /// <summary>
        /// "dddd" gives the full weekday name and "MMMM dd, yyyy" the full month name, two-digit
        /// day and four-digit year, both in the current culture. Columns one to seven take
        /// StartDate plus 0 to 6 days.
        /// </summary>
        void SetDefaultDates()
        {
            DayOneLabel.Text = StartDate.ToString("dddd");
            DayTwoLabel.Text = StartDate.AddDays(1).ToString("dddd");
            DayThreeLabel.Text = StartDate.AddDays(2).ToString("dddd");
            DayFourLabel.Text = StartDate.AddDays(3).ToString("dddd");
            DayFiveLabel.Text = StartDate.AddDays(4).ToString("dddd");
            DaySixLabel.Text = StartDate.AddDays(5).ToString("dddd");
            DaySevenLabel.Text = StartDate.AddDays(6).ToString("dddd");

            DayOneDate.Text = StartDate.ToString("MMMM dd, yyyy");
            DayTwoDate.Text = StartDate.AddDays(1).ToString("MMMM dd, yyyy");
            DayThreeDate.Text = StartDate.AddDays(2).ToString("MMMM dd, yyyy");
            DayFourDate.Text = StartDate.AddDays(3).ToString("MMMM dd, yyyy");
            DayFiveDate.Text = StartDate.AddDays(4).ToString("MMMM dd, yyyy");
            DaySixDate.Text = StartDate.AddDays(5).ToString("MMMM dd, yyyy");
            DaySevenDate.Text = StartDate.AddDays(6).ToString("MMMM dd, yyyy");
        }

        /// <summary>
        /// Puts the "no work" text in every column, so any day the service leaves out keeps it.
        /// </summary>
        void SetDefaultShifts()
        {
            DayOneShift.Text = AppResources.ScheduleNoWorkScheduled;
            DayTwoShift.Text = AppResources.ScheduleNoWorkScheduled;
            DayThreeShift.Text = AppResources.ScheduleNoWorkScheduled;
            DayFourShift.Text = AppResources.ScheduleNoWorkScheduled;
            DayFiveShift.Text = AppResources.ScheduleNoWorkScheduled;
            DaySixShift.Text = AppResources.ScheduleNoWorkScheduled;
            DaySevenShift.Text = AppResources.ScheduleNoWorkScheduled;
        }

        /// <summary>
        /// Resets colours, dates and shifts before the request. If the call fails or reports no
        /// success, the week shows fresh dates and "no work" instead of the previous week's shifts.
        /// </summary>
        async void GetScheduleSummary(DateTime startDate, int daysToAdd)
        {
            SetDefaultColors();
            SetDefaultDates();
            SetDefaultShifts();
            HighlightToday();

            WebService myWebService = new WebService();

            try
            {
                var myScheduleSummaryRoot = await myWebService.GetScheduleSummary(startDate, daysToAdd);

                if (myScheduleSummaryRoot.Success)
                {
                    foreach (var summaryDay in myScheduleSummaryRoot.Data)
                    {
                        // A column is picked by the weekday name the service sends, not by the
                        // item's offset from startDate, so Monday data always goes to column one.
                        // Names that match no case are skipped, and a later item with the same
                        // name overwrites an earlier one.
                        switch (summaryDay.ScheduleDateDayOfWeek)
                        {
                            case "Monday":
                                // A comma-and-space list such as "A, B" becomes "A" and "B" on
                                // separate lines. A null WorkRange throws, which stops the loop:
                                // days already filled keep their text, and the others keep the
                                // default.
                                DayOneShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                            case "Tuesday":
                                DayTwoShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                            case "Wednesday":
                                DayThreeShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                            case "Thursday":
                                DayFourShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                            case "Friday":
                                DayFiveShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                            case "Saturday":
                                DaySixShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                            case "Sunday":
                                DaySevenShift.Text = summaryDay.WorkRange.Replace(", ", Environment.NewLine);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler handler = new AppCenterExceptionHandler(ex);
                handler.Save();
            }

            // Runs after the try/catch, so the event is logged and the spinner stopped whether the
            // load succeeded, was unsuccessful or threw.
            Analytics.TrackEvent("Schedules Page Loaded");
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);   
        }

        /// <summary>
        /// Redraws all seven day timelines for the week and then lays the service's intervals over
        /// them. Day labels come from the StartDate field, while the request uses the startDate
        /// argument.
        /// </summary>
        async void GetScheduleAdherence(DateTime startDate, int daysToAdd)
        {
            var barX = 0.0;
            var barWidth = 0.0;

            // One flag per day, so each day's scroll view jumps only for the first "Work" interval
            // reached. Intervals are read in Priority order, so this is the first by priority, not
            // the earliest by time.
            var isDayOneFirstShift = true;
            var isDayTwoFirstShift = true;
            var isDayThreeFirstShift = true;
            var isDayFourFirstShift = true;
            var isDayFiveFirstShift = true;
            var isDaySixFirstShift = true;
            var isDaySevenFirstShift = true;

            SetDefaultDates();
            HighlightToday();

            // The layouts are cleared first so a repeated call does not pile a second set of boxes
            // on the first.
            DayOneAdherence.Children.Clear();
            DayTwoAdherence.Children.Clear();
            DayThreeAdherence.Children.Clear();
            DayFourAdherence.Children.Clear();
            DayFiveAdherence.Children.Clear();
            DaySixAdherence.Children.Clear();
            DaySevenAdherence.Children.Clear();

            // Grid boxes, dividers and labels are added before any bars. Later children are drawn
            // on top in Xamarin.Forms layouts, so the bars cover the grid.
            DrawAlternatingHourBoxes(DayOneAdherence);
            DrawAlternatingHourBoxes(DayTwoAdherence);
            DrawAlternatingHourBoxes(DayThreeAdherence);
            DrawAlternatingHourBoxes(DayFourAdherence);
            DrawAlternatingHourBoxes(DayFiveAdherence);
            DrawAlternatingHourBoxes(DaySixAdherence);
            DrawAlternatingHourBoxes(DaySevenAdherence);

            DrawBoxDividers(DayOneAdherence);
            DrawBoxDividers(DayTwoAdherence);
            DrawBoxDividers(DayThreeAdherence);
            DrawBoxDividers(DayFourAdherence);
            DrawBoxDividers(DayFiveAdherence);
            DrawBoxDividers(DaySixAdherence);
            DrawBoxDividers(DaySevenAdherence);

            DrawBoxLables(DayOneAdherence);
            DrawBoxLables(DayTwoAdherence);
            DrawBoxLables(DayThreeAdherence);
            DrawBoxLables(DayFourAdherence);
            DrawBoxLables(DayFiveAdherence);
            DrawBoxLables(DaySixAdherence);
            DrawBoxLables(DaySevenAdherence);

            WebService myWebService = new WebService();
            try
            {
                var myScheduleAdherenceRoot = await myWebService.GetScheduleAdherence(startDate, daysToAdd);

                if (myScheduleAdherenceRoot.Success)
                {
                    // Sorting by ascending Priority adds higher Priority values later, so where
                    // schedule bars overlap, those are drawn on top.
                    foreach (var sa in myScheduleAdherenceRoot.Data.ScheduleIntervals.OrderBy(o => o.Priority))
                    {
                        // X is minutes since midnight times the ratio. A 08:30 start gives 510
                        // minutes, so barX is 510 × adherenceBarLengthRatio. scrollX comes out the
                        // same, because hours × 60 equals minutes.
                        barX = sa.StartTimeDateTime.TimeOfDay.TotalMinutes * adherenceBarLengthRatio;
                        var scrollX = sa.StartTimeDateTime.TimeOfDay.TotalHours * 60 * adherenceBarLengthRatio;
                        // Duration is multiplied by 60, so it is taken as hours. A Duration of 1.5
                        // gives 90 minutes, or 90 × the ratio.
                        barWidth = sa.Duration * 60 * adherenceBarLengthRatio;

                        var boxView = new BoxView
                        {
                            BackgroundColor = Color.FromHex(sa.Color),
                            WidthRequest = barWidth,
                        };

                        // DateTime.Parse and the "t" short-time format both follow the current
                        // culture. An unparsable time throws here and ends all remaining drawing
                        // through the catch below.
                        string popUpInfo = sa.ExceptionTypeName + Environment.NewLine + DateTime.Parse(sa.StartTime).ToString("t") + " to " + DateTime.Parse(sa.IntervalEnd).ToString("t");

                        var doubleTap = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
                        // popUpInfo is declared inside the loop, so each bar's handler keeps its
                        // own text.
                        doubleTap.Tapped += async (s, e) =>
                        {
                            var infoPopup = new InfoPopup { TitleText = AppResources.AlertTitleInformation,
                                                     MessageText = popUpInfo,
                                                     ButtonText = AppResources.AlertButtonOk
                            };

                            await PopupNavigation.Instance.PushAsync(infoPopup);
                        };

                        boxView.GestureRecognizers.Add(doubleTap);

                        AbsoluteLayout.SetLayoutBounds(boxView, new Rectangle(barX, adherenceScheduleY, barWidth, adherenceScheduleHeight));

                        switch (sa.StartTimeDayOfWeek)
                        {
                            case "Monday":
                                DayOneAdherence.Children.Add(boxView);

                                if (sa.ExceptionTypeName == "Work" && isDayOneFirstShift)
                                {
                                    // Scrolls without animation so the day opens at its first work
                                    // bar. Each await lets this loop pause while other UI work
                                    // runs.
                                    await DayOneAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDayOneFirstShift = false;
                                }
                                break;
                            case "Tuesday":
                                DayTwoAdherence.Children.Add(boxView);

                                if (sa.ExceptionTypeName == "Work" && isDayTwoFirstShift)
                                {
                                    await DayTwoAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDayTwoFirstShift = false;
                                }
                                break;
                            case "Wednesday":
                                DayThreeAdherence.Children.Add(boxView);

                                if(sa.ExceptionTypeName == "Work" && isDayThreeFirstShift)
                                { 

                                    await DayThreeAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDayThreeFirstShift = false;
                                }
                                break;
                            case "Thursday":
                                DayFourAdherence.Children.Add(boxView);

                                if (sa.ExceptionTypeName == "Work" && isDayFourFirstShift)
                                { 

                            await DayFourAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDayFourFirstShift = false;
                                }
                                break;
                            case "Friday":
                                DayFiveAdherence.Children.Add(boxView);

                                if(sa.ExceptionTypeName == "Work" && isDayFiveFirstShift)
                                { 

                            
                            await DayFiveAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDayFiveFirstShift = false;
                                }
                                break;
                            case "Saturday":
                                DaySixAdherence.Children.Add(boxView);

                                if(sa.ExceptionTypeName == "Work" && isDaySixFirstShift)
                                {
                                    await DaySixAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDaySixFirstShift = false;
                                }
                                break;
                            case "Sunday":
                                DaySevenAdherence.Children.Add(boxView);

                                if(sa.ExceptionTypeName == "Work" && isDaySevenFirstShift)
                                {
                                    await DaySevenAdherenceScollView.ScrollToAsync(scrollX, 0, false);
                                    isDaySevenFirstShift = false;
                                }
                                break;
                        }
                    }

                    // Adherence bars go in a separate row (adherenceBarY and adherenceBarHeight)
                    // and are drawn in the order the service returns them, with no sorting and no
                    // tap handler.
                    foreach (var aa in myScheduleAdherenceRoot.Data.AdherenceIntervals)
                    {
                        barX = aa.StartTimeDateTime.TimeOfDay.TotalMinutes * adherenceBarLengthRatio;
                        // Width is end minutes minus start minutes, times the ratio. A 09:00 to
                        // 10:15 interval gives 615r − 540r = 75r.
                        barWidth = aa.EndTimeDateTime.TimeOfDay.TotalMinutes * adherenceBarLengthRatio - barX;

                        var boxView = new BoxView
                        {
                            BackgroundColor = Color.FromHex(aa.Color),
                            WidthRequest = barWidth,
                        };

                        AbsoluteLayout.SetLayoutBounds(boxView, new Rectangle(barX, adherenceBarY, barWidth, adherenceBarHeight));

                        // As with the schedule bars, the column is chosen by weekday name, and
                        // unmatched names are dropped.
                        switch (aa.StartTimeDayOfWeek)
                        {
                            case "Monday":
                                DayOneAdherence.Children.Add(boxView);
                                break;
                            case "Tuesday":
                                DayTwoAdherence.Children.Add(boxView);
                                break;
                            case "Wednesday":
                                DayThreeAdherence.Children.Add(boxView);
                                break;
                            case "Thursday":
                                DayFourAdherence.Children.Add(boxView);
                                break;
                            case "Friday":
                                DayFiveAdherence.Children.Add(boxView);
                                break;
                            case "Saturday":
                                DaySixAdherence.Children.Add(boxView);
                                break;
                            case "Sunday":
                                DaySevenAdherence.Children.Add(boxView);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler handler = new AppCenterExceptionHandler(ex);
                handler.Save();
            }

            // Runs after the catch, so the spinner is stopped even when the request or the drawing
            // threw.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
            Analytics.TrackEvent("Adherence Page Loaded");
        }
    }
}
