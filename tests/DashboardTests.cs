/*
 * Checks the dashboard right after sign-in: the two shift labels, the tiles that open each section
 * and the news line. Expected shifts come from Pattern, so they follow the weekday the test runs
 * on.
 */
using QUAVILIO.Products.Mobile.Views;
using Xamarin.Forms;

namespace Tests;

public class DashboardTests
{
    [Fact]
    public void TodaysAndTomorrowsShiftsComeFromTheSchedule()
    {
        using var session = new Session();

        Assert.Equal(DateTime.Now.ToString("MMMM dd, yyyy"), session.Text("TodaysShiftDate"));
        // Pattern.Shift gives the ranges for today's weekday, or the no-work text on a weekend.
        Assert.Equal(Pattern.Shift(DateTime.Today), session.Text("TodaysShift"));
        Assert.Equal(DateTime.Now.AddDays(1).ToString("MMMM dd, yyyy"), session.Text("TomorrowsShiftDate"));
        Assert.Equal(Pattern.Shift(DateTime.Today.AddDays(1)), session.Text("TomorrowsShift"));
    }

    [Fact]
    public void EachTileOpensItsPage()
    {
        using var session = new Session();
        var pages = new[] { typeof(NotificationsPage), typeof(SchedulesPage), typeof(TimeOffRequestsPage), typeof(MemosPage), typeof(LateCheckInPage),
                            typeof(AbsenteeCheckInPage), typeof(SettingsPage), typeof(AboutPage), typeof(TimeOffWorksheet) };

        // Tiles are numbered from 1, so tile n opens pages[n - 1]. Going back to the dashboard
        // makes the next Button#n the dashboard's button again.
        for (int tile = 1; tile <= pages.Length; tile++)
        {
            session.Do($"tap Button#{tile}");
            Assert.IsType(pages[tile - 1], session.Page);
            session.Do("go DashboardPage");
        }
        // No tile exists past the nine listed.
        Assert.DoesNotContain($"Button#{pages.Length + 1}", session.Do("show"));
    }

    [Fact]
    public void HotNewsShowsTheServersMessages()
    {
        using var session = new Session();

        // The messages are joined by two spaces, a bullet and two spaces.
        Assert.Equal("Service levels are green today  \u2022  Team meeting Friday at 3pm", session.Text("HotNews"));
    }
}
