/*
 * Checks the About page, each test with its own Session, signed in and starting from cleared
 * preferences and a freshly started server. The tests cover the labels the page fills, the support
 * link and the photo edit flow. Every popup is read and closed through Session.Popup before the
 * next step.
 */
using Plugin.Media;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Views;
using Xamarin.Essentials;

namespace Tests;

public class AboutTests
{
    [Fact]
    public void TheAboutPageShowsTheEditionVersionsAndProfile()
    {
        // The default Session signs in, so the About page is reached from the dashboard.
        using var session = new Session();

        string screen = session.Do("go AboutPage");

        Assert.Equal("Agent Edition", session.Text("Edition"));
        Assert.Equal(typeof(QUAVILIO.Products.Mobile.App).Assembly.GetName().Version!.ToString(3), session.Text("AppVersion"));
        Assert.Equal("5.0.0.1", session.Text("DataServiceVersion"));
        Assert.Equal(("Jane Smith", "Customer Care Agent", "jane.smith@example.com", "04 Mar 2019"),
                     (session.Text("AgentName"), session.Text("AgentTitle"), session.Text("Email"), session.Text("HireDate")));
        // Only the long date is matched, so the time of day in the label does not matter.
        Assert.Contains(DateTime.Now.ToString("D"), session.Text("LoginTime"));
        Assert.Contains("AgentImage [image]: (picture)", screen);
        Assert.Contains("EditFrame [tap]", screen);
    }

    [Fact]
    public void TheSupportLinkOpensTheBrowser()
    {
        using var session = new Session();
        session.Do("go AboutPage");

        session.Do("tap support.example");

        // Last is used so that only the most recent browser open counts.
        Assert.Equal("https://support.example", Browser.Opened.Last());
    }

    [Fact]
    public void ATakenPhotoIsSubmittedForApproval()
    {
        using var session = new Session();
        string file = Path.GetTempFileName();
        // The photo command points the media picker at this file, and both Take photo and Choose
        // photo then show a picture.
        File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAD0lEQVR4nGNgKDoGQhAKAB8WBOGdvUuIAAAAAElFTkSuQmCC"));
        session.Do("go AboutPage");
        session.Do("tap Edit");

        session.Do($"photo {file}");
        Assert.Contains("AgentImage [image]: (picture)", session.Do("tap Take photo"));
        Assert.Contains("AgentImage [image]: (picture)", session.Do("tap Choose photo"));
        session.Do("tap Save");

        Assert.Equal(AppResources.AlertMessagePhotoSubmitted, session.Popup());
        Assert.IsType<AboutPage>(session.Page);
        // CrossMedia.Current outlives the Session, so the photo file is cleared here to keep it
        // out of later tests.
        CrossMedia.Current.PhotoFile = null;
    }

    [Fact]
    public void SavingWithoutANewPhotoChangesNothing()
    {
        using var session = new Session();
        session.Do("go AboutPage");
        session.Do("tap Edit");

        session.Do("tap Save");

        Assert.Equal(AppResources.AlertMessageNoChangesMade, session.Popup());
        // With no new photo, the popup closes and the edit page stays open.
        Assert.IsType<EditPhotoPage>(session.Page);
    }
}
