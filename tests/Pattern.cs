namespace Tests;

/// <summary>The work ranges of the server's weekly pattern (stubs/WebApi/data.json), as the app shows them.</summary>
static class Pattern
{
    public static string Shift(DateTime day) => day.DayOfWeek switch
    {
        DayOfWeek.Monday or DayOfWeek.Tuesday or DayOfWeek.Thursday => "08:00 - 12:00" + Environment.NewLine + "13:00 - 17:00",
        DayOfWeek.Wednesday => "09:00 - 13:00" + Environment.NewLine + "14:00 - 18:00",
        DayOfWeek.Friday => "08:00 - 14:00",
        _ => QUAVILIO.Products.Mobile.Resources.AppResources.ScheduleNoWorkScheduled
    };

    public static DateTime Monday(DateTime day) => day.Date.AddDays(-(((int)day.DayOfWeek + 6) % 7));
}
