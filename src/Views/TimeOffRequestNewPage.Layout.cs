/*
 * Builds the time-off request form in code: a save/cancel bar above a scrolling form of labelled,
 * rounded pickers, a two-segment recurrence control, a hidden row of seven weekday buttons and an
 * explanation editor. Taps, clicks and picker changes are wired to the class's event handlers, and
 * the fields keep the controls so those handlers can reach them.
 */
using System;
using System.ComponentModel;
using QUAVILIO.Products.Mobile.Services;
using QUAVILIO.Products.Mobile.ViewModels;
using QUAVILIO.Products.Mobile.Resources;
using QUAVILIO.Products.Mobile.Interfaces;
using QUAVILIO.Products.Mobile.Effects;
using Xamarin.Forms;
using Xamarin.Forms.DebugRainbows;

namespace QUAVILIO.Products.Mobile.Views
{
    public partial class TimeOffRequestNewPage : ContentPage
    {
        private Label TimeOffRequestRequestType;
        private Label TimeOffRequestStartDate;
        private Label TimeOffRequestStartTime;
        private Label TimeOffRequestEndDate;
        private Label TimeOffRequestEndTime;
        private Label TimeOffRequestRecurrancePattern;
        private Label TimeOffRequestExplanation;
        private Picker EventTypePicker;
        private DatePicker StartDate;
        private DatePicker EndDate;
        private TimePicker StartTime;
        private TimePicker EndTime;
        private Frame EventPickerFrame;
        private Frame StartDatePickerFrame;
        private Frame StartTimePickerFrame;
        private Frame EndDatePickerFrame;
        private Frame EndTimePickerFrame;
        private Frame ExplanationFrame;
        /// <summary>
        /// At build, the every-day segment takes the selected colour resource and the selected-day
        /// segment the unselected one.
        /// </summary>
        private Frame EveryDayFrame;
        private Frame SelectedDayFrame;
        /// <summary>
        /// Built with IsVisible false, so the weekday row starts hidden.
        /// </summary>
        private Frame DaySelectionFrame;
        private StackLayout SegContent;
        private Button SundayButton;
        private Button MondayButton;
        private Button TuesdayButton;
        private Button WednesdayButton;
        private Button ThursdayButton;
        private Button FridayButton;
        private Button SaturdayButton;
        private Editor Explanation;

        /// <summary>
        /// Every field above is assigned only here, so this must run before any of them is read.
        /// </summary>
        private void InitializeComponent()
        {
            Frame RoundedField(View content)
            {
                var frame = new Frame { Content = content };
                frame.SetDynamicResource(VisualElement.StyleProperty, "frameRoundedField");
                return frame;
            }

            Frame SegmentFrame(string text, string backgroundKey, int column, EventHandler tapped)
            {
                var label = new Label
                {
                    Text = text,
                    VerticalOptions = LayoutOptions.Fill,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                label.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");

                var frame = new Frame
                {
                    CornerRadius = 10f,
                    HasShadow = false,
                    Padding = new Thickness(5),
                    IsClippedToBounds = true,
                    Content = label
                };
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, backgroundKey);
                Grid.SetColumn(frame, column);

                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.Tapped += tapped;
                frame.GestureRecognizers.Add(tap);
                return frame;
            }

            Button DayButton(string text, int column, EventHandler clicked)
            {
                var button = new Button
                {
                    Text = text,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                Grid.SetColumn(button, column);
                button.SetDynamicResource(Button.TextColorProperty, "PrimaryTextColor");
                button.SetDynamicResource(VisualElement.BackgroundColorProperty, "DaySelectBackgroundOn");
                button.Clicked += clicked;
                return button;
            }

            SetValue(DebugRainbow.IsDebugProperty, false);
            this.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");

            // Save / cancel bar
            var saveLabel = new Label
            {
                Text = AppResources.ButtonSave,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap
            };
            saveLabel.SetDynamicResource(Label.TextColorProperty, "SaveColorText");

            var saveFrame = new Frame
            {
                MinimumWidthRequest = 1000,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Children =
                    {
                        new Image
                        {
                            Source = "buttonsave.png",
                            WidthRequest = 25,
                            MinimumWidthRequest = 25,
                            HeightRequest = 25,
                            MinimumHeightRequest = 25,
                            BackgroundColor = Color.Transparent
                        },
                        saveLabel
                    }
                }
            };
            saveFrame.SetDynamicResource(VisualElement.StyleProperty, "frameButtonSave");
            Grid.SetColumn(saveFrame, 0);
            var saveTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            saveTap.Tapped += SaveButton_Clicked;
            saveFrame.GestureRecognizers.Add(saveTap);

            var cancelLabel = new Label
            {
                Text = AppResources.ButtonCancel,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap
            };
            cancelLabel.SetDynamicResource(Label.TextColorProperty, "CancelColorText");

            var cancelFrame = new Frame
            {
                MinimumWidthRequest = 1000,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Children =
                    {
                        new Image
                        {
                            Source = "buttoncancel.png",
                            WidthRequest = 25,
                            MinimumWidthRequest = 25,
                            HeightRequest = 25,
                            MinimumHeightRequest = 25,
                            BackgroundColor = Color.Transparent
                        },
                        cancelLabel
                    }
                }
            };
            cancelFrame.SetDynamicResource(VisualElement.StyleProperty, "frameButtonCancel");
            Grid.SetColumn(cancelFrame, 1);
            var cancelTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            cancelTap.Tapped += CancelButton_Clicked;
            cancelFrame.GestureRecognizers.Add(cancelTap);

            var buttonGrid = new Grid { HorizontalOptions = LayoutOptions.End };
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            buttonGrid.Children.Add(saveFrame);
            buttonGrid.Children.Add(cancelFrame);

            var buttonBar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Children = { buttonGrid }
            };

            // Request type
            TimeOffRequestRequestType = new Label { Text = AppResources.TimeOffRequestRequestType };
            EventTypePicker = new Picker();
            EventTypePicker.SelectedIndexChanged += EventTypePicker_SelectedIndexChanged;
            EventTypePicker.Effects.Add(new BorderlessEntryEffect());
            EventPickerFrame = RoundedField(EventTypePicker);

            // Start date and time
            TimeOffRequestStartDate = new Label { Text = AppResources.TimeOffRequestStartDate };
            StartDate = new DatePicker { Format = "D" };
            StartDate.Effects.Add(new BorderlessEntryEffect());
            StartDatePickerFrame = RoundedField(StartDate);

            TimeOffRequestStartTime = new Label { Text = AppResources.TimeOffRequestStartTime };
            StartTime = new TimePicker();
            StartTime.Effects.Add(new BorderlessEntryEffect());
            StartTimePickerFrame = RoundedField(StartTime);

            // End date and time
            TimeOffRequestEndDate = new Label { Text = AppResources.TimeOffRequestEndDate };
            EndDate = new DatePicker { Format = "D" };
            EndDate.Effects.Add(new BorderlessEntryEffect());
            EndDatePickerFrame = RoundedField(EndDate);

            TimeOffRequestEndTime = new Label { Text = AppResources.TimeOffRequestEndTime };
            EndTime = new TimePicker { Format = "t" };
            EndTime.Effects.Add(new BorderlessEntryEffect());
            EndTimePickerFrame = RoundedField(EndTime);

            // Recurrence pattern
            TimeOffRequestRecurrancePattern = new Label { Text = AppResources.TimeOffRequestRecurrancePattern };
            EveryDayFrame = SegmentFrame(AppResources.TimeOffRequestEveryDay, "SegmentedControlSelectedColor", 0, EveryDay_Clicked);
            SelectedDayFrame = SegmentFrame(AppResources.TimeOffRequestSelectedDay, "SegmentedControlNotSelectedColor", 1, SelectedDay_Clicked);
            var segmentGrid = new Grid();
            segmentGrid.Children.Add(EveryDayFrame);
            segmentGrid.Children.Add(SelectedDayFrame);

            SegContent = new StackLayout();

            // Weekday selection
            SundayButton = DayButton(AppResources.TimeOffRequestSun, 0, SundayButton_Clicked);
            MondayButton = DayButton(AppResources.TimeOffRequestMon, 1, MondayButton_Clicked);
            TuesdayButton = DayButton(AppResources.TimeOffRequestTue, 2, TuesdayButton_Clicked);
            WednesdayButton = DayButton(AppResources.TimeOffRequestWed, 3, WednesdayButton_Clicked);
            ThursdayButton = DayButton(AppResources.TimeOffRequestThu, 4, ThursdayButton_Clicked);
            FridayButton = DayButton(AppResources.TimeOffRequestFri, 5, FridayButton_Clicked);
            SaturdayButton = DayButton(AppResources.TimeOffRequestSat, 6, SaturdayButton_Clicked);

            var dayGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            for (int column = 0; column < 7; column++)
            {
                dayGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.1428, GridUnitType.Star) });
            }
            dayGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dayGrid.Children.Add(SundayButton);
            dayGrid.Children.Add(MondayButton);
            dayGrid.Children.Add(TuesdayButton);
            dayGrid.Children.Add(WednesdayButton);
            dayGrid.Children.Add(ThursdayButton);
            dayGrid.Children.Add(FridayButton);
            dayGrid.Children.Add(SaturdayButton);

            DaySelectionFrame = new Frame
            {
                HasShadow = false,
                BorderColor = Color.Transparent,
                Padding = new Thickness(0),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = dayGrid
            };
            DaySelectionFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");

            // Explanation
            TimeOffRequestExplanation = new Label { Text = AppResources.TimeOffRequestExplanation };
            Explanation = new Editor();
            ExplanationFrame = RoundedField(Explanation);

            var form = new StackLayout
            {
                Children =
                {
                    TimeOffRequestRequestType,
                    EventPickerFrame,
                    TimeOffRequestStartDate,
                    StartDatePickerFrame,
                    TimeOffRequestStartTime,
                    StartTimePickerFrame,
                    TimeOffRequestEndDate,
                    EndDatePickerFrame,
                    TimeOffRequestEndTime,
                    EndTimePickerFrame,
                    TimeOffRequestRecurrancePattern,
                    segmentGrid,
                    SegContent,
                    DaySelectionFrame,
                    TimeOffRequestExplanation,
                    ExplanationFrame
                }
            };

            Content = new StackLayout
            {
                Margin = new Thickness(5),
                Children =
                {
                    buttonBar,
                    new ScrollView { Content = form }
                }
            };
        }
    }
}
