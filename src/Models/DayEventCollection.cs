using System.Collections.Generic;
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Models
{
    /// <summary>
    /// The events of one calendar day, with the colours the day is marked in.
    /// </summary>
    public class DayEventCollection<T> : List<T>
    {
        public DayEventCollection(Color? eventIndicatorColor, Color? eventIndicatorSelectedColor)
        {
            EventIndicatorColor = eventIndicatorColor;
            EventIndicatorSelectedColor = eventIndicatorSelectedColor;
        }

        public Color? EventIndicatorColor { get; set; }
        public Color? EventIndicatorSelectedColor { get; set; }
    }
}
