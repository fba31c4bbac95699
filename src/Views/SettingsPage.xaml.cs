/*
 * Runs the settings screen: it loads connection details, the notification fetch interval and the
 * theme from Preferences and SecureStorage into the form whenever the page appears, and writes
 * them back on Save only after every field passes validation. SaveButton_Clicked and BuildError
 * share the ErrorMessage field, building up one multi-line message across all the checks before a
 * single popup shows it. A login error stored under "LoginErrorMessage" is shown once, then
 * cleared, by both OnAppearing and Save. A scanned QR code can fill the connection fields and
 * store them straight away, without the Save checks, and leaves the password blank.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Xamarin.Essentials;
using QUAVILIO.Products.Mobile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using QUAVILIO.Products.Mobile.Utilities;
using QUAVILIO.Products.Mobile.Models;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms.Xaml;
using QUAVILIO.Products.Mobile.Interfaces;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        /// <summary>
        /// Filled once in the constructor with four entries, each pairing a title-cased native name
        /// with its two-letter code; apart from English, each entry adds the English name, so a
        /// native name like "français" becomes "Français - French".
        /// </summary>
        public ObservableCollection<Language> Languages { get; }
        /// <summary>
        /// Holds the validation messages collected during one Save; it must be empty when a Save
        /// starts, which is why the failure branch resets it after showing the popup.
        /// </summary>
        string ErrorMessage = string.Empty;

        public SettingsPage()
        {
            InitializeComponent();

            // Keeps the page content inside the iOS safe area so it is not drawn under the status
            // bar or notch.
            On<iOS>().SetUseSafeArea(true);

            CultureInfo en = new CultureInfo("en");
            CultureInfo fr = new CultureInfo("fr");
            CultureInfo es = new CultureInfo("es");
            CultureInfo hu = new CultureInfo("hu");
            Languages = new ObservableCollection<Language>
            {
                new Language { DisplayName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(en.NativeName), ShortName = en.TwoLetterISOLanguageName },
                new Language { DisplayName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(fr.NativeName) + " - " + fr.EnglishName, ShortName = fr.TwoLetterISOLanguageName },
                new Language { DisplayName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(es.NativeName) + " - " + es.EnglishName, ShortName = es.TwoLetterISOLanguageName },
                new Language { DisplayName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(hu.NativeName) + " - " + hu.EnglishName, ShortName = hu.TwoLetterISOLanguageName }
            };

            // On UWP the notification and QR sections are hidden, and the switch below gives the
            // interval picker only the Disabled option.
            if (Device.RuntimePlatform == Device.UWP)
            {
                NotificationSettingsLabel.IsVisible = false;
                NotificationSettingsFrame.IsVisible = false;
                QRStack.IsVisible = false;
            }
            // The picker items are localized strings, and OnAppearing and Save map them back to
            // fetch constants by exact text comparison, so these resource keys must stay the same
            // in all three places.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    IntervalPicker.Items.Add(AppResources.ResourceManager.GetString("SettingsIntervalDisabled"));
                    IntervalPicker.Items.Add(AppResources.ResourceManager.GetString("SettingsInterval5Minutes"));
                    IntervalPicker.Items.Add(AppResources.ResourceManager.GetString("SettingsInterval10Minutes"));
                    IntervalPicker.Items.Add(AppResources.ResourceManager.GetString("SettingsInterval15Minutes"));
                    break;
                default:
                    IntervalPicker.Items.Add(AppResources.ResourceManager.GetString("SettingsIntervalDisabled"));
                    break;
            }
            // The label texts from the XAML go through AddColonSpace here, in the constructor, so
            // it runs once per page instance and not again each time the page appears.
            SettingsInterval.Text = SettingsInterval.Text.AddColonSpace();
            SettingsPassword.Text = SettingsPassword.Text.AddColonSpace();
            SettingsUsername.Text = SettingsUsername.Text.AddColonSpace();
            SettingsPort.Text = SettingsPort.Text.AddColonSpace();
            SettingsSite.Text = SettingsSite.Text.AddColonSpace();
            SettingsServiceAddress.Text = SettingsServiceAddress.Text.AddColonSpace();
        }

        /// <summary>
        /// Declared async void because it overrides an event-style method; every failure in the
        /// body is caught and passed to AppCenterExceptionHandler, so a bad stored value cannot
        /// crash the page.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            TitleView titleView = new TitleView();
            titleView.SetTitle(AppResources.ResourceManager.GetString("NavigationSettings"), this);
            try
            {
                // A login error left by a failed sign-in is shown on the main thread, and the key
                // is cleared only after the popup has been pushed, so the message appears once.
                if (Preferences.Get("LoginErrorMessage", string.Empty) != string.Empty)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        InfoPopup infoPopup = new InfoPopup
                        {
                            TitleText = AppResources.ResourceManager.GetString("AlertTitlePleaseCorrect"),
                            MessageText = Preferences.Get("LoginErrorMessage", string.Empty),
                            ButtonText = AppResources.ResourceManager.GetString("AlertButtonOk")
                        };
                        await PopupNavigation.Instance.PushAsync(infoPopup, true);
                        Preferences.Set("LoginErrorMessage", string.Empty);
                    });
                }

                // A missing key returns the constant default, and an empty stored value also falls
                // back to that default, so the field is never left blank on load.
                if (Preferences.Get("ServiceAddress", Constants.UI.Settings.ServiceAddress) != string.Empty)
                    ServiceAddress.Text = Preferences.Get("ServiceAddress", Constants.UI.Settings.ServiceAddress);
                else
                    ServiceAddress.Text = Constants.UI.Settings.ServiceAddress;

                if (Preferences.Get("Site", Constants.UI.Settings.Site) != string.Empty)
                    Site.Text = Preferences.Get("Site", Constants.UI.Settings.Site);
                else
                    Site.Text = Constants.UI.Settings.Site;

                // Port uses "0" as its not-set marker: a missing key or a stored "0" shows the
                // default port, but a stored empty string is not "0" and so shows an empty field.
                if (Preferences.Get("Port", "0") != "0")
                    Port.Text = Preferences.Get("Port", Constants.UI.Settings.Port);
                else
                    Port.Text = Constants.UI.Settings.Port;
                if (Preferences.Get("UserName", string.Empty) != string.Empty)
                    UserName.Text = Preferences.Get("UserName", AppResources.ResourceManager.GetString("SettingsUserNameDefault"));
                else
                    UserName.Text = AppResources.ResourceManager.GetString("SettingsUserNameDefault");
                // SecureStorage can return null, which is turned into an empty string so that both
                // a missing password and an empty one fall back to the default.
                string savedPassword = await SecureStorage.GetAsync("Password") ?? string.Empty;
                if (savedPassword != string.Empty)
                    Password.Text = savedPassword;
                else
                    Password.Text = Constants.UI.Settings.Password;

                // A stored fetch value that is NotConfigured, or that matches no case, selects
                // Disabled in the picker.
                switch (Preferences.Get("NoficationFetchTime", Constants.Config.NoficationFetch.NotConfigured))
                {
                    case Constants.Config.NoficationFetch.Disabled:
                        IntervalPicker.SelectedItem = AppResources.ResourceManager.GetString("SettingsIntervalDisabled");
                        break;
                    case Constants.Config.NoficationFetch.FiveMinutes:
                        IntervalPicker.SelectedItem = AppResources.ResourceManager.GetString("SettingsInterval5Minutes");
                        break;
                    case Constants.Config.NoficationFetch.TenMinutes:
                        IntervalPicker.SelectedItem = AppResources.ResourceManager.GetString("SettingsInterval10Minutes");
                        break;
                    case Constants.Config.NoficationFetch.FifteenMinutes:
                        IntervalPicker.SelectedItem = AppResources.ResourceManager.GetString("SettingsInterval15Minutes");
                        break;
                    default:
                        IntervalPicker.SelectedItem = AppResources.ResourceManager.GetString("SettingsIntervalDisabled");
                        break;
                }
                // The switch mirrors the theme currently applied, so saving without touching it
                // keeps that theme.
                if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Dark)
                    DarkTheme.IsToggled = true;
                else
                    DarkTheme.IsToggled = false;
                Analytics.TrackEvent("Settings Page Loaded");
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler appCenter = new AppCenterExceptionHandler(ex);
                appCenter.Save();
            }
        }
        /// <summary>
        /// Async void click handler: it checks every field, then either saves everything and
        /// restarts at the login page, or shows all the problems in one popup.
        /// </summary>
        private async void SaveButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A pending login error is shown and cleared, and this press then saves nothing;
                // the user has to press Save again.
                if (Preferences.Get("LoginErrorMessage", string.Empty) != string.Empty)
                {
                    InfoPopup infoPopup = new InfoPopup
                    {
                        TitleText = AppResources.ResourceManager.GetString("AlertTitlePleaseCorrect"),
                        MessageText = Preferences.Get("LoginErrorMessage", string.Empty),
                        ButtonText = AppResources.ResourceManager.GetString("AlertButtonOk")
                    };
                    await PopupNavigation.Instance.PushAsync(infoPopup, true);
                    Preferences.Set("LoginErrorMessage", string.Empty);
                    return;
                }

                // Each check appends its message through BuildError instead of stopping, so one
                // popup lists every problem. For example, an empty address fails this check and
                // the well-formed URI check, and with an empty site as well the message has three
                // lines.
                if (ServiceAddress.Text == Constants.UI.Settings.ServiceAddress || ServiceAddress.Text == string.Empty)
                    ErrorMessage = BuildError(AppResources.ResourceManager.GetString("AlertMessageServiceAddressInValid"));
                if (!Uri.IsWellFormedUriString(ServiceAddress.Text, UriKind.Absolute))
                    ErrorMessage = BuildError(AppResources.ResourceManager.GetString("AlertMessageServiceAddressHttp"));
                if (Site.Text == string.Empty)
                    ErrorMessage = BuildError(AppResources.ResourceManager.GetString("AlertMessageSiteInValid"));
                // Any text that parses as a 32-bit int passes, such as "8080"; "80a" or a number
                // beyond the int range fails.
                bool Valid = int.TryParse(Port.Text, out _);
                if (Port.Text == string.Empty || Valid == false)
                    ErrorMessage = BuildError(AppResources.ResourceManager.GetString("AlertMessagePortInValid"));
                if (UserName.Text == string.Empty)
                    ErrorMessage = BuildError(AppResources.ResourceManager.GetString("AlertMessageUserNameInValid"));
                if (Password.Text == string.Empty)
                    ErrorMessage = BuildError(AppResources.ResourceManager.GetString("AlertMessagePasswordInValid"));
                // Login state is cleared before the new settings are stored, so the login page has
                // to authenticate again against them.
                if (ErrorMessage == string.Empty)
                {
                    Preferences.Set("IsLoggedIn", false);
                    Preferences.Set("AuthToken", string.Empty);
                    Preferences.Set("ServiceAddress", ServiceAddress.Text);
                    Preferences.Set("Site", Site.Text);
                    Preferences.Set("Port", Port.Text);
                    Preferences.Set("UserName", UserName.Text);
                    // The password goes to SecureStorage, and any copy under the same key in plain
                    // Preferences is removed.
                    await SecureStorage.SetAsync("Password", Password.Text);
                    Preferences.Remove("Password");
                    // The selected text is mapped back to a fetch constant; a null or unmatched
                    // selection is stored as Disabled.
                    if ((string)IntervalPicker.SelectedItem == AppResources.ResourceManager.GetString("SettingsIntervalDisabled"))
                        Preferences.Set("NoficationFetchTime", Constants.Config.NoficationFetch.Disabled);
                    else if ((string)IntervalPicker.SelectedItem == AppResources.ResourceManager.GetString("SettingsInterval5Minutes"))
                        Preferences.Set("NoficationFetchTime", Constants.Config.NoficationFetch.FiveMinutes);
                    else if ((string)IntervalPicker.SelectedItem == AppResources.ResourceManager.GetString("SettingsInterval10Minutes"))
                        Preferences.Set("NoficationFetchTime", Constants.Config.NoficationFetch.TenMinutes);
                    else if ((string)IntervalPicker.SelectedItem == AppResources.ResourceManager.GetString("SettingsInterval15Minutes"))
                        Preferences.Set("NoficationFetchTime", Constants.Config.NoficationFetch.FifteenMinutes);
                    else
                        Preferences.Set("NoficationFetchTime", Constants.Config.NoficationFetch.Disabled);
                    // Only on iOS is the stored interval passed to the platform implementation of
                    // IFetchIntervalSetter; it is read back from Preferences, so it is the value
                    // just saved.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        DependencyService.Get<IFetchIntervalSetter>().SetInterval(Preferences.Get("NoficationFetchTime", Constants.Config.NoficationFetch.Disabled));
                    }
                    if (DarkTheme.IsToggled)
                        ThemeManager.ChangeTheme(ThemeManager.Themes.Dark);
                    else
                        ThemeManager.ChangeTheme(ThemeManager.Themes.Light);
                    // Replacing MainPage throws away the current navigation and shows the login
                    // page with the new settings.
                    Xamarin.Forms.Application.Current.MainPage = new LoginPage();
            }
                else
                {
                    // On failure nothing is stored; the collected messages are shown together and
                    // then cleared so the next Save starts fresh.
                    InfoPopup infoPopup = new InfoPopup
                    {
                        TitleText = AppResources.ResourceManager.GetString("AlertTitlePleaseCorrect"),
                        MessageText = ErrorMessage,
                        ButtonText = AppResources.ResourceManager.GetString("AlertButtonOk")
                    };
                    await PopupNavigation.Instance.PushAsync(infoPopup, true);
                    ErrorMessage = string.Empty;
                }

            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler appCenter = new AppCenterExceptionHandler(ex);
                appCenter.Save();
            }
        }
        /// <summary>
        /// Returns a new string instead of changing the field, so each caller must assign the
        /// result back to ErrorMessage; with ErrorMessage "A" and input "B" it returns "A", a
        /// newline, then "B".
        /// </summary>
        private string BuildError(string passedString)
        {
            if (ErrorMessage != string.Empty)
                return ErrorMessage + Environment.NewLine + passedString;
            else
                return passedString;
        }
        /// <summary>
        /// Goes to the dashboard route through Shell; the call is not awaited, so the catch only
        /// sees exceptions raised while starting the navigation.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                Shell.Current.GoToAsync("//DashboardPage");
            }
            catch (Exception)
            {
                //do not break this            
            }
        }

        /// <summary>
        /// Asks for camera permission first: Unknown does nothing, Denied, Disabled and Restricted
        /// show a popup, and only Granted opens the scanner.
        /// </summary>
        private async void ScanQRCode_Clicked(object sender, EventArgs e)
        {
            try
            {
                PermissionStatus status = await Permissions.RequestAsync<Permissions.Camera>();
                switch (status)
                {
                    case PermissionStatus.Unknown:
                        break;
                    case PermissionStatus.Denied:
                    case PermissionStatus.Disabled:
                    case PermissionStatus.Restricted:
                        InfoPopup infoPopup = new InfoPopup
                        {
                            TitleText = AppResources.ResourceManager.GetString("AlertTitlePermissionDenied"),
                            MessageText = AppResources.ResourceManager.GetString("AlertMessagePermissionCameraDenied"),
                            ButtonText = AppResources.ResourceManager.GetString("AlertButtonOk")
                        };
                        await PopupNavigation.Instance.PushAsync(infoPopup, true);
                        break;
                    case PermissionStatus.Granted:
                        // Limits the scanner to QR codes so other barcode types in view are
                        // ignored.
                        var options = new MobileBarcodeScanningOptions
                        {
                            PossibleFormats = new List<ZXing.BarcodeFormat>
                            {
                                ZXing.BarcodeFormat.QR_CODE
                            }
                        };

                        var scannerPage = new ZXingScannerPage(options)
                        {
                            Title = AppResources.ResourceManager.GetString("ScanQRCode")
                        };
                        scannerPage.OnScanResult += (result) =>
                        {
                            // Stop analysis until we navigate away so we don't keep processing barcodes
                            scannerPage.IsScanning = false;

                            // Display the alert only when we are not processing
                            // as ZXing can scan multiple barcodes on the screen
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // The scanner modal is closed before the result is handled, so any
                                // popup below appears over the settings page.
                                await Navigation.PopModalAsync();
                                if (result != null)
                                {
                                    string qrCodeResult = result.Text.Trim();
                                    var splitResult = qrCodeResult.Split('|');
                                    if (qrCodeResult.StartsWith(Constants.Config.QRHeaderFooter) && qrCodeResult.EndsWith(Constants.Config.QRHeaderFooter) && splitResult.Length > 4)
                                    {
                                        ServiceAddress.Text = splitResult[1];
                                        Site.Text = splitResult[2];
                                        Port.Text = splitResult[3];
                                        UserName.Text = splitResult[4];
                                        // The password is always blanked, so Save will fail until
                                        // the user types one; the other four values are stored at
                                        // once without the Save checks, and SecureStorage is left
                                        // unchanged.
                                        Password.Text = string.Empty;
                                        Preferences.Set("ServiceAddress", ServiceAddress.Text);
                                        Preferences.Set("Site", Site.Text);
                                        Preferences.Set("Port", Port.Text);
                                        Preferences.Set("UserName", UserName.Text);
                                    }
                                    else
                                    {
                                        // Any code without the markers, or with too few parts,
                                        // only shows this popup and leaves the fields unchanged.
                                        InfoPopup invalidCodePopup = new InfoPopup
                                        {
                                            TitleText = AppResources.ResourceManager.GetString("AlertTitlePleaseCorrect"),
                                            MessageText = AppResources.ResourceManager.GetString("AlertMessageInValidQRCode"),
                                            ButtonText = AppResources.ResourceManager.GetString("AlertButtonOk")
                                        };
                                        await PopupNavigation.Instance.PushAsync(invalidCodePopup, true);
                                    }
                                }
                            });
                        };
                        // The Cancel item stops scanning and closes the same modal that the scan
                        // handler closes, so only one of the two paths closes it for a given scan.
                        var toolButton = new ToolbarItem
                        {
                            Text = AppResources.ResourceManager.GetString("ButtonCancel")
                        };
                        toolButton.Clicked += (s, et) =>
                        {
                            scannerPage.IsScanning = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PopModalAsync();
                            });
                        };
                        // The scanner is wrapped in a NavigationPage so the Cancel toolbar item
                        // has a bar to show in, and that page is pushed modally.
                        var navpage = new Xamarin.Forms.NavigationPage(scannerPage);
                        navpage.ToolbarItems.Add(toolButton);
                        await Navigation.PushModalAsync(navpage);
                        break;
                }
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler appCenter = new AppCenterExceptionHandler(ex);
                appCenter.Save();
            }
        }
    }
}
