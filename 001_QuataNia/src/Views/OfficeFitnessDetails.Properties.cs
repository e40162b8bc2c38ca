/*
 * Registers the bindable properties of the office fitness details page: five commands for the
 * statistic and its modes, flags for syncing, day mode and the next-day arrow, two float values,
 * and the daily and weekly texts for wearing time and highest, lowest or average fitness. Each
 * registration goes through the private Create helper, which makes OfficeFitnessDetails the owner,
 * so values set on the page reach the XAML bindings that point at it.
 */
using System.Reactive;
using QuataNia.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace QuataNia.Views
{
    /// <summary>
    /// The bindable properties behind OfficeFitnessDetails' own properties, which its XAML binds by x:Reference.
    /// The page opens in day mode.
    /// </summary>
    public partial class OfficeFitnessDetails : BasePage<OfficeFitnessDetailsViewModel>
    {
        /// <summary>
        /// Commands default to null, so a control bound to one does nothing until the page sets it.
        /// </summary>
        public static readonly BindableProperty NextStatisticCommandProperty = Create(nameof(NextStatisticCommand), typeof(ReactiveCommand<Unit, Unit>));

        public static readonly BindableProperty PreviousStatisticCommandProperty = Create(nameof(PreviousStatisticCommand), typeof(ReactiveCommand<Unit, Unit>));

        public static readonly BindableProperty DayModeCommandProperty = Create(nameof(DayModeCommand), typeof(ReactiveCommand<Unit, Unit>));

        public static readonly BindableProperty WeekModeCommandProperty = Create(nameof(WeekModeCommand), typeof(ReactiveCommand<Unit, Unit>));

        public static readonly BindableProperty StatisticFullscreenCommandProperty = Create(nameof(StatisticFullscreenCommand), typeof(ReactiveCommand<Unit, Unit>));

        /// <summary>
        /// Starts false, so no synchronizing state shows until it is set.
        /// </summary>
        public static readonly BindableProperty IsDataSynchronizingProperty = Create(nameof(IsDataSynchronizing), typeof(bool), false);

        public static readonly BindableProperty IsDayModeActiveProperty = Create(nameof(IsDayModeActive), typeof(bool), true);

        /// <summary>
        /// Starts false, so the next-day arrow stays hidden until set.
        /// </summary>
        public static readonly BindableProperty IsNextDayArrowVisibleProperty = Create(nameof(IsNextDayArrowVisible), typeof(bool), false);

        /// <summary>
        /// The f suffix keeps the default a float, matching the declared type; a plain 0 would be
        /// an int.
        /// </summary>
        public static readonly BindableProperty FinishedChallengesDailyProperty = Create(nameof(FinishedChallengesDaily), typeof(float), 0f);

        public static readonly BindableProperty WearingDaysOfWeekProperty = Create(nameof(WearingDaysOfWeek), typeof(float), 0f);

        /// <summary>
        /// Text values default to null until the page fills them in.
        /// </summary>
        public static readonly BindableProperty HighestOfficeFitnessDailyProperty = Create(nameof(HighestOfficeFitnessDaily), typeof(string));

        public static readonly BindableProperty HighestOfficeFitnessTimeDailyProperty = Create(nameof(HighestOfficeFitnessTimeDaily), typeof(string));

        public static readonly BindableProperty OverallAverageOfficeFitnessDailyProperty = Create(nameof(OverallAverageOfficeFitnessDaily), typeof(string));

        public static readonly BindableProperty WearingTimeDailyProperty = Create(nameof(WearingTimeDaily), typeof(string));

        public static readonly BindableProperty WearingTimeWeeklyProperty = Create(nameof(WearingTimeWeekly), typeof(string));

        public static readonly BindableProperty HighestOfficeFitnessWeeklyProperty = Create(nameof(HighestOfficeFitnessWeekly), typeof(string));

        public static readonly BindableProperty HighestOfficeFitnessDateWeeklyProperty = Create(nameof(HighestOfficeFitnessDateWeekly), typeof(string));

        public static readonly BindableProperty LowestOfficeFitnessWeeklyProperty = Create(nameof(LowestOfficeFitnessWeekly), typeof(string));

        public static readonly BindableProperty LowestOfficeFitnessDateWeeklyProperty = Create(nameof(LowestOfficeFitnessDateWeekly), typeof(string));

        /// <summary>
        /// Create(nameof(IsDayModeActive), typeof(bool), true) becomes
        /// BindableProperty.Create("IsDayModeActive", typeof(bool), typeof(OfficeFitnessDetails),
        /// true); leaving out defaultValue passes null, which happens here only for command and
        /// string properties.
        /// </summary>
        private static BindableProperty Create(string name, System.Type type, object defaultValue = null) =>
            BindableProperty.Create(name, type, typeof(OfficeFitnessDetails), defaultValue);
    }
}
