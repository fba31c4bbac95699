/*
 * Loads the theme, clears any stored login state, adopts the device's installed UI culture and
 * opens on the login page. When the app starts, it clears the login state again and starts App
 * Center analytics and crash reporting.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Utilities;
using QUAVILIO.Products.Mobile.Views;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Services;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using System.Globalization;
using System.Threading;

namespace QUAVILIO.Products.Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            ThemeManager.LoadTheme();

            // Resetting these preferences each time the App is built means every launch begins
            // logged out, with no token or error message left over from an earlier session.
            Preferences.Set("AuthToken", string.Empty);
            Preferences.Set("IsLoggedIn", false);
            Preferences.Set("LoginErrorMessage", string.Empty);

            // InstalledUICulture is the operating system's install language. Setting it on the
            // current thread makes resource lookups that pass no culture resolve in that language.
            CultureInfo newCulture = CultureInfo.InstalledUICulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
                        
            MainPage = new LoginPage();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Repeats the constructor's reset so this lifecycle path also starts signed out.
            Preferences.Set("AuthToken", string.Empty);
            Preferences.Set("IsLoggedIn", false);

            try
            {
                AppCenter.Start("ios=YOUR_IOS_APP_SECRET;" +
                                "android=YOUR_ANDROID_APP_SECRET;",
                        typeof(Analytics),
                        typeof(Crashes));
            }
            catch (Exception ex)
            {
                // If App Center fails to start, the message is only written to the console and
                // startup continues without analytics.
                Console.WriteLine(ex.Message);
            }
        }

        protected override void OnSleep()
        {
            base.OnSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
