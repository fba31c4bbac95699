/*
 * Shows an About screen with the app, data service and database versions, an edition label based
 * on the stored role, and the signed-in agent's profile and photo from a web service. The
 * constructor formats the static captions once. OnAppearing clears and refills the values each
 * time the page is shown. It starts GetAgent and GetImage without awaiting them, so their results
 * reach the labels later, and any exceptions they raise are saved through
 * AppCenterExceptionHandler. Stored preferences decide the role text, whether the photo is fetched
 * and whether the edit frame is shown, and the buttons open browser pages or push EditPhotoPage.
 */
using Microsoft.AppCenter.Analytics;
using System;
using System.IO;
using QUAVILIO.Products.Mobile.Models.Agent;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QUAVILIO.Products.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        /// <summary>
        /// Caption formatting sits in the constructor because it runs once per page instance, while
        /// OnAppearing runs on every visit and would apply AddColonSpace again to captions already
        /// formatted.
        /// </summary>
        public AboutPage()
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);

            AboutAppVersion.Text = AboutAppVersion.Text.AddColonSpace();
            AboutDataServiceVersion.Text = AboutDataServiceVersion.Text.AddColonSpace();
            AboutDatabaseVersion.Text = AboutDatabaseVersion.Text.AddColonSpace();
            AboutSupportSite.Text = AboutSupportSite.Text.AddColonSpace();
            AboutPrivacyPolicy.Text = AboutPrivacyPolicy.Text.AddColonSpace();
            AboutName.Text = AboutName.Text.AddColonSpace();
            AboutTitle.Text = AboutTitle.Text.AddColonSpace();
            AboutEmail.Text = AboutEmail.Text.AddColonSpace();
            AboutHireDate.Text = AboutHireDate.Text.AddColonSpace();
            AboutRole.Text = AboutRole.Text.AddColonSpace();
            AboutLoginTime.Text = AboutLoginTime.Text.AddColonSpace();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            TitleView titleView = new TitleView();
            titleView.SetTitle(AppResources.NavigationAbout, this);

            // The value labels are cleared on each appearance so that values from an earlier visit
            // don't show while GetAgent is loading; if the request fails or returns Success false,
            // they stay blank.
            AgentName.Text = string.Empty;
            AgentTitle.Text = string.Empty;
            Email.Text = string.Empty;
            HireDate.Text = string.Empty;
            Role.Text = string.Empty;
            LoginTime.Text = string.Empty;

            AppVersion.Text = Xamarin.Essentials.AppInfo.VersionString;
            // A preference key that was never stored reads as an empty string, so the label shows
            // nothing rather than null.
            DatabaseVersion.Text = Preferences.Get("DatabaseVersion", string.Empty);
            DataServiceVersion.Text = Preferences.Get("AssemblyVersion", string.Empty);

            switch (Preferences.Get("Role", (int)Constants.RoleNumber.Agent))
            {
                case (int)Constants.RoleNumber.Agent:
                    Edition.Text = AppResources.AboutAgent;
                    break;
                case (int)Constants.RoleNumber.Supervisor:
                    Edition.Text = AppResources.AboutSupervisor;
                    break;
                default:
                    Edition.Text = AppResources.AboutAgent;
                    break;
            }

            Edition.Text = $"{Edition.Text} {AppResources.AboutEdition}";

            // GetAgent is async void and is not awaited, so OnAppearing carries on at once and the
            // labels are filled when the request completes.
            GetAgent();

            // The comparison is strictly greater than, so a build equal to the image minimum gets
            // the placeholder; a missing NumericBuildVersion reads as 0 and also gets the
            // placeholder.
            if (Preferences.Get("NumericBuildVersion", 0) > Constants.Versions.AgentImageMinimum)
            {
                GetImage();
            }
            else
            {
                AgentImage.Source = "settingsnouserphoto";
            }
            // On UWP the edit frame is always hidden. Elsewhere, EnablePhotoUpload counts as true
            // when it was never stored.
            if (Device.RuntimePlatform != Device.UWP)
            {
                // The edit button is shown only when the build number is 500000000 or higher and
                // photo upload is enabled.
                if (Preferences.Get("NumericBuildVersion", 0) >= Constants.Versions.AgentPhotoUploadMinimum)
                {
                    if (Preferences.Get("EnablePhotoUpload", true))
                    {
                        EditFrame.IsVisible = true;
                    }
                    else
                    {
                        EditFrame.IsVisible = false;
                    }
                }
                else
                {
                    EditFrame.IsVisible = false;
                }
            }
            else
            {
                EditFrame.IsVisible = false;
            }

            // This event is sent on every appearance, not once per page instance.
            Analytics.TrackEvent("About Page Loaded");
        }

        async void SupportSite_Clicked(object sender, EventArgs e)
        {
            await Browser.OpenAsync(Constants.UI.ForumURL, BrowserLaunchMode.SystemPreferred);
        }

        async void PrivacyPolicy_Clicked(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://policies.example/privacy-policy", BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// The activity indicator is stopped after the try/catch, so it is hidden whether the
        /// request succeeds, returns Success false or throws.
        /// </summary>
        async void GetAgent()
        {
            ActivityIndicators.StartActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);

            var webService = new WebService();

            try
            {
                Agent agent = await webService.GetAgent();

                if (agent.Success)
                {
                    AgentName.Text = agent.Data.FullName;
                    AgentTitle.Text = agent.Data.Title;
                    Email.Text = agent.Data.EmailAddress;
                    HireDate.Text = agent.Data.HireDateString;
                    // The role label comes from the stored preference rather than from the
                    // returned agent data.
                    Role.Text = Preferences.Get("Role", (int)Constants.RoleNumber.Agent) == (int)Constants.RoleNumber.Supervisor ? AppResources.AboutSupervisor : AppResources.AboutAgent;
                    LoginTime.Text = agent.Data.LoginTimeString;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request or from reading its result is saved here, and the
                // labels keep the empty values set in OnAppearing.
                AppCenterExceptionHandler appCenterHandler = new AppCenterExceptionHandler(ex);
                appCenterHandler.Save();
            }

            ActivityIndicators.StopActivityIndicator(ActivityIndicator, ContentStack, ActivityStack);
        }

        /// <summary>
        /// No activity indicator is shown here, and the photo is replaced only on a successful
        /// result; otherwise AgentImage keeps its current source.
        /// </summary>
        async void GetImage()
        {
            var webService = new WebService();

            try
            {
                AgentImage myAgentImageRoot = await webService.GetAgentImage();

                if (myAgentImageRoot.Success)
                {
                    // The factory decodes the base64 image data into a new MemoryStream each time
                    // the image source asks for its stream.
                    AgentImage.Source = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(myAgentImageRoot.Data.ImageData)));
                }
            }
            catch (Exception ex)
            {
                AppCenterExceptionHandler appCenterHandler = new AppCenterExceptionHandler(ex);
                appCenterHandler.Save();
            }
        }

        async private void EditButton_Clicked(object sender, EventArgs e)
        {
            // The page is pushed onto the current Shell navigation stack, and returning from it
            // runs OnAppearing again, which reloads the profile and photo.
            await Shell.Current.Navigation.PushAsync(new EditPhotoPage());
        }
    }
}
