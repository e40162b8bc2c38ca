using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Impl.Statistic.BL;
using QuataNia.Services.Interfaces;
using QuataNia.Views.Office.OfficeFitness;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The office fitness page: the score slides (today's average office fitness, the clip's state) and the
    /// day/week statistics of the kept event-log entries. Opening it syncs the clip's log; the first opening
    /// explains the statistics in a popup.
    /// </summary>
    public class OfficeFitnessDetailsViewModel : BaseViewModel
    {
        private static readonly string[] Languages = { "en", "de", "nl", "es", "fr", "it", "ru" };

        private readonly IDataService _dataService;
        private readonly IBackgroundService _backgroundService;

        public OfficeFitnessDetailsViewModel(IDataService dataService, IBackgroundService backgroundService, IConnector connector)
        {
            _dataService = dataService;
            _backgroundService = backgroundService;
            IsClipConnected = connector.IsDeviceConnected;
            connector.WhenConnectionChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(args => IsClipConnected = args.IsConnected);
            backgroundService.WhenDataSynchronizing.Where(inSync => !inSync).ObserveOn(RxApp.MainThreadScheduler).Subscribe(_ => ShowToday());
            ShowToday();
        }

        /// <summary>The carousel's slides: the score, the score's ranges.</summary>
        public IList<int> Slides { get; } = new[] { 0, 1 };

        [Reactive] public int? SlidePosition { get; set; } = 0;

        [Reactive] public bool IsClipConnected { get; set; }

        /// <summary>Today's average office fitness, percent.</summary>
        [Reactive] public float FitnessValue { get; set; }

        /// <summary>The chart fills the page (the slides hide) until asked again.</summary>
        [Reactive] public bool IsStatisticsFullscreen { get; set; }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            if (CrossSettings.Current.GetValueOrDefault(DataKey.IsStatisticsOpenedFirstTime, true))
                PopUpNavigationService.ShowPopUp(typeof(StatisticsInfoPopup));
            _backgroundService.ReadLogs();
            return base.WhenNavigatedTo(parameters);
        }

        public StatisticDayEntry GetStatisticOfDay(DateTime day) => StatisticCalculator.Day(Entries(day, day), day);

        /// <summary>The week of seven days ending on lastDay.</summary>
        public SatisticWeekEntry GetStatisticOfWeek(DateTime lastDay) => StatisticCalculator.Week(Entries(lastDay.AddDays(-6), lastDay), lastDay);

        /// <summary>The app's language (two letters, lower case) when the page knows it, else English.</summary>
        public string GetUserLanguage()
        {
            var language = ((Application.Current as IAppState)?.UserLanguage ?? "en").ToLowerInvariant();
            return Languages.Contains(language) ? language : "en";
        }

        // The badge behind today's initial in the week chart: wide initials (M, W) get less margin around them.
        public Thickness GetWeekChartLableMargin_English(DayOfWeek dayOfWeek) => Badge(dayOfWeek, DayOfWeek.Monday, DayOfWeek.Wednesday);

        public Thickness GetWeekChartLableMargin_DeutschDutch(DayOfWeek dayOfWeek) => Badge(dayOfWeek, DayOfWeek.Monday, DayOfWeek.Wednesday);

        public Thickness GetWeekChartLableMargin_SpanishFrench(DayOfWeek dayOfWeek) => Badge(dayOfWeek, DayOfWeek.Tuesday, DayOfWeek.Wednesday);

        public Thickness GetWeekChartLableMargin_Italian(DayOfWeek dayOfWeek) => Badge(dayOfWeek, DayOfWeek.Tuesday, DayOfWeek.Wednesday);

        public Thickness GetWeekChartLableMargin_Russian() => new Thickness(5, 2);

        /// <summary>
        /// The page keeps the shown day (isDay) or week; fullscreen only gives the chart the page.
        /// </summary>
        public Task OpenStatisticsFullscreen(DateTime shownDate, bool isDay)
        {
            IsStatisticsFullscreen = !IsStatisticsFullscreen;
            return Task.CompletedTask;
        }

        private static Thickness Badge(DayOfWeek dayOfWeek, params DayOfWeek[] wide) => new Thickness(wide.Contains(dayOfWeek) ? 3 : 6, 2);

        private void ShowToday()
        {
            var average = GetStatisticOfDay(DateTime.Today).OverallAverageOfficeFitness;
            FitnessValue = float.IsNaN(average) ? 0 : average;
        }

        private List<StatisticItemTenMinuteRawEntry> Entries(DateTime firstDay, DateTime lastDay) =>
            _dataService.GetInstance().All<StatisticItemTenMinuteRawEntry>().ToList()
                .Where(e => e.Date.LocalDateTime.Date >= firstDay.Date && e.Date.LocalDateTime.Date <= lastDay.Date).ToList();
    }
}
