/*
 * Checks that memos and notifications leave their lists when acted on. Each check reads the
 * ListView's ItemsSource by the view name. Notifications are compared by id, seeded as 21, 22 and
 * 23 in row order.
 */
using QUAVILIO.Products.Mobile.Models;
using Xamarin.Forms;

namespace Tests;

public class MessagesTests
{
    /// <summary>
    /// Copies the rows into a list, so the assert sees them as they are at this moment.
    /// </summary>
    static IEnumerable<T> Rows<T>(Session session, string list) => ((IEnumerable<T>)session.View<ListView>(list).ItemsSource).ToList();

    [Fact]
    public void ADismissedMemoLeavesTheListAndTheEmptyNoticeShowsWhenNoneIsLeft()
    {
        using var session = new Session();
        string screen = session.Do("go MemosPage");
        Assert.Contains("Label#4: Please check the holiday schedule.", screen);
        Assert.False(session.View<Label>("NoMemos").IsVisible);

        // "Dismiss 1" is the first row's button. Once that row is removed, the other memo becomes
        // row 1, so the same command dismisses it next.
        session.Do("tap Dismiss 1");
        Assert.Equal(new[] { "New break rules" }, Rows<MemoDataRoot>(session, "MemoList").Select(m => m.Subject));

        session.Do("tap Dismiss 1");
        Assert.Empty(Rows<MemoDataRoot>(session, "MemoList"));
        // The empty notice is shown only once the list is empty.
        Assert.True(session.View<Label>("NoMemos").IsVisible);
    }

    static List<int> Notifications(Session session) => Rows<NotificationDataRoot>(session, "NotificationList").Select(n => n.MobileNotificationId).ToList();

    [Fact]
    public void AnAcceptedNotificationLeavesTheList()
    {
        using var session = new Session();
        string screen = session.Do("go NotificationsPage");
        // The first row shows its text, then its Accept and Decline buttons, and only then the
        // marker for row 2.
        Assert.Contains("  Label#3: Extra shift on Saturday 08:00 - 12:00." + Environment.NewLine + "  Button#1 [button]: Accept"
                        + Environment.NewLine + "  Button#2 [button]: Decline" + Environment.NewLine + "  -- row 2 --", screen);

        session.Do("tap Accept 1");

        // Accepting row 1 removes id 21.
        Assert.Equal(new[] { 22, 23 }, Notifications(session));
    }

    [Fact]
    public void ADeclinedNotificationLeavesTheList()
    {
        using var session = new Session();
        session.Do("go NotificationsPage");

        // Row 3 holds id 23, so 21 and 22 remain.
        session.Do("tap Decline 3");

        Assert.Equal(new[] { 21, 22 }, Notifications(session));
    }

    [Fact]
    public void ADismissedNotificationLeavesTheList()
    {
        using var session = new Session();
        session.Do("go NotificationsPage");

        // Row 2 holds id 22. With two rows left, the empty notice stays hidden.
        session.Do("tap Dismiss 2");

        Assert.Equal(new[] { 21, 23 }, Notifications(session));
        Assert.False(session.View<Label>("NoNotifications").IsVisible);
    }
}
