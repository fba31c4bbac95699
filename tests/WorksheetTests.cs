/*
 * Drives the time-off worksheet screen through a Session and inspects its two
 * Xamarin.Plugin.Calendar controls. The visible availability calendar is checked for its date
 * bounds and its per-day indicator colours. The hidden partition calendar is checked for the PTO
 * hour figures and likelihood that its day events carry. Labels on the page are read by name
 * through Session.Text.
 */
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Models.CalendarPartition.PtoClassificationBidRoundParticipant;
using Xamarin.Forms;
using Xamarin.Plugin.Calendar.Controls;

namespace Tests;

public class WorksheetTests
{
    [Fact]
    public void TheAvailabilityCalendarIsLimitedToThePartitionAndMarksEachRuleDay()
    {
        using var session = new Session();

        session.Do("go TimeOffWorksheet");

        var calendar = session.View<Calendar>("AvailabilityCalendar");
        Assert.Equal((new DateTime(2026, 7, 1), new DateTime(2027, 6, 30)), (calendar.MinimumDate, calendar.MaximumDate));
        // Keys each day as a yyyy-MM-dd string and each colour through ToHex, which writes
        // #AARRGGBB. The null-forgiving .Value throws if any marked day has no indicator colour.
        var colours = calendar.Events.ToDictionary(e => e.Key.ToString("yyyy-MM-dd"), e => ((DayEventCollection<CalendarEventDisplay>)e.Value).EventIndicatorColor!.Value.ToHex());
        Assert.Equal(new Dictionary<string, string>
        {
            ["2026-12-24"] = "#FF000000", ["2026-12-25"] = "#FF000000", ["2026-12-26"] = "#FF000000",
            ["2027-01-02"] = "#FFA05000", ["2027-01-03"] = "#FFA05000", ["2027-01-04"] = "#FFA05000",
            ["2027-02-10"] = "#FF92019C", ["2027-02-11"] = "#FF92019C"
        }, colours);
        Assert.Equal("Standard PTO", session.Text("Activity"));
        Assert.Equal("160", session.Text("TotalAccruedHoursFullYear"));
    }

    [Fact]
    public void TheHiddenCalendarCarriesTheLikelihoodOfEachDay()
    {
        using var session = new Session();

        session.Do("go TimeOffWorksheet");

        var calendar = session.View<Calendar>("PartitionCalendar");
        Assert.False(calendar.IsVisible);
        // Single throws unless every marked day holds exactly one event.
        var days = calendar.Events.ToDictionary(e => e.Key, e => ((DayEventCollection<CalendarEventDisplay>)e.Value).Single());
        // The keys are compared as a sequence, so they must come in exactly this order.
        Assert.Equal(new[] { new DateTime(2026, 12, 14), new DateTime(2026, 12, 15), new DateTime(2026, 12, 16) }, days.Keys);
        var first = days[new DateTime(2026, 12, 14)];
        Assert.Equal((40.0, 8.0, 8.0, 4.0, 28.0), (first.AvailablePTOHours, first.TotalScheduledHours, first.HoursBid, first.BidHoursAlreadyCommitted, first.LikelyRemainingHours));
        // The expected text uses the same format pattern and the current culture, so the decimal
        // separator matches on any machine.
        Assert.Equal((70.0).ToString("#.000"), first.CalculatedLikelihood);
        Assert.Equal(("Likely", Color.FromHex("#6FA500")), (first.Title, first.LikelihoodPartitionColor));
        Assert.Equal("Unlikely", days[new DateTime(2026, 12, 16)].LikelihoodPartitionVerbiage);
    }
}
