/*
 * Checks the week view of the schedule: the Monday-to-Sunday labels, the highlight on today,
 * moving between weeks, jumping to a chosen date and the adherence view. Expected shifts come from
 * Pattern, which follows the weekly pattern the server is seeded with.
 */
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Forms;

namespace Tests;

public class SchedulesTests
{
    /// <summary>
    /// Index 0 is Monday, matching the Day{One..Seven} view names.
    /// </summary>
    static readonly string[] Days = { "One", "Two", "Three", "Four", "Five", "Six", "Seven" };

    /// <summary>
    /// For each of the seven days, compares the weekday name, the long date and the shift text with
    /// the week that starts on monday.
    /// </summary>
    static void AssertWeek(Session session, DateTime monday)
    {
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(monday.AddDays(i).ToString("dddd"), session.Text($"Day{Days[i]}Label"));
            Assert.Equal(monday.AddDays(i).ToString("MMMM dd, yyyy"), session.Text($"Day{Days[i]}Date"));
            Assert.Equal(Pattern.Shift(monday.AddDays(i)), session.Text($"Day{Days[i]}Shift"));
        }
    }

    [Fact]
    public void TheCurrentWeekIsShownMondayToSundayWithTodayHighlighted()
    {
        using var session = new Session();
        session.Do("go SchedulesPage");

        AssertWeek(session, Pattern.Monday(DateTime.Today));
        // Monday-based index of today, for example Sunday (0) gives (0 + 6) % 7 = 6, the last
        // column, and Monday (1) gives 0.
        int today = ((int)DateTime.Today.DayOfWeek + 6) % 7;
        for (int i = 0; i < 7; i++)
            Assert.Equal(ThemeManager.GetResourceValue(i == today ? "ScheduleHighlight" : "RoundedViewBackGroundColor"),
                         session.View<Frame>($"Day{Days[i]}ShiftFrame").BackgroundColor);
    }

    [Fact]
    public void TheArrowsMoveAWeekForwardAndBack()
    {
        using var session = new Session();
        session.Do("go SchedulesPage");

        session.Do("tap RightButton");
        AssertWeek(session, Pattern.Monday(DateTime.Today).AddDays(7));

        // One step right and then two steps left ends one week before the current week.
        session.Do("tap LeftButton");
        session.Do("tap LeftButton");
        AssertWeek(session, Pattern.Monday(DateTime.Today).AddDays(-7));
    }

    [Fact]
    public void AChosenDateShowsItsWeek()
    {
        using var session = new Session();
        session.Do("go SchedulesPage");

        session.Do("tap CalenderButton");
        // The chosen day is a Thursday, so the week shown starts on the Monday three days earlier.
        session.Do("date MyDatePicker 2027-01-14");

        AssertWeek(session, new DateTime(2027, 1, 11));
    }

    [Fact]
    public void TheAdherenceSwitchShowsIntervalsBarsAndTheLegend()
    {
        using var session = new Session();
        session.Do("go SchedulesPage");

        session.Do("toggle AdherenceSwitch");

        // In this layout, only the interval boxes carry a tap gesture. Monday has three of them,
        // checked in order by their color values.
        var monday = session.View<AbsoluteLayout>("DayOneAdherence").Children.OfType<BoxView>().ToList();
        Assert.Equal(new[] { "#FF6FA500", "#FF6FA500", "#FFFFD800" },
                     monday.Where(b => b.GestureRecognizers.Count > 0).Select(b => b.BackgroundColor.ToHex()));
        // Two boxes in Monday's layout have this other color.
        Assert.Equal(2, monday.Count(b => b.BackgroundColor.ToHex() == "#FF00B200"));
        // Day six is Saturday, which has no work in the pattern, so nothing in its layout can be
        // tapped.
        Assert.DoesNotContain(session.View<AbsoluteLayout>("DaySixAdherence").Children.OfType<BoxView>(), b => b.GestureRecognizers.Count > 0);
        Assert.True(session.View<Frame>("DayOneAdherenceFrame").IsVisible);
        // With the switch on, the adherence frame takes the place of the shift frame.
        Assert.False(session.View<Frame>("DayOneShiftFrame").IsVisible);
        // Each legend entry is a StackLayout whose second child is the label with its name.
        Assert.Equal(new[] { "Work", "Phone", "Lunch", "Vacation", "Personal", "Sick", "Absent" },
                     session.View<StackLayout>("LegendStack").Children.Cast<StackLayout>().Select(l => ((Label)l.Children[1]).Text));
    }

    [Fact]
    public void TappingAnIntervalShowsItsTypeAndTimes()
    {
        using var session = new Session();
        session.Do("go SchedulesPage");
        session.Do("toggle AdherenceSwitch");

        session.Do("tap BoxView#3");

        // The popup shows the type on one line, then the start and end times in the current
        // culture's short time format.
        Assert.Equal("Lunch" + Environment.NewLine + DateTime.Parse("12:00").ToString("t") + " to " + DateTime.Parse("13:00").ToString("t"), session.Popup());
    }
}
