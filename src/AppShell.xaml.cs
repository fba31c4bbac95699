/*
 * Builds the flyout menu in code. It first loads the theme and registers one nested route. It then
 * creates a ShellContent style for each section, each based on a shared header style. Finally it
 * adds one flyout entry per page. Which entries appear depends on feature switches, role, edition
 * and build version read from Preferences, so the menu reflects those values only as they were
 * when the shell was built. Every entry goes through AddShellContent, and the order of those calls
 * is the order of the menu.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Views;
using QUAVILIO.Products.Mobile.Utilities;
using System.Net.Http;
using Xamarin.Forms.Xaml;


namespace QUAVILIO.Products.Mobile
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // The theme is loaded before any style is built because each Setter below reads its
            // ThemeManager value once, here, and keeps that value rather than binding to it.
            ThemeManager.LoadTheme();
           
            // Registers the new-request page as a child of the time-off route, so it can be
            // reached by route name from that section without having its own flyout entry.
            Routing.RegisterRoute("TimeOffRequestsPage/TimeOffRequestNewPage", typeof(TimeOffRequestNewPage));

            // The shared base style sets background, foreground and title colours from the same
            // NavigationHeaderText resource.
            var defaultStyle = new Style(typeof(ShellContent))
            {
                Class = "defaultStyle",
                Setters = {
                new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationHeaderText") },
                new Setter { Property = Shell.ForegroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationHeaderText") },
                new Setter { Property = Shell.TitleColorProperty, Value = ThemeManager.GetResourceValue("NavigationHeaderText") }
            }
            };

            // BasedOn keeps the default foreground and title colours, and each section style
            // replaces only the background with its own Navigation resource.
            var dashboardStyle = new Style(typeof(ShellContent))
            {
                Class = "dashboardStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationDashboard") }
                }
            };

            Style memosStyle = new Style(typeof(ShellContent))
            {
                Class = "memosStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationMemos") }
                }
            };

            var timeOffRequestsStyle = new Style(typeof(ShellContent))
            {
                Class = "timeOffRequestsStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationTimeOffRequests") }
                }
            };

            var notificationsStyle = new Style(typeof(ShellContent))
            {
                Class = "notificationsStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationNotifications") }
                }
            };

            var scheduleStyle = new Style(typeof(ShellContent))
            {
                Class = "schedulesStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationSchedules") }
                }
            };

            var settingsStyle = new Style(typeof(ShellContent))
            {
                Class = "settingsStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationSettings") }
                }
            };

            var aboutStyle = new Style(typeof(ShellContent))
            {
                Class = "aboutStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationAbout") }
                }
            };

            var absentStyle = new Style(typeof(ShellContent))
            {
                Class = "absentStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationAbsent") }
                }
            };

            var lateStyle = new Style(typeof(ShellContent))
            {
                Class = "lateStyle",
                BasedOn = defaultStyle,
                Setters = {
                    new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeManager.GetResourceValue("NavigationLate") }
                }
            };

            // Dashboard is always added first, with no preference check. Its title comes from the
            // localized resources, looked up under the thread's UI culture.
            AddShellContent("DashboardPage", AppResources.ResourceManager.GetString("NavigationDashboard"), "navigationdashboard.png", dashboardStyle, typeof(DashboardPage));
            
            // Each optional section appears unless its Enable preference has been stored as false.
            // An unset preference defaults to true, so all of them show on a fresh install.
            if (Preferences.Get("EnableNotifications", true))
                AddShellContent("NotificationsPage", AppResources.ResourceManager.GetString("NavigationNotifications"), "navigationnotifications.png", notificationsStyle, typeof(NotificationsPage));
            if (Preferences.Get("EnableScheduleView", true))
                AddShellContent("SchedulesPage", AppResources.ResourceManager.GetString("NavigationSchedules"), "navigationschedules.png", scheduleStyle, typeof(SchedulesPage));
            if (Preferences.Get("EnablePTORequests", true))
                AddShellContent("TimeOffRequestsPage", AppResources.ResourceManager.GetString("NavigationTimeOffRequests"), "navigationtimeoff.png", timeOffRequestsStyle, typeof(TimeOffRequestsPage));
            if (Preferences.Get("EnableMemos", true))
                AddShellContent("MemosPage", AppResources.ResourceManager.GetString("NavigationMemos"), "navigationmemos.png", memosStyle, typeof(MemosPage));
            // Both conditions must hold: a Role of 100, which is also the default when unset, and
            // a matching ProductionEdition. The fallback edition value differs from the one
            // compared, so without a stored edition the two check-in entries are never added.
            if (Preferences.Get("Role", 100) == 100 && 
                Preferences.Get("ProductionEdition", "A69F1CFF-6545-4B66-AF16-6F39C8007226") == "5541B32D-F559-40F3-B567-BC9E8F77FE07")
            {
                if (Preferences.Get("EnableLateCheckin", true))
                    AddShellContent("LateCheckInPage", AppResources.ResourceManager.GetString("NavigationLateCheckIn"), "navigationlate.png", lateStyle, typeof(LateCheckInPage));
                if (Preferences.Get("EnableSickCheckin", true))
                    AddShellContent("AbsenteeCheckInPage", AppResources.ResourceManager.GetString("NavigationAbsenteeCheckIn"), "navigationabsent.png", absentStyle, typeof(AbsenteeCheckInPage));
            }

            // Settings is unconditional, like Dashboard. It always follows whatever optional
            // sections were added above it.
            AddShellContent("SettingsPage", AppResources.ResourceManager.GetString("NavigationSettings"), "navigationsettings.png", settingsStyle, typeof(SettingsPage));
            if (Preferences.Get("EnableInfo", true))
                AddShellContent("AboutPage", AppResources.ResourceManager.GetString("NavigationAbout"), "navigationinfo.png", aboutStyle, typeof(AboutPage));

            // Requires a stored build version strictly greater than Constants.Versions.PTOMinimum;
            // an unset value reads as 0. The worksheet entry reuses the info icon and the about
            // style.
            if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.PTOMinimum)
                AddShellContent("TimeOffWorksheet", AppResources.ResourceManager.GetString("NavigationTimeOffWorksheet"), "navigationinfo.png", aboutStyle, typeof(TimeOffWorksheet));
        }

        /// <summary>
        /// Wraps one page as FlyoutItem, then Tab, then ShellContent, and appends it to the shell.
        /// Passing DataTemplate(type) lets Shell create the page only when it is first shown,
        /// rather than when the menu is built.
        /// </summary>
        private void AddShellContent(string route, string title, string icon, Style style, Type type)
        {
            var item = new FlyoutItem { Title = title, Icon = icon };
            var tab = new Tab();

            var content = new ShellContent
            {
                Route = route,
                ContentTemplate = new DataTemplate(type),
                Style = style,
            };

            // Each item holds a single tab with a single content, so no section gets a tab bar of
            // its own.
            tab.Items.Add(content);
            item.Items.Add(tab);
            Items.Add(item);
        }
    }
}
