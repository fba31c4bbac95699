using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Controls
{
    /// <summary>
    /// The header of the worksheet's calendars: the month and year the calendar shows.
    /// </summary>
    public class CalendarHeader : DataTemplate
    {
        public CalendarHeader() : base(() =>
        {
            var month = new Label { FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
            month.SetBinding(Label.TextProperty, new Binding("MonthYear", stringFormat: "{0:MMMM yyyy}"));
            return month;
        })
        {
        }
    }
}
