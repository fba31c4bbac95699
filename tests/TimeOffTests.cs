/*
 * Checks the time-off request list and the new-request form. The list shows three seeded requests,
 * a saved request is added as pending, and a refusal from the server is shown. Each field check
 * stops Save with its own message. Rows are read from the ListView's ItemsSource, and every popup
 * is closed through Session.Popup.
 */
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Views;
using Xamarin.Forms;

namespace Tests;

public class TimeOffTests
{
    /// <summary>
    /// Copies the rows into a list, so the asserts see them as they are at this moment.
    /// </summary>
    static List<DetailEventsRoot> Requests(Session session) =>
        ((IEnumerable<DetailEventsRoot>)session.View<ListView>("TimeOffRequestList").ItemsSource).ToList();

    /// <summary>
    /// Opens the form and fills in the type, both dates and the explanation. Save is left to the
    /// caller, so the caller can check the form or change it first.
    /// </summary>
    static void FillRequest(Session session, string type, string start, string end)
    {
        session.Do("tap Add");
        session.Do($"pick EventTypePicker {type}");
        session.Do($"date StartDate {start}");
        session.Do($"date EndDate {end}");
        session.Do("type Explanation Family trip");
    }

    [Fact]
    public void TheListShowsTheAgentsRequestsWithTheirStatus()
    {
        using var session = new Session();

        string screen = session.Do("go TimeOffRequestsPage");

        // The three seeded statuses map to these button images in the same order.
        Assert.Equal(new[] { "Approved", "Denied", "Pending" }, Requests(session).Select(r => r.ReviewStatusName));
        Assert.Equal(new[] { "buttonsave.png", "buttoncancel.png", "buttonquestion.png" }, Requests(session).Select(r => r.ReviewStatusImage));
        // Each row shows its date in the long form, then the type, then the description.
        Assert.Contains("  Label#1: November 02, 2026" + Environment.NewLine + "  Label#2: Vacation" + Environment.NewLine + "  Label#3: Family visit", screen);
    }

    [Fact]
    public void ASavedRequestIsListedAsPending()
    {
        using var session = new Session();
        session.Do("go TimeOffRequestsPage");
        FillRequest(session, "Personal", "2027-03-01", "2027-03-01");

        // FillRequest never sets the times, so these are the form's own values after picking
        // Personal.
        Assert.Equal("13:00", session.View<TimePicker>("StartTime").Time.ToString(@"hh\:mm"));
        Assert.Equal("17:00", session.View<TimePicker>("EndTime").Time.ToString(@"hh\:mm"));
        session.Do("tap Save");

        Assert.Equal(AppResources.AlertMessageTimeOffRequestSuccess, session.Popup());
        Assert.IsType<TimeOffRequestsPage>(session.Page);
        var added = Requests(session).Last();
        // The new request is added last and is still pending.
        Assert.Equal(("Personal", "Family trip", "Pending", "March 01, 2027"), (added.ExceptionTypeName, added.Description, added.ReviewStatusName, added.EventDateString));
    }

    [Fact]
    public void TheServersRefusalIsShown()
    {
        using var session = new Session();
        session.Do("go TimeOffRequestsPage");
        FillRequest(session, "Vacation", "2026-12-24", "2026-12-24");

        session.Do("tap Save");

        // The message comes from the server, and the form stays open so the request can be
        // changed.
        Assert.Equal("Time off cannot be requested from 2026-12-24 to 2026-12-26: blackout period.", session.Popup());
        Assert.IsType<TimeOffRequestNewPage>(session.Page);

        session.Do("tap buttoncancel.png");
        Assert.IsType<TimeOffRequestsPage>(session.Page);
    }

    [Fact]
    public void EachCheckStopsTheRequestWithItsMessage()
    {
        using var session = new Session();
        session.Do("go TimeOffRequestsPage");
        session.Do("tap Add");

        // Each Save stops at the next failing check: the type, then the time range, then the
        // selected days, then the explanation.
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageRequestTypeRequired, session.Popup());

        session.Do("pick EventTypePicker Vacation");
        // With an end time of 07:00, the range check fails.
        session.Do("time EndTime 07:00");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageInValidDateRange, session.Popup());

        session.Do("time EndTime 16:00");
        session.Do("tap Selected days");
        // Tapping all seven days leaves none selected, as the next popup shows.
        foreach (var day in new[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" }) session.Do($"tap {day}");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageSelectedDaysRequired, session.Popup());

        // Selecting one day again gets past that check, so the missing explanation is reported
        // next.
        session.Do("tap Mon");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageExplanationRequired, session.Popup());
        // Splitting on the row marker gives one more part than there are markers. Three rows means
        // the refused form added nothing.
        Assert.Equal(3, session.Do("go TimeOffRequestsPage").Split("-- row").Length - 1);
    }
}
