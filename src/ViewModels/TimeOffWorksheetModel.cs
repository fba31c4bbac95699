using System;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.ViewModels
{
    /// <summary>
    /// The values the worksheet's calendars bind to: the shown month, the chosen day and the swipes
    /// that move between months.
    /// </summary>
    public class TimeOffWorksheetModel : BaseViewModel
    {
        DateTime monthYear = DateTime.Today;
        DateTime selectedDate = DateTime.Today;

        public CultureInfo Culture => CultureInfo.CurrentCulture;

        public DateTime MonthYear
        {
            get => monthYear;
            set => SetProperty(ref monthYear, value);
        }

        public DateTime SelectedDate
        {
            get => selectedDate;
            set => SetProperty(ref selectedDate, value);
        }

        public ICommand DayTappedCommand => new Command<DateTime>(date => SelectedDate = date);

        public ICommand SwipeLeftCommand => new Command(() => MonthYear = MonthYear.AddMonths(1));

        public ICommand SwipeRightCommand => new Command(() => MonthYear = MonthYear.AddMonths(-1));

        public ICommand SwipeUpCommand => new Command(() => MonthYear = DateTime.Today);
    }
}
