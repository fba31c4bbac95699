/*
 * Builds a dashboard page whose grid holds tappable tiles that each navigate to a Shell route, and
 * fills in today's and tomorrow's shifts plus a news line from the web service. The constructor
 * shows a busy indicator, and the schedule request hides it again when it finishes. On each
 * appearance the labels are reset, the tile grid is built once from stored preferences, and data
 * is fetched only for a logged-in user. AddTile places tiles in reading order through the shared
 * CurrentColumn and CurrentRow cursor.
 */
using System;
using System.Linq;
using QUAVILIO.Products.Mobile.Utilities;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Essentials;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage
    {
        /// <summary>
        /// Column for the next tile; it starts at 0 and persists across AddTile calls.
        /// </summary>
        int CurrentColumn;
        /// <summary>
        /// Row for the next tile; AddTile increases it when a row has three tiles.
        /// </summary>
        int CurrentRow;

        public DashboardPage()
        {
            InitializeComponent();
            // Keeps the page content inside the iOS safe area, clear of the notch and home
            // indicator.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            // Shows the busy indicator until GetScheduleSummary stops it.
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            TitleView titleView = new TitleView();
            titleView.SetTitle(AppResources.ResourceManager.GetString("NavigationDashboard"), this);
            TodaysShiftLabel.Text = AppResources.ResourceManager.GetString("DashboardTodaysShift");
            // The date uses the device's current culture, so the month name is localized.
            TodaysShiftDate.Text = DateTime.Now.ToString("MMMM dd, yyyy");
            // Clears the previous appearance's shift text; GetScheduleSummary fills it again if
            // the user is logged in.
            TodaysShift.Text = string.Empty;
            TomorrowsShiftLabel.Text = AppResources.ResourceManager.GetString("DashboardTomorrowsShift");
            TomorrowsShiftDate.Text = DateTime.Now.AddDays(1).ToString("MMMM dd, yyyy");
            TomorrowsShift.Text = string.Empty;
            HotNews.Text = string.Empty;

            // Tiles stay in the grid between appearances, so building only when it is empty avoids
            // duplicate tiles. The Enable* preferences are therefore read only on the first build.
            if (DashboardGrid.Children.Count == 0)
            {
                BuildButtonGrid(Preferences.Get("ProductionEdition", "A69F1CFF-6545-4B66-AF16-6F39C8007226"), Preferences.Get("Role", (int)SecurityRoleEnum.User));
            }

            if (Preferences.Get("IsLoggedIn", false))
            {
                GetScheduleSummary();
                // News is requested only when the stored build version is at least the hot-news
                // minimum.
                if (Preferences.Get("NumericBuildVersion", 0) >= Constants.Versions.HotNewsMinimum)
                {
                    GetHotNews();
                }
            }
        }

        /// <summary>
        /// Tile order here sets grid order, because AddTile fills cells left to right and then
        /// moves down one row.
        /// </summary>
        private void BuildButtonGrid(string passedVersion, int passedRole)
        {
            if (Preferences.Get("EnableNotifications", true))
            {
                AddTile("dashboardnotifications.png", (Color)ThemeManager.GetResourceValue("NavigationNotifications"), "//NotificationsPage");
            }

            if (Preferences.Get("EnableScheduleView", true))
            {
                AddTile("dashboardschedules.png", (Color)ThemeManager.GetResourceValue("NavigationSchedules"), "//SchedulesPage");
            }

            if (Preferences.Get("EnablePTORequests", true))
            {
                AddTile("dashboardtimeoff.png", (Color)ThemeManager.GetResourceValue("NavigationTimeOffRequests"), "//TimeOffRequestsPage");
            }

            if (Preferences.Get("EnableMemos", true))
            {
                AddTile("dashboardmemos.png", (Color)ThemeManager.GetResourceValue("NavigationMemos"), "//MemosPage");
            }

            // The late and sick check-in tiles appear only for the User role together with this
            // exact edition string.
            if (passedRole == (int)SecurityRoleEnum.User && passedVersion == "5541B32D-F559-40F3-B567-BC9E8F77FE07")
            {
                if (Preferences.Get("EnableLateCheckin", true))
                {
                    AddTile("dashboardlate.png", (Color)ThemeManager.GetResourceValue("NavigationLate"), "//LateCheckInPage");
                }
                if (Preferences.Get("EnableSickCheckin", true))
                {
                    AddTile("dashboardabsent.png", (Color)ThemeManager.GetResourceValue("NavigationAbsent"), "//AbsenteeCheckInPage");
                }
            }

            // Settings is the one tile that no preference can hide.
            AddTile("dashboardsettings.png", (Color)ThemeManager.GetResourceValue("NavigationSettings"), "//SettingsPage");

            if (Preferences.Get("EnableInfo", true))
            {
                AddTile("dashboardinfo.png", (Color)ThemeManager.GetResourceValue("NavigationAbout"), "//AboutPage");
            }

            // This comparison is strict, so a build version equal to PTOMinimum gets no tile.
            if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.PTOMinimum)
            {
                AddTile("dashboardinfo.png", (Color)ThemeManager.GetResourceValue("NavigationAbout"), "//TimeOffWorksheet");
            }


        }

        /// <summary>
        /// Adds one tile at the cursor position and advances the cursor; any failure is logged and
        /// that tile is skipped.
        /// </summary>
        private void AddTile(string image, Color backGroundColor, string destinationRoute)
        {
            try
            {
                Frame tileFrame = new Frame
                {
                    BackgroundColor = backGroundColor,
                    CornerRadius = 10,
                    Padding = new Thickness(10),
                    WidthRequest = 75,
                    MinimumWidthRequest = 75,
                    HeightRequest = 75,
                    MinimumHeightRequest = 75,
                    HasShadow = false,
                    Content = new Image()
                    {
                        Source = image,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                    }
                };

                Button tileButton = new Button
                {
                    BackgroundColor = Color.Transparent,
                };

                // The handler captures destinationRoute, so each button navigates to its own
                // route.
                tileButton.Clicked += (sender, e) =>
                {
                    Shell.Current.GoToAsync(destinationRoute);
                };


                int tempCurrentColumn = 0;
                // Column 3 wraps to a new row, so each row has three tiles. Example: the first
                // three calls use columns 0, 1 and 2. The fourth finds CurrentColumn at 3, places
                // its tile at column 0 of the next row, and sets CurrentColumn to 1.
                if (CurrentColumn <= 2)
                {
                    tempCurrentColumn = CurrentColumn;
                    CurrentColumn++;
                }
                else
                {
                    tempCurrentColumn = 0;
                    CurrentColumn = 1;
                    CurrentRow++;
                }
                DashboardGrid.Children.Add(tileFrame, tempCurrentColumn, CurrentRow);
                // The button is added after the frame in the same cell, so it is drawn on top and
                // takes the taps. Its transparent background lets the frame and icon show through.
                DashboardGrid.Children.Add(tileButton, tempCurrentColumn, CurrentRow);
            }
            catch (Exception tileException)
            {
                AppCenterExceptionHandler appCenterExceptionHandler = new Utilities.AppCenterExceptionHandler(tileException);
                appCenterExceptionHandler.Save();
            }
        }


        /// <summary>
        /// Shows the server's hot news messages in one line; with none the label stays empty.
        /// </summary>
        private async void GetHotNews()
        {
            try
            {
                HotNewsRoot hotNews = await new WebService().GetHotNews();
                if (hotNews.Success)
                {
                    // The message bodies are joined into one line with a bullet separator; an
                    // empty list gives an empty label.
                    HotNews.Text = string.Join("  •  ", hotNews.Data.Select(message => message.MessageBody));
                }
            }
            catch (Exception hotNewsException)
            {
                AppCenterExceptionHandler appCenterExceptionHandler = new Utilities.AppCenterExceptionHandler(hotNewsException);
                appCenterExceptionHandler.Save();
            }
        }

        private async void GetScheduleSummary()
        {
            // The built string has the form yyyy-MM-ddT00:00:00 so that it can be compared as text
            // with ScheduleDate below.
            string todayString = DateTime.Now.ToString("yyyy-MM-dd") + "T00:00:00";
            string tomorrowString = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "T00:00:00";

            // The no-work text is set before the request. It stays when no entry matches a date,
            // when Success is false, or when the call throws.
            TodaysShift.Text = AppResources.ResourceManager.GetString("ScheduleNoWorkScheduled");
            TomorrowsShift.Text = AppResources.ResourceManager.GetString("ScheduleNoWorkScheduled");

            WebService webService = new WebService();

            try
            {
                // The summary is requested starting from now with an argument of 1, and the loop
                // below reads only the today and tomorrow entries.
                ScheduleSummaryRoot dashboardScheduleSummary = await webService.GetScheduleSummary(DateTime.Now, 1);
                if (dashboardScheduleSummary.Success)
                {
                    foreach (ScheduleSummaryDataRoot summaryData in dashboardScheduleSummary.Data)
                    {
                        if (summaryData.ScheduleDate == todayString)
                        {
                            // A range like "A, B" is shown as one line per shift.
                            TodaysShift.Text = summaryData.WorkRange.Replace(", ", Environment.NewLine);
                        }
                        if (summaryData.ScheduleDate == tomorrowString)
                        {
                            TomorrowsShift.Text = summaryData.WorkRange.Replace(", ", Environment.NewLine);
                        }
                    }
                }
            }
            catch (Exception dashboardScheduleException)
            {
                AppCenterExceptionHandler appCenterExceptionHandler = new Utilities.AppCenterExceptionHandler(dashboardScheduleException);
                appCenterExceptionHandler.Save();
            }

            // This runs after both success and failure, because the catch above handles every
            // exception.
            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }
    }
}
