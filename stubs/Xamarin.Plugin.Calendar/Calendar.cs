// Stand-in for the Xamarin.Plugin.Calendar package (not served here): the calendar view with the
// bindable properties the app sets, and its event collection. No drawing: there is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Plugin.Calendar.Enums;
using Xamarin.Plugin.Calendar.Models;

namespace Xamarin.Plugin.Calendar.Enums
{
    public enum DaysTitleMaxLength { OneChar = 1, TwoChars = 2, ThreeChars = 3 }

    public enum EventIndicatorType { BottomDot, TopDot, Background, BackgroundFull }
}

namespace Xamarin.Plugin.Calendar.Models
{
    public class EventCollection : Dictionary<DateTime, ICollection> { }
}

namespace Xamarin.Plugin.Calendar.Controls
{
    public class Calendar : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindingMode mode = BindingMode.OneWay) =>
            BindableProperty.Create(name, typeof(T), typeof(Calendar), defaultValue, mode);

        public static readonly BindableProperty AnimateCalendarProperty = Create(nameof(AnimateCalendar), true);
        public bool AnimateCalendar { get => (bool)GetValue(AnimateCalendarProperty); set => SetValue(AnimateCalendarProperty, value); }

        public static readonly BindableProperty CultureProperty = Create(nameof(Culture), CultureInfo.InvariantCulture);
        public CultureInfo Culture { get => (CultureInfo)GetValue(CultureProperty); set => SetValue(CultureProperty, value); }

        /// <summary>
        /// Nothing in this stub ever runs this command or the swipe commands, since it has no days
        /// to tap and no gesture handling. The plugin's calendar runs DayTappedCommand when a day
        /// is tapped and the swipe commands when the view is swiped.
        /// </summary>
        public static readonly BindableProperty DayTappedCommandProperty = Create<ICommand>(nameof(DayTappedCommand));
        public ICommand DayTappedCommand { get => (ICommand)GetValue(DayTappedCommandProperty); set => SetValue(DayTappedCommandProperty, value); }

        public static readonly BindableProperty DayViewCornerRadiusProperty = Create(nameof(DayViewCornerRadius), 0f);
        public float DayViewCornerRadius { get => (float)GetValue(DayViewCornerRadiusProperty); set => SetValue(DayViewCornerRadiusProperty, value); }

        public static readonly BindableProperty DaysTitleColorProperty = Create(nameof(DaysTitleColor), Color.Default);
        public Color DaysTitleColor { get => (Color)GetValue(DaysTitleColorProperty); set => SetValue(DaysTitleColorProperty, value); }

        public static readonly BindableProperty DaysTitleMaximumLengthProperty = Create(nameof(DaysTitleMaximumLength), DaysTitleMaxLength.ThreeChars);
        public DaysTitleMaxLength DaysTitleMaximumLength { get => (DaysTitleMaxLength)GetValue(DaysTitleMaximumLengthProperty); set => SetValue(DaysTitleMaximumLengthProperty, value); }

        public static readonly BindableProperty DeselectedDayTextColorProperty = Create(nameof(DeselectedDayTextColor), Color.Default);
        public Color DeselectedDayTextColor { get => (Color)GetValue(DeselectedDayTextColorProperty); set => SetValue(DeselectedDayTextColorProperty, value); }

        public static readonly BindableProperty DisableSwipeDetectionProperty = Create(nameof(DisableSwipeDetection), false);
        public bool DisableSwipeDetection { get => (bool)GetValue(DisableSwipeDetectionProperty); set => SetValue(DisableSwipeDetectionProperty, value); }

        public static readonly BindableProperty EventIndicatorSelectedTextColorProperty = Create(nameof(EventIndicatorSelectedTextColor), Color.Default);
        public Color EventIndicatorSelectedTextColor { get => (Color)GetValue(EventIndicatorSelectedTextColorProperty); set => SetValue(EventIndicatorSelectedTextColorProperty, value); }

        public static readonly BindableProperty EventIndicatorTextColorProperty = Create(nameof(EventIndicatorTextColor), Color.Default);
        public Color EventIndicatorTextColor { get => (Color)GetValue(EventIndicatorTextColorProperty); set => SetValue(EventIndicatorTextColorProperty, value); }

        public static readonly BindableProperty EventIndicatorTypeProperty = Create(nameof(EventIndicatorType), EventIndicatorType.BottomDot);
        public EventIndicatorType EventIndicatorType { get => (EventIndicatorType)GetValue(EventIndicatorTypeProperty); set => SetValue(EventIndicatorTypeProperty, value); }

        public static readonly BindableProperty FooterArrowVisibleProperty = Create(nameof(FooterArrowVisible), true);
        public bool FooterArrowVisible { get => (bool)GetValue(FooterArrowVisibleProperty); set => SetValue(FooterArrowVisibleProperty, value); }

        public static readonly BindableProperty FooterSectionVisibleProperty = Create(nameof(FooterSectionVisible), true);
        public bool FooterSectionVisible { get => (bool)GetValue(FooterSectionVisibleProperty); set => SetValue(FooterSectionVisibleProperty, value); }

        public static readonly BindableProperty MonthLabelColorProperty = Create(nameof(MonthLabelColor), Color.Default);
        public Color MonthLabelColor { get => (Color)GetValue(MonthLabelColorProperty); set => SetValue(MonthLabelColorProperty, value); }

        /// <summary>
        /// The stub never sets MonthYear or SelectedDate itself, so their TwoWay bindings only
        /// carry back values the app wrote. In the plugin, swiping to another month changes
        /// MonthYear and tapping a day changes SelectedDate.
        /// </summary>
        public static readonly BindableProperty MonthYearProperty = Create(nameof(MonthYear), DateTime.Today, BindingMode.TwoWay);
        public DateTime MonthYear { get => (DateTime)GetValue(MonthYearProperty); set => SetValue(MonthYearProperty, value); }

        public static readonly BindableProperty OtherMonthDayIsVisibleProperty = Create(nameof(OtherMonthDayIsVisible), true);
        public bool OtherMonthDayIsVisible { get => (bool)GetValue(OtherMonthDayIsVisibleProperty); set => SetValue(OtherMonthDayIsVisibleProperty, value); }

        public static readonly BindableProperty SelectedDateProperty = Create(nameof(SelectedDate), DateTime.Today, BindingMode.TwoWay);
        public DateTime SelectedDate { get => (DateTime)GetValue(SelectedDateProperty); set => SetValue(SelectedDateProperty, value); }

        public static readonly BindableProperty SelectedDateColorProperty = Create(nameof(SelectedDateColor), Color.Default);
        public Color SelectedDateColor { get => (Color)GetValue(SelectedDateColorProperty); set => SetValue(SelectedDateColorProperty, value); }

        public static readonly BindableProperty SelectedDateTextFormatProperty = Create(nameof(SelectedDateTextFormat), "d MMM yyyy");
        public string SelectedDateTextFormat { get => (string)GetValue(SelectedDateTextFormatProperty); set => SetValue(SelectedDateTextFormatProperty, value); }

        public static readonly BindableProperty SelectedDayBackgroundColorProperty = Create(nameof(SelectedDayBackgroundColor), Color.Default);
        public Color SelectedDayBackgroundColor { get => (Color)GetValue(SelectedDayBackgroundColorProperty); set => SetValue(SelectedDayBackgroundColorProperty, value); }

        public static readonly BindableProperty SelectedDayTextColorProperty = Create(nameof(SelectedDayTextColor), Color.Default);
        public Color SelectedDayTextColor { get => (Color)GetValue(SelectedDayTextColorProperty); set => SetValue(SelectedDayTextColorProperty, value); }

        public static readonly BindableProperty SwipeLeftCommandProperty = Create<ICommand>(nameof(SwipeLeftCommand));
        public ICommand SwipeLeftCommand { get => (ICommand)GetValue(SwipeLeftCommandProperty); set => SetValue(SwipeLeftCommandProperty, value); }

        public static readonly BindableProperty SwipeRightCommandProperty = Create<ICommand>(nameof(SwipeRightCommand));
        public ICommand SwipeRightCommand { get => (ICommand)GetValue(SwipeRightCommandProperty); set => SetValue(SwipeRightCommandProperty, value); }

        public static readonly BindableProperty SwipeToChangeMonthEnabledProperty = Create(nameof(SwipeToChangeMonthEnabled), true);
        public bool SwipeToChangeMonthEnabled { get => (bool)GetValue(SwipeToChangeMonthEnabledProperty); set => SetValue(SwipeToChangeMonthEnabledProperty, value); }

        public static readonly BindableProperty SwipeUpCommandProperty = Create<ICommand>(nameof(SwipeUpCommand));
        public ICommand SwipeUpCommand { get => (ICommand)GetValue(SwipeUpCommandProperty); set => SetValue(SwipeUpCommandProperty, value); }

        public static readonly BindableProperty SwipeUpToHideEnabledProperty = Create(nameof(SwipeUpToHideEnabled), true);
        public bool SwipeUpToHideEnabled { get => (bool)GetValue(SwipeUpToHideEnabledProperty); set => SetValue(SwipeUpToHideEnabledProperty, value); }

        public static readonly BindableProperty TodayOutlineColorProperty = Create(nameof(TodayOutlineColor), Color.Default);
        public Color TodayOutlineColor { get => (Color)GetValue(TodayOutlineColorProperty); set => SetValue(TodayOutlineColorProperty, value); }

        public static readonly BindableProperty YearLabelColorProperty = Create(nameof(YearLabelColor), Color.Default);
        public Color YearLabelColor { get => (Color)GetValue(YearLabelColorProperty); set => SetValue(YearLabelColorProperty, value); }

        public static readonly BindableProperty MinimumDateProperty = Create(nameof(MinimumDate), DateTime.MinValue);
        public DateTime MinimumDate { get => (DateTime)GetValue(MinimumDateProperty); set => SetValue(MinimumDateProperty, value); }

        public static readonly BindableProperty MaximumDateProperty = Create(nameof(MaximumDate), DateTime.MaxValue);
        public DateTime MaximumDate { get => (DateTime)GetValue(MaximumDateProperty); set => SetValue(MaximumDateProperty, value); }

        public static readonly BindableProperty EventsProperty = Create(nameof(Events), new EventCollection());
        public EventCollection Events { get => (EventCollection)GetValue(EventsProperty); set => SetValue(EventsProperty, value); }

        public static readonly BindableProperty HeaderSectionTemplateProperty = Create<DataTemplate>(nameof(HeaderSectionTemplate));
        public DataTemplate HeaderSectionTemplate { get => (DataTemplate)GetValue(HeaderSectionTemplateProperty); set => SetValue(HeaderSectionTemplateProperty, value); }

        public static readonly BindableProperty EventTemplateProperty = Create<DataTemplate>(nameof(EventTemplate));
        public DataTemplate EventTemplate { get => (DataTemplate)GetValue(EventTemplateProperty); set => SetValue(EventTemplateProperty, value); }

        public static readonly BindableProperty EmptyTemplateProperty = Create<DataTemplate>(nameof(EmptyTemplate));
        public DataTemplate EmptyTemplate { get => (DataTemplate)GetValue(EmptyTemplateProperty); set => SetValue(EmptyTemplateProperty, value); }
    }
}
