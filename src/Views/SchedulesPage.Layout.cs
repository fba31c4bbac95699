/*
 * Builds the whole schedules page in code: a header with three navigation buttons and an adherence
 * switch, a scrolling two-column grid of seven day blocks plus a hidden legend, a hidden date
 * picker, and a busy indicator layered over everything. InitializeComponent creates each control,
 * keeps it in a field and wires its click, toggle and date events to handlers in the rest of the
 * partial class. Each day takes two grid rows: a name and date row, then a row shared by a shift
 * frame and a hidden adherence frame. The static helpers set row, column span and style resources
 * and add the control to the grid, so callers only store what they return.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Plugin.Calendar.Controls;
using Xamarin.Plugin.Calendar.Models;
using Rg.Plugins.Popup.Services;
using QUAVILIO.Products.Mobile.Resources;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms.DebugRainbows;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class SchedulesPage : ContentPage
    {
        /// <summary>
        /// These fields are set only by InitializeComponent and stay null until it has run.
        /// </summary>
        private StackLayout ContentStack;
        private ImageButton LeftButton;
        private ImageButton CalenderButton;
        private ImageButton RightButton;
        private Label ScheduleAdherence;
        private Switch AdherenceSwitch;
        private ScrollView DaysScrollView;
        private StackLayout DaysStack;
        private Label DayOneLabel;
        private Label DayOneDate;
        private Frame DayOneShiftFrame;
        private Label DayOneShift;
        private Frame DayOneAdherenceFrame;
        private ScrollView DayOneAdherenceScollView;
        private AbsoluteLayout DayOneAdherence;
        private Label DayTwoLabel;
        private Label DayTwoDate;
        private Frame DayTwoShiftFrame;
        private Label DayTwoShift;
        private Frame DayTwoAdherenceFrame;
        private ScrollView DayTwoAdherenceScollView;
        private AbsoluteLayout DayTwoAdherence;
        private Label DayThreeLabel;
        private Label DayThreeDate;
        private Frame DayThreeShiftFrame;
        private Label DayThreeShift;
        private Frame DayThreeAdherenceFrame;
        private ScrollView DayThreeAdherenceScollView;
        private AbsoluteLayout DayThreeAdherence;
        private Label DayFourLabel;
        private Label DayFourDate;
        private Frame DayFourShiftFrame;
        private Label DayFourShift;
        private Frame DayFourAdherenceFrame;
        private ScrollView DayFourAdherenceScollView;
        private AbsoluteLayout DayFourAdherence;
        private Label DayFiveLabel;
        private Label DayFiveDate;
        private Frame DayFiveShiftFrame;
        private Label DayFiveShift;
        private Frame DayFiveAdherenceFrame;
        private ScrollView DayFiveAdherenceScollView;
        private AbsoluteLayout DayFiveAdherence;
        private Label DaySixLabel;
        private Label DaySixDate;
        private Frame DaySixShiftFrame;
        private Label DaySixShift;
        private Frame DaySixAdherenceFrame;
        private ScrollView DaySixAdherenceScollView;
        private AbsoluteLayout DaySixAdherence;
        private Label DaySevenLabel;
        private Label DaySevenDate;
        private Frame DaySevenShiftFrame;
        private Label DaySevenShift;
        private Frame DaySevenAdherenceFrame;
        private ScrollView DaySevenAdherenceScollView;
        private AbsoluteLayout DaySevenAdherence;
        private StackLayout LegendStack;
        private DatePicker MyDatePicker;
        private StackLayout ActivityStack;
        private ActivityIndicator ActivityIndicator;

        /// <summary>
        /// Days after the Monday shown: the week runs Monday to Sunday.
        /// </summary>
        private const int DaysToAdd = 6;

        /// <summary>
        /// Adherence timeline: units per minute, so an hour is adherenceHourWidth (60 x ratio) wide.
        /// An hour-label row sits on top of the alternating hour boxes; the schedule bars fill the
        /// upper half of the boxes and the actual adherence bars the lower half.
        /// </summary>
        private const double adherenceBarLengthRatio = 2;
        /// <summary>
        /// With a ratio of 2, one hour is 60 x 2 = 120 units wide, and a 30-minute span is 30 x 2 =
        /// 60 units.
        /// </summary>
        private const float adherenceHourWidth = (float)(60 * adherenceBarLengthRatio);
        private const double adherenceLabelY = 0;
        private const double adherenceLabelHeight = 20;
        private const double adherenceLabelFontSize = 10;
        private const double adherenceAlternatingBoxHeight = 50;
        private const double adherenceTotalHeight = adherenceLabelHeight + adherenceAlternatingBoxHeight;
        private const double adherenceDividerWidth = 1;
        /// <summary>
        /// The schedule bar starts at 20 + 5 = 25 and ends at 45. The adherence bar then runs from
        /// 45 to 65, which stays inside the total height of 20 + 50 = 70.
        /// </summary>
        private const double adherenceScheduleY = adherenceLabelHeight + 5;
        private const double adherenceScheduleHeight = 20;
        private const double adherenceBarY = adherenceScheduleY + adherenceScheduleHeight;
        private const double adherenceBarHeight = 20;

        /// <summary>
        /// The days grid gets 15 auto rows. Rows 0 to 13 hold the seven days at two rows each, and
        /// row 14 holds the legend. ContentStack fills the outer AbsoluteLayout through
        /// proportional bounds (0, 0, 1, 1). ActivityStack is auto-sized and centred at (0.5, 0.5),
        /// and because it is added later it is drawn on top of the content.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(DebugRainbow.IsDebugProperty, false);
            NavigationPage.SetHasBackButton(this, false);
            SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");

            LeftButton = CreateNavigationButton();
            LeftButton.Clicked += LeftButton_Clicked;
            CalenderButton = CreateNavigationButton();
            CalenderButton.Clicked += DatePicker_Clicked;
            RightButton = CreateNavigationButton();
            RightButton.Clicked += RightButton_Clicked;

            var navigationStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                Children = { LeftButton, CalenderButton, RightButton }
            };
            Grid.SetRow(navigationStack, 0);
            Grid.SetColumn(navigationStack, 0);

            ScheduleAdherence = new Label
            {
                Text = AppResources.ScheduleAdherence,
                VerticalTextAlignment = TextAlignment.Center
            };
            AdherenceSwitch = new Switch { VerticalOptions = LayoutOptions.Center };
            AdherenceSwitch.Toggled += AdherenceSwitch_Toggled;

            var adherenceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Children = { ScheduleAdherence, AdherenceSwitch }
            };
            Grid.SetRow(adherenceStack, 0);
            Grid.SetColumn(adherenceStack, 1);

            var headerGrid = CreateTwoColumnGrid();
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.Children.Add(navigationStack);
            headerGrid.Children.Add(adherenceStack);

            var daysGrid = CreateTwoColumnGrid();
            for (int row = 0; row < 15; row++)
            {
                daysGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            DayOneLabel = AddDayText(daysGrid, 0, 0, TextAlignment.Start);
            DayOneDate = AddDayText(daysGrid, 0, 1, TextAlignment.End);
            DayOneShiftFrame = AddShiftFrame(daysGrid, 1, out DayOneShift);
            DayOneAdherenceFrame = AddAdherenceFrame(daysGrid, 1, out DayOneAdherenceScollView, out DayOneAdherence);

            DayTwoLabel = AddDayText(daysGrid, 2, 0, TextAlignment.Start);
            DayTwoDate = AddDayText(daysGrid, 2, 1, TextAlignment.End);
            DayTwoShiftFrame = AddShiftFrame(daysGrid, 3, out DayTwoShift);
            DayTwoAdherenceFrame = AddAdherenceFrame(daysGrid, 3, out DayTwoAdherenceScollView, out DayTwoAdherence);

            DayThreeLabel = AddDayText(daysGrid, 4, 0, TextAlignment.Start);
            DayThreeDate = AddDayText(daysGrid, 4, 1, TextAlignment.End);
            DayThreeShiftFrame = AddShiftFrame(daysGrid, 5, out DayThreeShift);
            DayThreeAdherenceFrame = AddAdherenceFrame(daysGrid, 5, out DayThreeAdherenceScollView, out DayThreeAdherence);

            DayFourLabel = AddDayText(daysGrid, 6, 0, TextAlignment.Start);
            DayFourDate = AddDayText(daysGrid, 6, 1, TextAlignment.End);
            DayFourShiftFrame = AddShiftFrame(daysGrid, 7, out DayFourShift);
            DayFourAdherenceFrame = AddAdherenceFrame(daysGrid, 7, out DayFourAdherenceScollView, out DayFourAdherence);

            DayFiveLabel = AddDayText(daysGrid, 8, 0, TextAlignment.Start);
            DayFiveDate = AddDayText(daysGrid, 8, 1, TextAlignment.End);
            DayFiveShiftFrame = AddShiftFrame(daysGrid, 9, out DayFiveShift);
            DayFiveAdherenceFrame = AddAdherenceFrame(daysGrid, 9, out DayFiveAdherenceScollView, out DayFiveAdherence);

            DaySixLabel = AddDayText(daysGrid, 10, 0, TextAlignment.Start);
            DaySixDate = AddDayText(daysGrid, 10, 1, TextAlignment.End);
            DaySixShiftFrame = AddShiftFrame(daysGrid, 11, out DaySixShift);
            DaySixAdherenceFrame = AddAdherenceFrame(daysGrid, 11, out DaySixAdherenceScollView, out DaySixAdherence);

            DaySevenLabel = AddDayText(daysGrid, 12, 0, TextAlignment.Start);
            DaySevenDate = AddDayText(daysGrid, 12, 1, TextAlignment.End);
            DaySevenShiftFrame = AddShiftFrame(daysGrid, 13, out DaySevenShift);
            DaySevenAdherenceFrame = AddAdherenceFrame(daysGrid, 13, out DaySevenAdherenceScollView, out DaySevenAdherence);

            LegendStack = new StackLayout
            {
                IsVisible = false,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(LegendStack, 14);
            Grid.SetColumnSpan(LegendStack, 2);
            daysGrid.Children.Add(LegendStack);

            DaysStack = new StackLayout { Children = { daysGrid } };
            DaysScrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Content = DaysStack
            };

            MyDatePicker = new DatePicker { IsVisible = false };
            MyDatePicker.DateSelected += MyDatePicker_DateSelected;

            ContentStack = new StackLayout
            {
                Margin = new Thickness(5),
                Children = { headerGrid, DaysScrollView, MyDatePicker }
            };
            AbsoluteLayout.SetLayoutFlags(ContentStack, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(ContentStack, new Rectangle(0, 0, 1, 1));

            ActivityIndicator = new ActivityIndicator
            {
                IsEnabled = true,
                IsRunning = true,
                IsVisible = true
            };
            ActivityStack = new StackLayout
            {
                Padding = new Thickness(12),
                Children = { ActivityIndicator }
            };
            AbsoluteLayout.SetLayoutFlags(ActivityStack, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(ActivityStack, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            Content = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { ContentStack, ActivityStack }
            };
        }

        /// <summary>
        /// Gives a fixed 50 by 50 transparent button with no image set here. Each of the three
        /// header buttons gets its own instance.
        /// </summary>
        private static ImageButton CreateNavigationButton()
        {
            return new ImageButton
            {
                WidthRequest = 50,
                MinimumWidthRequest = 50,
                HeightRequest = 50,
                MinimumHeightRequest = 50,
                BackgroundColor = Color.Transparent
            };
        }

        /// <summary>
        /// The two star columns of equal weight (50 and 50) each take half the available width,
        /// whatever the numbers are.
        /// </summary>
        private static Grid CreateTwoColumnGrid()
        {
            return new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) }
                }
            };
        }

        /// <summary>
        /// Places a new label at the given cell and returns it, so the caller can fill in its text
        /// later.
        /// </summary>
        private static Label AddDayText(Grid grid, int row, int column, TextAlignment alignment)
        {
            var label = new Label
            {
                HorizontalTextAlignment = alignment,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            grid.Children.Add(label);
            return label;
        }

        private static Frame AddShiftFrame(Grid grid, int row, out Label shift)
        {
            shift = new Label { HorizontalOptions = LayoutOptions.Start };
            // A dynamic resource keeps the colour tied to the resource key, so it follows later
            // changes to that resource.
            shift.SetDynamicResource(VisualElement.BackgroundColorProperty, "RoundedViewBackGroundColor");

            var frame = new Frame { Content = shift };
            frame.SetDynamicResource(VisualElement.StyleProperty, "frameSection");
            Grid.SetRow(frame, row);
            // Spanning both columns gives the shift text the full row width under the day's name
            // and date.
            Grid.SetColumnSpan(frame, 2);
            grid.Children.Add(frame);
            return frame;
        }

        /// <summary>
        /// Puts the frame on the same row as that day's shift frame, so the two overlap in the
        /// cell. It starts hidden.
        /// </summary>
        private static Frame AddAdherenceFrame(Grid grid, int row, out ScrollView scrollView, out AbsoluteLayout adherence)
        {
            adherence = new AbsoluteLayout();
            // The scroll is horizontal because the timeline widens by 120 units for every hour
            // drawn into the AbsoluteLayout.
            scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                Content = adherence
            };

            var frame = new Frame
            {
                IsVisible = false,
                Content = scrollView
            };
            frame.SetDynamicResource(VisualElement.StyleProperty, "frameTransparent");
            Grid.SetRow(frame, row);
            Grid.SetColumnSpan(frame, 2);
            grid.Children.Add(frame);
            return frame;
        }
    }
}
