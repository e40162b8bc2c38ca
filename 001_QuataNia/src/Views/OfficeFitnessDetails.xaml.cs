/*
 * Code-behind for a statistics page that shows office fitness figures either for one day or for
 * one week. The previous and next commands move CurrentStatisticDay by one day or
 * CurrentWeekStatisticStartDay by seven days. Each move then updates the title and arrow
 * visibility and rebuilds the matching chart axes and summary values from data returned by the
 * view model. The day and week mode commands switch which chart is visible before doing the same
 * refresh. A background-service subscription tracks data synchronization; it is dropped when the
 * page disappears and recreated when it appears again.
 */
using CarouselView.FormsPlugin.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using QuataNia.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Subjects;
using System.Reactive;
using System.Reactive.Linq;
using QuataNia.Services.Impl.Statistic;
using System.Globalization;
using QuataNia.Services.Interfaces;
using System.Threading.Tasks;
using Splat;
using System.Reactive.Concurrency;
using Syncfusion.SfChart.XForms;
using QuataNia.Services.Impl.Firebase;
using QuataNia.ViewModels;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfficeFitnessDetails : BasePage<OfficeFitnessDetailsViewModel>
    {
        /// <summary>
        /// Carousel position changes as a stream of the newly selected index, built in the
        /// constructor from the PositionSelected event.
        /// </summary>
        [Reactive]
        public IObservable<int> WhenPositionSelected { get; set; }
        /// <summary>
        /// Holds the empty subscription made in the constructor, which keeps the PositionSelected
        /// handler attached until the finalizer disposes it.
        /// </summary>
        readonly IDisposable WhenPositionSelectedSubscription;
        /// <summary>
        /// Null while the page is hidden; OnAppearing uses the null value as its signal to
        /// subscribe again.
        /// </summary>
        IDisposable _dataSynchronizingSubscription;
        RepeatableTimer _finishSyncStatisticDataTimer;

        /// <summary>
        /// Day shown in day mode. It starts at DateTime.Today and only moves by whole days, so it
        /// stays at midnight. Exact equality checks against DateTime.Today depend on that.
        /// </summary>
        [Reactive]
        DateTime CurrentStatisticDay { get; set; }

        /// <summary>
        /// First day of the week shown in week mode; it moves in steps of seven days. Comparisons
        /// against the current week use .Date, so any time-of-day part carried over from
        /// DateTime.Now does not affect them.
        /// </summary>
        [Reactive]
        DateTime CurrentWeekStatisticStartDay { get; set; }

        /// <summary>
        /// This and the following properties store their values through BindableObject
        /// GetValue/SetValue, so XAML bindings see each change.
        /// </summary>
        public ReactiveCommand<Unit, Unit> NextStatisticCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(NextStatisticCommandProperty);
            set => SetValue(NextStatisticCommandProperty, value);
        }

        public ReactiveCommand<Unit, Unit> PreviousStatisticCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(PreviousStatisticCommandProperty);
            set => SetValue(PreviousStatisticCommandProperty, value);
        }

        public ReactiveCommand<Unit, Unit> DayModeCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(DayModeCommandProperty);
            set => SetValue(DayModeCommandProperty, value);
        }

        public ReactiveCommand<Unit, Unit> WeekModeCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(WeekModeCommandProperty);
            set => SetValue(WeekModeCommandProperty, value);
        }

        /// <summary>
        /// Set to true as soon as the background service reports that synchronization has started.
        /// </summary>
        public bool IsDataSynchronizing
        {
            get => (bool)GetValue(IsDataSynchronizingProperty);
            set => SetValue(IsDataSynchronizingProperty, value);
        }

        public bool IsDayModeActive
        {
            get => (bool)GetValue(IsDayModeActiveProperty);
            set => SetValue(IsDayModeActiveProperty, value);
        }

        /// <summary>
        /// Shared by both modes: hidden when the day shown is today or the week shown is the
        /// current week, because next is a no-op there.
        /// </summary>
        public bool IsNextDayArrowVisible
        {
            get => (bool)GetValue(IsNextDayArrowVisibleProperty);
            set => SetValue(IsNextDayArrowVisibleProperty, value);
        }

        public float FinishedChallengesDaily
        {
            get => (float)GetValue(FinishedChallengesDailyProperty);
            set => SetValue(FinishedChallengesDailyProperty, value);
        }

        public string HighestOfficeFitnessDaily
        {
            get => (string)GetValue(HighestOfficeFitnessDailyProperty);
            set => SetValue(HighestOfficeFitnessDailyProperty, value);
        }

        public string HighestOfficeFitnessTimeDaily
        {
            get => (string)GetValue(HighestOfficeFitnessTimeDailyProperty);
            set => SetValue(HighestOfficeFitnessTimeDailyProperty, value);
        }

        public string OverallAverageOfficeFitnessDaily
        {
            get => (string)GetValue(OverallAverageOfficeFitnessDailyProperty);
            set => SetValue(OverallAverageOfficeFitnessDailyProperty, value);
        }

        public string WearingTimeDaily
        {
            get => (string)GetValue(WearingTimeDailyProperty);
            set => SetValue(WearingTimeDailyProperty, value);
        }

        /// <summary>
        /// Filled from ClipWearingTimeInDays, with NaN replaced by 0.
        /// </summary>
        public float WearingDaysOfWeek
        {
            get => (float)GetValue(WearingDaysOfWeekProperty);
            set => SetValue(WearingDaysOfWeekProperty, value);
        }

        public string WearingTimeWeekly
        {
            get => (string)GetValue(WearingTimeWeeklyProperty);
            set => SetValue(WearingTimeWeeklyProperty, value);
        }

        public string HighestOfficeFitnessWeekly
        {
            get => (string)GetValue(HighestOfficeFitnessWeeklyProperty);
            set => SetValue(HighestOfficeFitnessWeeklyProperty, value);
        }

        public string HighestOfficeFitnessDateWeekly
        {
            get => (string)GetValue(HighestOfficeFitnessDateWeeklyProperty);
            set => SetValue(HighestOfficeFitnessDateWeeklyProperty, value);
        }

        public string LowestOfficeFitnessWeekly
        {
            get => (string)GetValue(LowestOfficeFitnessWeeklyProperty);
            set => SetValue(LowestOfficeFitnessWeeklyProperty, value);
        }

        public string LowestOfficeFitnessDateWeekly
        {
            get => (string)GetValue(LowestOfficeFitnessDateWeeklyProperty);
            set => SetValue(LowestOfficeFitnessDateWeeklyProperty, value);
        }

        public ReactiveCommand<Unit, Unit> StatisticFullscreenCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(StatisticFullscreenCommandProperty);
            set => SetValue(StatisticFullscreenCommandProperty, value);
        }

        /// <summary>
        /// Sets up the initial state as today in day terms and the current week in week terms, then
        /// creates the commands that drive all later navigation.
        /// </summary>
        public OfficeFitnessDetails()
        {
            InitializeComponent();

            NavigationTitle = Resx.AppResources.OfficeFitness;
            IconImageSource = "office_fitness.png";

            // FromEventPattern attaches to Carousel.PositionSelected only while something is
            // subscribed, and each event is reduced to its NewValue index.
            WhenPositionSelected = Observable.FromEventPattern<PositionSelectedEventArgs>(h => Carousel.PositionSelected += h, h => Carousel.PositionSelected -= h)
                .Select(x => x.EventArgs.NewValue);
            // An empty subscription whose only effect is to keep the event handler attached.
            WhenPositionSelectedSubscription = WhenPositionSelected.Subscribe((index) => { });

            _dataSynchronizingSubscription = SubscribeDataSynchronizing();

            // The title is set directly to the "today" text, which matches what
            // SetCurrentCurrentStatisticDay would produce for DateTime.Today.
            CurrentStatisticDay = DateTime.Today;
            CurrentDayTitle.Text = Resx.AppResources.OfficeCoachTabTitle;

            NextStatisticCommand = ReactiveUI.ReactiveCommand.Create(
                                    Handle_NextStatisticCommand);

            PreviousStatisticCommand = ReactiveUI.ReactiveCommand.Create(
                                    Handle_PreviousStatisticCommand);

            // CreateFromTask, because opening the fullscreen view is awaited on the view model.
            StatisticFullscreenCommand = ReactiveUI.ReactiveCommand.CreateFromTask(
                                    Handle_StatisticFullscreenCommand);

            DayModeCommand = ReactiveUI.ReactiveCommand.Create(
                                    Handle_DayModeCommand);

            WeekModeCommand = ReactiveUI.ReactiveCommand.Create(
                                    Handle_WeekModeCommand);

            CurrentWeekStatisticStartDay = DateTime.Now.StartOfWeek(DayOfWeek.Monday);
        }

        /// <summary>
        /// Returns the subscription so callers can store it in _dataSynchronizingSubscription and
        /// dispose it later.
        /// </summary>
        private IDisposable SubscribeDataSynchronizing()
        {
            return Splat.Locator.Current.GetService<IBackgroundService>()
                 .WhenDataSynchronizing
                 .Subscribe(async (inSync) =>
                 {
                     // When synchronization starts, any pending finish timer is stopped before the
                     // flag is raised, so an earlier finish cannot clear the new in-sync state.
                     // When it ends, FinishSyncStatisticData handles the wind-down.
                     if (inSync)
                     {
                         StopFinishSyncStatisticDataTimer();
                         IsDataSynchronizing = true;
                     }
                     else
                     {
                         FinishSyncStatisticData();
                     }
                 });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Disposing and nulling here pairs with the null check in OnAppearing, so each
            // appearance holds exactly one subscription.
            _dataSynchronizingSubscription?.Dispose();
            _dataSynchronizingSubscription = null;
        }

        ~OfficeFitnessDetails()
        {
            try
            {
                // Exceptions thrown while disposing are reported to Crashlytics rather than being
                // allowed to escape the finalizer.
                WhenPositionSelectedSubscription.Dispose();
            }
            catch (Exception ex)
            {
                CrossFirebaseCrashlytics.Current.LogException(ex);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_dataSynchronizingSubscription == null)
            {
                _dataSynchronizingSubscription = SubscribeDataSynchronizing();
            }

            // Sends the view model's SlidePosition to MessagingCenter listeners of "OnAppearing".
            // The value is null when ViewModel is null.
            MessagingCenter.Instance.Send<OfficeFitnessDetails, int?>(this, "OnAppearing", ViewModel?.SlidePosition);

            // Both branches scroll the day chart horizontally to offset 145 without animation.
            // Android waits first (see ScrollAndroidChartFirstTime); on other platforms the
            // returned task is not awaited.
            if (Device.RuntimePlatform == Device.Android)
            {
                ScrollAndroidChartFirstTime();
            } 
            else
            {
                ChartScroll.ScrollToAsync(145, 0, false);
            }
        }

        /// <summary>
        /// Waits 200 ms before scrolling to offset 145, giving the chart time after the page
        /// appears.
        /// </summary>
        private async void ScrollAndroidChartFirstTime()
        {
            await Task.Delay(200);
            await ChartScroll.ScrollToAsync(145, 0, false);
        }

        /// <summary>
        /// Rebuilds the day chart's axes for one 24-hour window and refreshes the daily summary
        /// values. With no data and isFirstInit false, it returns before touching the chart, so the
        /// previous axes and numbers stay in place.
        /// </summary>
        private void InitRepresentedDay(DateTime dateToRepresent, bool isFirstInit = false)
        {
            var statisticDayData = ViewModel?.GetStatisticOfDay(dateToRepresent);

            if (statisticDayData == null && isFirstInit == false)
            {
                return;
            }

            // The axis spans midnight to the next midnight with a label every 6 hours: 00:00,
            // 06:00, 12:00, 18:00, 24:00. Each interval has 5 minor ticks.
            DateTimeAxis primaryAxis = new DateTimeAxis
            {
                ShowMajorGridLines = false,
                ShowMinorGridLines = false,
                IntervalType = DateTimeIntervalType.Hours,
                MinorTicksPerInterval = 5,
                LabelStyle = new ChartAxisLabelStyle
                {
                    LabelFormat = "HH:mm",
                    TextColor = Color.White,
                },
                AxisLineStyle = new ChartLineStyle
                {
                    StrokeColor = Color.White,
                    StrokeWidth = 1,
                },
                Interval = 6,
                Minimum = dateToRepresent,
                Maximum = dateToRepresent.AddHours(24),
            };

            DataChart.PrimaryAxis = primaryAxis;
            // Hidden 0–100 value axis in steps of 25. Grid lines at 25, 50, 75 and 100 appear only
            // on iOS.
            NumericalAxis secondaryAxis = new NumericalAxis()
            {
                IsVisible = false,
                Maximum = 100,
                Interval = 25,
                ShowMajorGridLines = (Device.RuntimePlatform == Device.iOS)
            };
            DataChart.SecondaryAxis = secondaryAxis;
            // Android gets wider horizontal padding (45) than other platforms (15).
            Thickness chartPadding = Device.RuntimePlatform == Device.Android ? new Thickness(45, 0, 45, 0) : new Thickness(15, 0, 15, 0);
            DataChart.ChartPadding = chartPadding;

            UpdateAverageData(statisticDayData);
        }

        /// <summary>
        /// Converts a day entry into display strings. With null data it shows zero placeholders.
        /// </summary>
        private void UpdateAverageData(StatisticDayEntry statisticDayData)
        {
            if (statisticDayData != null)
            {
                // NaN becomes 0 so Convert.ToInt32 below receives a number it can convert.
                var overallAverageOfficeFitness = float.IsNaN(statisticDayData.OverallAverageOfficeFitness) ? 0 : statisticDayData.OverallAverageOfficeFitness;

                FinishedChallengesDaily = statisticDayData.FinishedChallenges;
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // neighbour: 72.5 gives "72%" and 73.5 gives "74%".
                HighestOfficeFitnessDaily = string.Format("{0}%", Convert.ToInt32(statisticDayData.HighestOfficeFitness));
                HighestOfficeFitnessTimeDaily = string.Format("{0} {1}", Resx.AppResources.StatisticsEvaluationAtText, statisticDayData.HighestOfficeFitnessTime.ToString("HH:mm"));
                OverallAverageOfficeFitnessDaily = string.Format("{0}%", Convert.ToInt32(overallAverageOfficeFitness));
                // The TimeSpan "hh" format is the hours component only, so a wearing time of 1 day
                // 2 h 5 min would show "02:05".
                WearingTimeDaily = statisticDayData.WearingTime.ToString("hh\\:mm");
            }
            else
            {
                HighestOfficeFitnessDaily = "0%";
                HighestOfficeFitnessTimeDaily = $"{Resx.AppResources.StatisticsEvaluationAtText} 00:00";
                OverallAverageOfficeFitnessDaily = "0%";
                WearingTimeDaily = "00:00";
            }
        }

        /// <summary>
        /// latestDate is the week's start day. Data is requested for the week's last day (start +
        /// 6), and the axis runs from the day before the start to seven days after it. For a Monday
        /// start, that is the preceding Sunday through the following Monday, one label per day.
        /// </summary>
        private void InitRepresentedWeek(DateTime latestDate)
        {
            var statisticWeekData = ViewModel?.GetStatisticOfWeek(latestDate.AddDays(6));

            DateTimeAxis primaryAxis = new DateTimeAxis
            {
                ShowMajorGridLines = false,
                ShowMinorGridLines = false,
                IntervalType = DateTimeIntervalType.Days,
                LabelStyle = new ChartAxisLabelStyle
                {
                    LabelFormat = "dd/MM/yyyy",
                    TextColor = Color.White,
                },
                AxisLineStyle = new ChartLineStyle
                {
                    StrokeColor = Color.White,
                    StrokeWidth = 1,
                },
                MajorTickStyle = new ChartAxisTickStyle
                {
                    StrokeColor = Color.Transparent
                },
                Interval = 1,
                Minimum = latestDate.AddDays(-1),
                Maximum = latestDate.AddDays(7)
            };
            WeekChart.PrimaryAxis = primaryAxis;
            // A new axis object is created on every call, so this handler is attached once per
            // axis. It turns each date label into a day initial.
            WeekChart.PrimaryAxis.LabelCreated += PrimaryAxis_LabelCreated;
            NumericalAxis secondaryAxis = new NumericalAxis()
            {
                Maximum = 100,
                Interval = 25,
                IsVisible = false,
                ShowMajorGridLines = (Device.RuntimePlatform == Device.iOS)
            };
            WeekChart.SecondaryAxis = secondaryAxis;
            // Negative padding pulls the week chart outward: -45/-55 on Android, -15 elsewhere.
            Thickness chartPadding = Device.RuntimePlatform == Device.Android ? new Thickness(-45, 0, -55, 0) : new Thickness(-15, 0, -15, 0);
            WeekChart.ChartPadding = chartPadding;

            UpdateWeekAverageData(statisticWeekData);
        }

        /// <summary>
        /// Converts a week entry into display strings. With null data, only wearing time and the
        /// highest and lowest percentages are reset to zero placeholders.
        /// </summary>
        private void UpdateWeekAverageData(SatisticWeekEntry statisticWeekData)
        {
            if (statisticWeekData == null)
            {
                WearingTimeWeekly = "00:00";
                HighestOfficeFitnessWeekly = "0%";
                LowestOfficeFitnessWeekly = "0%";
            }
            else
            {
                // Day names come from the user's chosen language rather than the device culture.
                CultureInfo culture = new CultureInfo(ViewModel.GetUserLanguage());
                var highestDayName = culture.DateTimeFormat.GetDayName(statisticWeekData.HighestAverageOfficeFitnessTime.DayOfWeek);
                var lowestDayName = culture.DateTimeFormat.GetDayName(statisticWeekData.LowestAverageOfficeFitnessTime.DayOfWeek);

                WearingDaysOfWeek = float.IsNaN(statisticWeekData.ClipWearingTimeInDays) ? 0 : statisticWeekData.ClipWearingTimeInDays;
                // Hours come from TotalHours, so totals over a day are not wrapped: 30 h 15 min
                // shows "30:15".
                WearingTimeWeekly = string.Format("{0:00}:{1:00}", (int)statisticWeekData.ClipWearingTime.TotalHours, statisticWeekData.ClipWearingTime.Minutes);
                HighestOfficeFitnessWeekly = string.Format("{0}%", Convert.ToInt32(statisticWeekData.HighestAverageOfficeFitness));
                // In a custom format string, "/" is replaced by the current culture's date
                // separator. Replace only turns the result into dots when that separator is "/".
                HighestOfficeFitnessDateWeekly = $"{highestDayName}, {statisticWeekData.HighestAverageOfficeFitnessTime.ToString("dd/MM/yyyy").Replace("/", ".")}";
                LowestOfficeFitnessWeekly = string.Format("{0}%", Convert.ToInt32(statisticWeekData.LowestAverageOfficeFitness));
                LowestOfficeFitnessDateWeekly = $"{lowestDayName}, {statisticWeekData.LowestAverageOfficeFitnessTime.ToString("dd/MM/yyyy").Replace("/", ".")}";
            }
        }

        /// <summary>
        /// Turns each week-axis label into the upper-cased first letter of the weekday in the
        /// user's language. For example, a label for a Monday in English becomes "M".
        /// </summary>
        private void PrimaryAxis_LabelCreated(object sender, Syncfusion.SfChart.XForms.ChartAxisLabelEventArgs e)
        {
            var content = e.LabelContent;
            // The label text follows the culture's date separator. "-" or "." is normalized to "/"
            // so ParseExact with the invariant "dd/MM/yyyy" pattern can read it. Any other
            // separator would make ParseExact throw.
            if (content.Contains("-"))
            {
                content = content.Replace("-", "/");
            }
            else if (content.Contains("."))
            {
                content = content.Replace(".", "/");
            }
            DateTime parseResult = DateTime.ParseExact(content, "dd/MM/yyyy", CultureInfo.InvariantCulture);

            DayOfWeek dayOfWeek = parseResult.DayOfWeek;
            // Styling is decided from the parsed weekday before the label text is replaced by the
            // initial.
            SetWeekLabelStyle(ref e, dayOfWeek);

            CultureInfo culture = new CultureInfo(ViewModel.GetUserLanguage());
            e.LabelContent = culture.DateTimeFormat.GetDayName(dayOfWeek).ToString()[0].ToString().ToUpper();
        }

        /// <summary>
        /// Highlights only today's label, and only while the week shown is the current week. The
        /// highlight is a white rounded background with dark text and a language-specific margin.
        /// </summary>
        private void SetWeekLabelStyle(ref ChartAxisLabelEventArgs label, DayOfWeek dayOfWeek)
        {
            if (CurrentWeekStatisticStartDay.Date != DateTime.Now.StartOfWeek(DayOfWeek.Monday).Date)
            {
                return;
            }

            var currentDay = DateTime.Now.DayOfWeek;
            if (dayOfWeek == currentDay)
            {
                label.LabelStyle = new ChartAxisLabelStyle
                {
                    TextColor = Color.FromHex("#313435"),
                    CornerRadius = new ChartCornerRadius(10),
                    BackgroundColor = Color.White,
                    Margin = GetWeekChartLableMargin(dayOfWeek),
                };
            }
        }

        /// <summary>
        /// Maps the user language to the view model's margin helpers. German and Dutch share one
        /// helper, Spanish and French share another, Russian ignores the weekday, and any unlisted
        /// language uses the English margins.
        /// </summary>
        private Thickness GetWeekChartLableMargin(DayOfWeek dayOfWeek)
        {
            switch (ViewModel.GetUserLanguage())
            {
                case "en":
                    return ViewModel.GetWeekChartLableMargin_English(dayOfWeek);
                case "de":
                case "nl":
                    return ViewModel.GetWeekChartLableMargin_DeutschDutch(dayOfWeek);
                case "es":
                case "fr":
                    return ViewModel.GetWeekChartLableMargin_SpanishFrench(dayOfWeek);
                case "it":
                    return ViewModel.GetWeekChartLableMargin_Italian(dayOfWeek);
                case "ru":
                    return ViewModel.GetWeekChartLableMargin_Russian();
                default:
                    return ViewModel.GetWeekChartLableMargin_English(dayOfWeek);
            }
        }

        /// <summary>
        /// Moves back one day or one week. Day mode has no lower bound. The property is updated
        /// first because SetCurrentCurrentStatisticDay and SetCurrentWeekStatisticStartDay read it
        /// to build the title.
        /// </summary>
        private void Handle_PreviousStatisticCommand()
        {
            if (IsDayModeActive)
            {
                var newDate = CurrentStatisticDay.AddDays(-1);

                CurrentStatisticDay = newDate;
                SetCurrentCurrentStatisticDay();
                InitRepresentedDay(newDate);
                // Restores the day chart's horizontal offset to 145 after the axes are rebuilt;
                // the task is not awaited.
                _ = ChartScroll.ScrollToAsync(145, 0, false);
            }
            else
            {
                var newDate = CurrentWeekStatisticStartDay.AddDays(-7);

                CurrentWeekStatisticStartDay = newDate;
                SetCurrentWeekStatisticStartDay();
                InitRepresentedWeek(newDate);
            }
        }

        /// <summary>
        /// Moves forward one day or one week, but never past today or the current week, so the view
        /// cannot show the future.
        /// </summary>
        private void Handle_NextStatisticCommand()
        {
            if (IsDayModeActive)
            {
                // Exact equality works because CurrentStatisticDay always stays at midnight.
                if (CurrentStatisticDay == DateTime.Today)
                {
                    return;
                }

                var newDate = CurrentStatisticDay.AddDays(1);

                CurrentStatisticDay = newDate;
                SetCurrentCurrentStatisticDay();
                InitRepresentedDay(newDate);
                _ = ChartScroll.ScrollToAsync(145, 0, false);
            }
            else
            {
                if (CurrentWeekStatisticStartDay.Date == DateTime.Now.StartOfWeek(DayOfWeek.Monday).Date)
                {
                    return;
                }

                var newDate = CurrentWeekStatisticStartDay.AddDays(7);

                CurrentWeekStatisticStartDay = newDate;
                SetCurrentWeekStatisticStartDay();
                InitRepresentedWeek(newDate);
            }
        }

        /// <summary>
        /// For today, it shows the tab title and hides the next arrow. Any other day shows its date
        /// with dots as separators when the culture separator is "/".
        /// </summary>
        private void SetCurrentCurrentStatisticDay()
        {
            if (CurrentStatisticDay == DateTime.Today)
            {
                CurrentDayTitle.Text = Resx.AppResources.OfficeCoachTabTitle;
                IsNextDayArrowVisible = false;
            }
            else
            {
                CurrentDayTitle.Text = CurrentStatisticDay.Date.ToString("dd/MM/yyyy").Replace("/", ".");
                IsNextDayArrowVisible = true;
            }
        }

        /// <summary>
        /// The title shows the week as "start - end", where end is start + 6 days. The next arrow
        /// is hidden only for the current week.
        /// </summary>
        private void SetCurrentWeekStatisticStartDay()
        {
            IsNextDayArrowVisible = (CurrentWeekStatisticStartDay.Date != DateTime.Now.StartOfWeek(DayOfWeek.Monday).Date);
            CurrentDayTitle.Text = $"{CurrentWeekStatisticStartDay.Date.ToString("dd/MM/yyyy").Replace("/", ".")} - {CurrentWeekStatisticStartDay.AddDays(6).Date.ToString("dd/MM/yyyy").Replace("/", ".")}";
        }

        /// <summary>
        /// Switches visibility and button colours first, then refreshes the title and chart for the
        /// day already selected, so returning to day mode keeps the earlier position.
        /// </summary>
        private void Handle_DayModeCommand()
        {
            SetStatisticViewMode(DetailsStatisticViewMode.Day);
            SetCurrentCurrentStatisticDay();
            InitRepresentedDay(CurrentStatisticDay);
        }

        /// <summary>
        /// Same order as day mode, keeping the previously selected week.
        /// </summary>
        private void Handle_WeekModeCommand()
        {
            SetStatisticViewMode(DetailsStatisticViewMode.Week);
            SetCurrentWeekStatisticStartDay();
            InitRepresentedWeek(CurrentWeekStatisticStartDay);
        }

        /// <summary>
        /// Passes the date shown together with a flag that is true for day mode and false for week
        /// mode. In week mode the date is the week's start day.
        /// </summary>
        private async Task Handle_StatisticFullscreenCommand()
        {
            if (IsDayModeActive)
            {
                await ViewModel.OpenStatisticsFullscreen(CurrentStatisticDay, true);
            }
            else
            {
                await ViewModel.OpenStatisticsFullscreen(CurrentWeekStatisticStartDay, false);
            }
        }

        /// <summary>
        /// The active button is white with black text and the inactive one is dark with white text.
        /// Only the chart for the active mode is visible: ChartScroll holds the day chart and
        /// WeekChart the week chart. Any other mode value changes nothing.
        /// </summary>
        private void SetStatisticViewMode(DetailsStatisticViewMode viewMode)
        {
            if (viewMode == DetailsStatisticViewMode.Day)
            {
                IsDayModeActive = true;
                WeekModeButton.BackgroundColor = Color.FromHex("#313435");
                WeekModeLabel.TextColor = Color.White;
                DayModeButton.BackgroundColor = Color.White;
                DayModeLabel.TextColor = Color.Black;
                WeekChart.IsVisible = false;
                ChartScroll.IsVisible = true;
            }
            else if (viewMode == DetailsStatisticViewMode.Week)
            {
                IsDayModeActive = false;
                DayModeButton.BackgroundColor = Color.FromHex("#313435");
                DayModeLabel.TextColor = Color.White;
                WeekModeButton.BackgroundColor = Color.White;
                WeekModeLabel.TextColor = Color.Black;
                ChartScroll.IsVisible = false;
                WeekChart.IsVisible = true;
            }
        }
    }
}
