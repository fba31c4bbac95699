/*
 * Builds and drives the week view of the schedules page, shared between a summary mode and an
 * adherence mode picked by AdherenceSwitch. The left, right, date-picker and switch handlers
 * follow one path. Each shows the activity indicator, moves StartDate to the Monday of the target
 * week, and starts GetScheduleAdherence or GetScheduleSummary without awaiting it. GetEventTypes
 * fills the colour legend and stops the indicator. HighlightToday picks today's column from the
 * same Monday-based week. The Draw helpers place hour strips, dividers and labels on an
 * AbsoluteLayout using the shared adherence size fields.
 */
#pragma warning disable CS4014 
// synchronous call made asynchronous, this is an explicit action to improve UI while data is loading.
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class SchedulesPage : ContentPage
    {
        /// <summary>
        /// Fills the legend with the event types and their colors.
        /// </summary>
        async void GetEventTypes()
        {
            // A new service instance is created for each call and is not kept on the page.
            var ws = new WebService();

            try
            {
                // Awaiting here lets the page stay responsive. The loop below adds views after the
                // result arrives, while this async void method keeps running.
                EventTypeRoot eventTypeResults = await ws.GetEventTypes();

                // When the request reports failure, no legend rows are added, but execution still
                // reaches the indicator stop after the try block.
                if (eventTypeResults.Success == true)
                {
                    // Rows are appended to whatever LegendStack already holds; nothing here clears
                    // it first. The result is one row per returned event type, in the order the
                    // service gives them.
                    for (int i = 0; i < eventTypeResults.Data.Count; i++)
                    {
                        BoxView colorBox = new BoxView();
                        colorBox.BackgroundColor = eventTypeResults.Data[i].ColorCodeConverted;
                        // The chained assignment sets both the requested and minimum size, so each
                        // swatch stays a fixed 20 by 5 strip that the layout cannot shrink.
                        colorBox.WidthRequest = colorBox.MinimumWidthRequest = 20;
                        colorBox.HeightRequest = colorBox.MinimumHeightRequest = 5;

                        var lblLabel = new Label()
                        {
                            Text = eventTypeResults.Data[i].Name,
                            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                            TextColor = (Color)ThemeManager.GetResourceValue("PrimaryTextColor")
                        };

                        // Each legend row is a horizontal pair: the coloured swatch first, then
                        // the event type name to its right.
                        var legendHorizontalStackLayout = new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal
                        };
                        legendHorizontalStackLayout.Children.Add(colorBox);
                        legendHorizontalStackLayout.Children.Add(lblLabel);
                        LegendStack.Children.Add(legendHorizontalStackLayout);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request or from building rows is reported through the
                // handler and then swallowed, so the method continues to the indicator stop.
                AppCenterExceptionHandler ach = new AppCenterExceptionHandler(ex);
                ach.Save();
            }
            // This sits outside the try block, so it runs after success, after a failure flag, and
            // after a caught exception alike.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }

        /// <summary>
        /// Gets the first day of the week provided a date
        /// </summary>
        /// <returns>The first day of week.</returns>
        /// <param name="dayInWeek">Day in week.</param>
        public static DateTime GetFirstDayOfWeek(DateTime dayInWeek)
        {
            // Weeks are fixed to start on Monday, whatever the device culture's first day is. This
            // is why DayOne maps to Monday and DaySeven to Sunday in HighlightToday.
            DayOfWeek firstDay = DayOfWeek.Monday;
            // Taking .Date drops the time of day, so the result is midnight and compares cleanly
            // with other week starts.
            DateTime firstDayInWeek = dayInWeek.Date;
            // Steps back one day at a time, at most six steps. For example, a Wednesday steps back
            // twice, a Sunday six times, and a Monday returns itself.
            while (firstDayInWeek.DayOfWeek != firstDay)
                firstDayInWeek = firstDayInWeek.AddDays(-1);

            return firstDayInWeek;
        }

        /// <summary>
        /// Highlights the current day in the app.
        /// </summary>
        public void HighlightToday()
        {
            // Because && binds tighter than ||, this reads as (StartDate is in the current week)
            // or (adherence mode is on). For example, if today is Thursday the 14th, the current
            // week is Monday the 11th up to but not including Monday the 18th. In adherence mode
            // the highlight is applied whatever week is shown.
            if ((StartDate >= GetFirstDayOfWeek(DateTime.Now)) && (StartDate < GetFirstDayOfWeek(DateTime.Now).AddDays(7)) || AdherenceSwitch.IsToggled)
            {
                // Formatting with the invariant culture always yields English day names, so the
                // case labels match on any device language.
                switch (DateTime.Now.ToString("dddd", CultureInfo.InvariantCulture))
                {
                    case "Monday":
                        // Only today's pair of views is coloured in this branch. The other six
                        // columns keep whatever colours they already had.
                        DayOneShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DayOneShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    case "Tuesday":
                        DayTwoShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DayTwoShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    case "Wednesday":
                        DayThreeShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DayThreeShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    case "Thursday":
                        DayFourShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DayFourShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    case "Friday":
                        DayFiveShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DayFiveShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    case "Saturday":
                        DaySixShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DaySixShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    case "Sunday":
                        DaySevenShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        DaySevenShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleHighlight");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // When another week is shown in summary mode, all fourteen day views go back to
                // the normal background, which removes any earlier highlight.
                SetDefaultColors();
            }
        }

        /// <summary>
        /// Sets the default colors.
        /// </summary>
        void SetDefaultColors()
        {
            // The Shift views and their Frame containers are reset together so that neither keeps
            // a highlight colour on its own.
            DayOneShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayTwoShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayThreeShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayFourShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayFiveShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DaySixShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DaySevenShift.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");

            DayOneShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayTwoShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayThreeShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayFourShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DayFiveShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DaySixShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
            DaySevenShiftFrame.BackgroundColor = (Color)ThemeManager.GetResourceValue("RoundedViewBackGroundColor");
        }

        /// <summary>
        /// Handles the Clicked event of the RightButton control by going forward a week and refreshing the schedule.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void RightButton_Clicked(object sender, EventArgs e)
        {
            // The indicator is shown before the fetch starts. GetEventTypes is one place in this
            // file that stops it.
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            // Adding 7 days and then snapping to Monday gives the following Monday, even if
            // StartDate was not already a Monday.
            StartDate = GetFirstDayOfWeek(StartDate.AddDays(7));

            if (AdherenceSwitch.IsToggled)
            {
                // The call is not awaited, so the handler returns at once and the data is applied
                // whenever the load finishes. The CS4014 suppression at the top keeps this from
                // warning.
                GetScheduleAdherence(StartDate, DaysToAdd);
            }
            else
            {
                GetScheduleSummary(StartDate, DaysToAdd);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the LeftButton control by going back a week and refreshing the schedule.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void LeftButton_Clicked(object sender, EventArgs e)
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            // Subtracting 7 days and then snapping to Monday gives the Monday of the previous
            // week.
            StartDate = GetFirstDayOfWeek(StartDate.AddDays(-7));

            if (AdherenceSwitch.IsToggled)
            {
                GetScheduleAdherence(StartDate, DaysToAdd);
            }
            else
            {
                GetScheduleSummary(StartDate, DaysToAdd);
            }
        }

        /// <summary>
        /// Handles the Clicked event of the DatePicker control by opening the date picker control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void DatePicker_Clicked(object sender, EventArgs e)
        {
            // Focusing the picker opens its native date dialog. The selection then arrives through
            // MyDatePicker_DateSelected.
            MyDatePicker.Focus();
        }

        /// <summary>
        /// Handles the DateSelected event of the MyDatePicker control by refreshing the value of the start date, and re-drawing the schedule.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="DateChangedEventArgs"/> instance containing the event data.</param>
        void MyDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            // Any chosen date is snapped to its week's Monday. For example, picking a Saturday
            // sets StartDate to the Monday five days earlier.
            StartDate = GetFirstDayOfWeek(e.NewDate);

            if (AdherenceSwitch.IsToggled)
            {
                GetScheduleAdherence(StartDate, DaysToAdd);
            }
            else
            {
                GetScheduleSummary(StartDate, DaysToAdd);
            }
        }

        /// <summary>
        /// Handles the Toggled summary/adherence switch
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="ToggledEventArgs"/> instance containing the event data.</param>
        void AdherenceSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            // The switch's new state picks both which data is loaded and which set of frames is
            // shown.
            if (AdherenceSwitch.IsToggled)
            {
                // The load is started before the visibility changes. Because it is not awaited,
                // the frames switch right away, before the new data arrives.
                GetScheduleAdherence(StartDate, DaysToAdd);

                // Summary shift frames and adherence frames are shown in turn, never together. The
                // legend is visible only in adherence mode.
                DayOneShiftFrame.IsVisible = false;
                DayTwoShiftFrame.IsVisible = false;
                DayThreeShiftFrame.IsVisible = false;
                DayFourShiftFrame.IsVisible = false;
                DayFiveShiftFrame.IsVisible = false;
                DaySixShiftFrame.IsVisible = false;
                DaySevenShiftFrame.IsVisible = false;

                DayOneAdherenceFrame.IsVisible = true;
                DayTwoAdherenceFrame.IsVisible = true;
                DayThreeAdherenceFrame.IsVisible = true;
                DayFourAdherenceFrame.IsVisible = true;
                DayFiveAdherenceFrame.IsVisible = true;
                DaySixAdherenceFrame.IsVisible = true;
                DaySevenAdherenceFrame.IsVisible = true;

                LegendStack.IsVisible = true;
            }
            else
            {
                // This branch mirrors the adherence branch: it reloads the summary, shows the
                // shift frames, and hides the adherence frames and the legend.
                GetScheduleSummary(StartDate, DaysToAdd);

                DayOneShiftFrame.IsVisible = true;
                DayTwoShiftFrame.IsVisible = true;
                DayThreeShiftFrame.IsVisible = true;
                DayFourShiftFrame.IsVisible = true;
                DayFiveShiftFrame.IsVisible = true;
                DaySixShiftFrame.IsVisible = true;
                DaySevenShiftFrame.IsVisible = true;

                DayOneAdherenceFrame.IsVisible = false;
                DayTwoAdherenceFrame.IsVisible = false;
                DayThreeAdherenceFrame.IsVisible = false;
                DayFourAdherenceFrame.IsVisible = false;
                DayFiveAdherenceFrame.IsVisible = false;
                DaySixAdherenceFrame.IsVisible = false;
                DaySevenAdherenceFrame.IsVisible = false;

                LegendStack.IsVisible = false;
            }
        }

        /// <summary>
        /// Draws the alternating hour boxes for adherence view
        /// </summary>
        /// <param name="dayLayout">Day layout.</param>
        private void DrawAlternatingHourBoxes(AbsoluteLayout dayLayout)
        {
            // Each box's x is (i - 1) × adherenceHourWidth. For example, with a width of 10, box 5
            // starts at x = 40, and all 24 boxes span 240.
            float xCoordinate = 0;

            for (int i = 1; i <= 24; i++)
            {
                var eventBox = new BoxView();

                // Odd hours (1, 3, …) get the "On" colour and even hours get the "Off" colour, so
                // neighbouring hours alternate.
                if (i % 2 == 0)
                {
                    eventBox.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleAlternateOff");
                }
                else
                {
                    eventBox.BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleAlternateOn");
                }

                eventBox.WidthRequest = adherenceHourWidth;
                // The strips start at y = adherenceLabelHeight and are
                // adherenceAlternatingBoxHeight tall. They share the x grid used by
                // DrawBoxDividers and DrawBoxLables.
                AbsoluteLayout.SetLayoutBounds(eventBox, new Rectangle(xCoordinate, adherenceLabelHeight, adherenceHourWidth, adherenceAlternatingBoxHeight));
                xCoordinate += adherenceHourWidth;

                dayLayout.Children.Add(eventBox);
            }
        }

        /// <summary>
        /// Draws the box dividers for adherence view
        /// </summary>
        /// <param name="dayLayout">Day layout.</param>
        private void DrawBoxDividers(AbsoluteLayout dayLayout)
        {
            float xCoordinate = 0;

            // Twenty-five dividers mark the 25 boundaries of 24 hours. The first is at x = 0 and
            // the last at x = 24 × adherenceHourWidth.
            for (int i = 1; i <= 25; i++)
            {
                var hourDivider = new BoxView
                {
                    BackgroundColor = (Color)ThemeManager.GetResourceValue("ScheduleDividerColor"),
                    WidthRequest = adherenceDividerWidth
                };

                // Each divider runs the full adherenceTotalHeight from y = 0. Its x steps by the
                // hour width, not by the divider width, so it lines up with the hour box edges.
                AbsoluteLayout.SetLayoutBounds(hourDivider, new Rectangle(xCoordinate, 0, adherenceDividerWidth, adherenceTotalHeight));
                xCoordinate += adherenceHourWidth;
                dayLayout.Children.Add(hourDivider);
            }
        }

        /// <summary>
        /// Draws the box labels for the adherence view.
        /// </summary>
        /// <param name="dayLayout">Day layout.</param>
        private void DrawBoxLables(AbsoluteLayout dayLayout)
        {
            float xCoordinate = 0;

            // The loop covers hours 0 to 23, one label per hour box. Each label is placed at the
            // same x as its box.
            for (int i = 0; i < 24; i++)
            {
                var lblHour = new Label
                {
                    WidthRequest = adherenceHourWidth,
                    FontSize = adherenceLabelFontSize,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center
                };

                switch (i)
                {
                    // Hour 0 is midnight and shows as "12a"; hours 1 to 11 keep their number with
                    // an "a" suffix.
                    case 0:
                        lblHour.Text = "12a";
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        lblHour.Text = i + "a";
                        break;
                    // Hour 12 is noon and shows as "12p". Later hours subtract 12, so for example
                    // i = 15 gives "3p".
                    case 12:
                        lblHour.Text = "12p";
                        break;
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                        lblHour.Text = (i - 12) + "p";
                        break;
                    default:

                        lblHour.Text = string.Empty;
                        break;
                }

                // Labels sit at y = adherenceLabelY with height adherenceLabelHeight, stepping
                // right by one hour width per label.
                AbsoluteLayout.SetLayoutBounds(lblHour, new Rectangle(xCoordinate, adherenceLabelY, adherenceHourWidth, adherenceLabelHeight));

                xCoordinate += adherenceHourWidth;

                dayLayout.Children.Add(lblHour);
            }
        }
    }
}
