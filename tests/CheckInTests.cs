/*
 * Takes the late and absentee check-in forms through their checks, one failing check per Save, in
 * the order the app makes them. Each message is read and closed with Session.Popup before the next
 * field is filled.
 */
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Views;

namespace Tests;

public class CheckInTests
{
    [Fact]
    public void ALateCheckInIsSentAfterItsChecksAndOnlyOnceADay()
    {
        using var session = new Session();
        session.Do("go LateCheckInPage");

        // With an empty form, the late time is checked before the explanation.
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageLateTimeRequired, session.Popup());
        session.Do("pick LateCheckinPicker 45 minutes");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageExplanationRequired, session.Popup());

        session.Do("type Explanation Train delayed");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageLateCheckinSuccess, session.Popup());

        // A second Save in the same session is refused with a literal message, not one of the
        // resource messages.
        session.Do("tap Save");
        Assert.Equal("You have already checked in today.", session.Popup());
        session.Do("tap Cancel");
        Assert.IsType<DashboardPage>(session.Page);
    }

    [Fact]
    public void ASickCheckInIsSentAfterItsChecks()
    {
        using var session = new Session();
        string screen = session.Do("go AbsenteeCheckInPage");
        // The two spaces after the colon show that no choice is selected before the list of
        // choices.
        Assert.Contains("EventTypePicker [picker]:  (choices: Lunch | Vacation | Personal | Sick | Absent)", screen);

        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageRequestTypeRequired, session.Popup());
        session.Do("pick EventTypePicker Sick");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageExplanationRequired, session.Popup());

        session.Do("type Explanation Fever");
        session.Do("tap Save");
        Assert.Equal(AppResources.AlertMessageAbseneteeCheckinSuccess, session.Popup());
    }
}
