/*
 * Exercises the REST client through Xamarin.Essentials settings. Each test writes the address,
 * port, site path and credentials into Preferences and SecureStorage, builds a WebService, and
 * waits on its calls through a Session that it disposes at the end. Results expose Success,
 * Message and Data. A call to an address where nothing answers is expected to give null rather
 * than a failed result.
 */
using QUAVILIO.Products.Mobile.Services;
using Xamarin.Essentials;

namespace Tests;

/// <summary>The REST client against the stand-in server, for the rules every job rests on.</summary>
public class WebServiceTests
{
    /// <summary>
    /// Sets the connection preferences before the WebService is constructed, takes the port from
    /// the session, and hands the service back through the out parameter.
    /// </summary>
    static Session SignedOut(out WebService webService)
    {
        var session = new Session(userName: null);
        Preferences.Set("ServiceAddress", "http://127.0.0.1");
        Preferences.Set("Port", session.Port);
        Preferences.Set("Site", "/CommunityWebApi");
        webService = new WebService();
        return session;
    }

    [Fact]
    public void TheVersionIsReadWithoutSigningIn()
    {
        using var session = SignedOut(out var webService);

        var version = session.Wait(webService.GetVersion());

        Assert.True(version.Success);
        Assert.Equal(500000001, version.Data.NumericBuildVersion);
        Assert.Equal("5541B32D-F559-40F3-B567-BC9E8F77FE07", version.Data.ProductEdition);
    }

    [Fact]
    public void SignInIsAcceptedWithTheRightPasswordAndRefusedWithAWrongOne()
    {
        using var session = SignedOut(out var webService);
        Preferences.Set("UserName", "jsmith");
        SecureStorage.SetAsync("Password", "wrong");

        // The wrong password is tried first, so the two calls differ only in the stored password.
        var refused = session.Wait(webService.PostAuthenticateEx());
        SecureStorage.SetAsync("Password", "123456");
        var accepted = session.Wait(webService.PostAuthenticateEx());

        Assert.False(refused.Success);
        Assert.Equal("Invalid user name or password.", refused.Message);
        Assert.True(accepted.Success);
        Assert.Equal(1001, accepted.Data.AgentId);
        Assert.Equal(100, accepted.Data.UserRole);
        Assert.NotEmpty(accepted.Data.AuthToken);
    }

    [Fact]
    public void AnUnknownTokenIsRefused()
    {
        using var session = SignedOut(out var webService);
        Preferences.Set("AgentId", 1001);
        Preferences.Set("AuthToken", "not-a-session");

        var memos = session.Wait(webService.GetMemos());

        Assert.False(memos.Success);
        Assert.Equal("Not authorised: sign in again.", memos.Message);
    }

    [Fact]
    public void APostShowsInTheNextGet()
    {
        // The default Session is used instead of SignedOut because the memo calls here are
        // expected to succeed.
        using var session = new Session();
        var webService = new WebService();

        Assert.True(session.Wait(webService.PostMemoDismiss(11)).Success);

        Assert.Equal(new[] { 12 }, session.Wait(webService.GetMemos()).Data.Select(m => m.MemoId));
        // Once a memo has been dismissed, dismissing it again is refused.
        Assert.False(session.Wait(webService.PostMemoDismiss(11)).Success);
    }

    [Fact]
    public void NoServerAnsweringGivesNull()
    {
        using var session = SignedOut(out var webService);
        // This is changed after the WebService exists, so the expected null depends on the address
        // being read when the call is made.
        Preferences.Set("ServiceAddress", "http://127.0.0.2");

        Assert.Null(session.Wait(webService.GetVersion()));
    }
}
