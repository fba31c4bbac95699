/*
 * Covers sign-in and the Settings page: the preferences a successful sign-in saves, the refusals
 * and their popups, field validation and configuration by a scanned code. It also covers saving
 * the theme and fetch interval, and a push message after sign-in. Tests that must start signed out
 * pass userName: null, which skips Session's own sign-in and leaves Settings on screen.
 */
using Plugin.AzurePushNotification;
using QUAVILIO.Products.Mobile;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Tests;

public class SignInTests
{
    [Fact]
    public void SavedSettingsSignInAndShowTheDashboardWithOneFlyoutItemPerSection()
    {
        // Session signed in through the Settings page, so the dashboard is on top.
        using var session = new Session();

        Assert.IsType<DashboardPage>(session.Page);
        Assert.Contains("flyout: DashboardPage | NotificationsPage | SchedulesPage | TimeOffRequestsPage | MemosPage | "
                        + "LateCheckInPage | AbsenteeCheckInPage | SettingsPage | AboutPage | TimeOffWorksheet", session.Do("show"));
        Assert.Equal("jsmith", Preferences.Get("UserName", ""));
        // The password is not kept in preferences, but the user name, agent id and token are.
        Assert.Equal("", Preferences.Get("Password", ""));
        Assert.Equal(1001, Preferences.Get("AgentId", 0));
        Assert.NotEqual("", Preferences.Get("AuthToken", ""));
        Assert.True(Preferences.Get("IsLoggedIn", false));
    }

    [Fact]
    public void AWrongPasswordReopensSettingsWithTheServersMessage()
    {
        using var session = new Session(userName: null);

        session.SignIn("jsmith", "wrong");

        // This literal text, unlike the resource messages, comes from the server.
        Assert.Equal("Invalid user name or password.", session.Popup());
        Assert.IsType<SettingsPage>(session.Page);
        Assert.False(Preferences.Get("IsLoggedIn", false));
    }

    [Fact]
    public void TheRestrictedAgentIsRefusedWithTheRAPMessage()
    {
        using var session = new Session(userName: null);

        session.SignIn("pjones", "654321");

        // This account signs in with correct credentials but is still refused, and Settings stays
        // open.
        Assert.Equal(AppResources.AlertMessageAgentRAP, session.Popup());
        Assert.IsType<SettingsPage>(session.Page);
    }

    [Fact]
    public void NoServerAnsweringAsksToVerifyTheSettings()
    {
        using var session = new Session(userName: null);

        // No server listens on this other loopback address, so the app asks for the settings to be
        // checked.
        session.SignIn("jsmith", "123456", address: "http://127.0.0.2");

        Assert.Equal(AppResources.AlertMessageVerifySettings, session.Popup());
        Assert.IsType<SettingsPage>(session.Page);
    }

    [Fact]
    public void EachInvalidFieldIsNamedInOnePopupAndNothingIsSaved()
    {
        using var session = new Session(userName: null);
        session.Do("type ServiceAddress not an address");
        // "type" with no text empties the field.
        session.Do("type Site");
        session.Do("type Port eighty");
        session.Do("type UserName");
        session.Do("type Password");

        session.Do("tap Save");

        // Every failing field gets one line in a single popup, in field order. The saved service
        // address stays empty, so nothing was stored.
        Assert.Equal(string.Join(Environment.NewLine, AppResources.AlertMessageServiceAddressHttp, AppResources.AlertMessageSiteInValid,
            AppResources.AlertMessagePortInValid, AppResources.AlertMessageUserNameInValid, AppResources.AlertMessagePasswordInValid), session.Popup());
        Assert.Equal("", Preferences.Get("ServiceAddress", ""));

        session.Do("type ServiceAddress http://community.domain.com");
        session.Do("type Site /CommunityWebApi");
        session.Do($"type Port {session.Port}");
        session.Do("type UserName jsmith");
        session.Do("type Password 123456");
        session.Do("tap Save");

        // With every field well formed, the service address is still rejected, and again nothing
        // is saved.
        Assert.Equal(AppResources.AlertMessageServiceAddressInValid, session.Popup());
        Assert.IsType<SettingsPage>(session.Page);
        Assert.Equal("", Preferences.Get("ServiceAddress", ""));
    }

    [Fact]
    public void AScannedConfigurationCodeFillsAndSavesTheSettings()
    {
        using var session = new Session(userName: null);

        session.Do("tap Scan code");
        // The scanned text is split on "|": a marker, the address, the site, the port, the user
        // name and the marker again. Its values fill and save the settings, while the password
        // stays empty.
        session.Do($"scan QUAVILIOCommunityMobileAppConfig|http://127.0.0.1|/CommunityWebApi|{session.Port}|jsmith|QUAVILIOCommunityMobileAppConfig");

        Assert.IsType<SettingsPage>(session.Page);
        Assert.Equal("http://127.0.0.1", session.View<Entry>("ServiceAddress").Text);
        Assert.Equal("", session.View<Entry>("Password").Text);
        Assert.Equal(session.Port, Preferences.Get("Port", ""));
        Assert.Equal("jsmith", Preferences.Get("UserName", ""));

        session.Do("tap Scan code");
        // Text without the marker is rejected as an invalid code.
        session.Do("scan https://example.com/not-a-configuration");

        Assert.Equal(AppResources.AlertMessageInValidQRCode, session.Popup());

        session.Do("tap Scan code");
        // The markers are present but the fields between them are too few, which is also rejected.
        session.Do("scan QUAVILIOCommunityMobileAppConfig|http://127.0.0.1|QUAVILIOCommunityMobileAppConfig");

        Assert.Equal(AppResources.AlertMessageInValidQRCode, session.Popup());
    }

    [Fact]
    public void TheDarkThemeAndTheFetchIntervalAreSavedWithSave()
    {
        using var session = new Session();
        session.Do("go SettingsPage");

        session.Do("toggle DarkTheme");
        session.Do("pick IntervalPicker 10 minutes");
        session.Do("tap Save");

        Assert.IsType<DashboardPage>(session.Page);
        // The value is compared with a fresh DarkTheme's entry, so the test does not depend on the
        // exact color.
        Assert.Equal(new QUAVILIO.Products.Mobile.Themes.DarkTheme()["PageBackgroundColor"], Application.Current.Resources["PageBackgroundColor"]);
        // Ten minutes is stored in milliseconds: 10 × 60 × 1000 = 600000, under the key as it is
        // spelled.
        Assert.Equal(600000, Preferences.Get("NoficationFetchTime", -1));

        session.Do("go SettingsPage");
        session.Do("toggle DarkTheme");
        session.Do("tap Save");

        // Toggling again and saving brings back the light theme's value.
        Assert.Equal(new QUAVILIO.Products.Mobile.Themes.LightTheme()["PageBackgroundColor"], Application.Current.Resources["PageBackgroundColor"]);

        session.Do("go SettingsPage");
        // The cancel button is found by its image name and returns to the dashboard without
        // saving.
        session.Do("tap buttoncancel.png");
        Assert.IsType<DashboardPage>(session.Page);
    }

    [Fact]
    public void APushMessageAfterSignInShowsTheInfoPopupOnceAfterSigningInAgain()
    {
        using var session = new Session();
        session.Do("go SettingsPage");
        session.Do("tap Save");

        // Registering for push tags the device with the guid saved in preferences.
        Assert.Equal(new[] { Preferences.Get("DeviceGuid", "") }, CrossAzurePushNotification.Current.Tags);
        // The quoted text is the title, shown in TitleLabel, and the rest is the body, shown as
        // the popup message.
        session.Do("push \"Shift change\" Your shift starts at 10:00");

        Assert.Equal("Shift change", session.Text("TitleLabel"));
        Assert.Equal("Your shift starts at 10:00", session.Popup());
        Assert.IsType<DashboardPage>(session.Page);
    }
}
