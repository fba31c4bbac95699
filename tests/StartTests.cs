/*
 * With nothing saved, the app's main page is the sign-in page, and Settings opens on top of it
 * with the service address field already filled in.
 */
using QUAVILIO.Products.Mobile.Views;

namespace Tests;

public class StartTests
{
    [Fact]
    public void WithNoSavedSettingsTheSettingsPageOpensOverTheSignInPage()
    {
        using var session = new Session(userName: null);

        Assert.IsType<SettingsPage>(session.Page);
        Assert.IsType<LoginPage>(session.Phone.App.MainPage);
        Assert.Equal("http://community.domain.com", session.View<Xamarin.Forms.Entry>("ServiceAddress").Text);
        Assert.Contains("ServiceAddress [entry]: http://community.domain.com", session.Do("show"));
    }
}
