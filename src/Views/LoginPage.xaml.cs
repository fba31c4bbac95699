/*
 * Chooses the app's first screen. The constructor shows a busy indicator and starts DoLogin.
 * DoLogin goes straight to the shell when a stored flag says the user is logged in. Otherwise it
 * needs all stored connection settings and a password, tries a login, and shows the shell on
 * success or settings modally.
 */
using System;
using QUAVILIO.Products.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();

            Utilities.ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            // Not awaited, so the constructor returns while the login check is still running.
            DoLogin();
        }

        public async void DoLogin()
        {
            if (Preferences.Get("IsLoggedIn", false) == false)
            {
                Login Login = new Login();

                // Every setting must be present: a Port of "0", the default, counts as missing,
                // and a null password reads as empty.
                if (Preferences.Get("ServiceAddress", string.Empty) != string.Empty && Preferences.Get("Site", string.Empty) != string.Empty &&
                    int.Parse(Preferences.Get("Port", "0")) != 0 && Preferences.Get("UserName", string.Empty) != string.Empty &&
                    (await SecureStorage.GetAsync("Password") ?? string.Empty) != string.Empty)
                {
                    if (await Login.DoLogin() == false)
                    {
                        //Bring up settings if login fails.
                        await Navigation.PushModalAsync(new SettingsPage());
                    }
                    else
                    {
                        Application.Current.MainPage = new AppShell();
                    }
                }
                else
                {
                    await Navigation.PushModalAsync(new SettingsPage());
                }
            }
            else
            {
                Application.Current.MainPage = new AppShell();
            }

            // Runs on every path.
            Utilities.ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }
    }
}
