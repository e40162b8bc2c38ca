/*
 * Shows the clip's state, coach message, day KPIs and biofeedback switch on the office tab.
 * Streams from the clip service are moved to the main thread and written into reactive properties.
 * Arrival subscribes the clip's cards and follows the "kpi" card's four counters through a serial
 * subscription. Leaving drops that subscription, then unsubscribes the cards. The biofeedback
 * switch and the mode buttons both go through SetBiofeedback, while modes reported by the clip
 * come back through ShowBiofeedback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Plugin.Settings;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Impl;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModel;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The office tab: the clip's state in the header, the coach message with its button, the day's KPIs from the
    /// clip's counters card (kept live while the tab is shown), the biofeedback choice and the KPI detail pages.
    /// </summary>
    public class OfficeCoachCardsPageViewModel : BaseViewModel
    {
        private readonly IClipService _clipService;
        private readonly IInfrastructureMessageService _messageService;
        /// <summary>
        /// Holds at most one subscription to the KPI card: assigning a new one disposes the old,
        /// and assigning null disposes the current one.
        /// </summary>
        private readonly SerialDisposable _kpiCard = new SerialDisposable();
        /// <summary>
        /// The last mode other than Off, which turning the switch back on restores; it is Posture
        /// until the clip reports an active mode.
        /// </summary>
        private BioFeedbackMode _chosenMode = Enums.BioFeedbackMode.Posture;

        public OfficeCoachCardsPageViewModel(IClipService clipService, IInfrastructureMessageService messageService, IConnector connector)
        {
            _clipService = clipService;
            _messageService = messageService;
            // Both connection flags start from the connector, so the header is right before any
            // connection event arrives.
            IsClipConnected = ClipImageStatus = connector.IsDeviceConnected;

            // Each clip stream is moved to the main thread before it writes a bound property.
            clipService.ClipConnectionStatusChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(connected => IsClipConnected = ClipImageStatus = connected);
            clipService.BatteryStatusState.ObserveOn(RxApp.MainThreadScheduler).Subscribe(battery => ClipBatteryStatus = battery);
            // ShowBiofeedback also sets IsBiofeedbackOn to match the reported mode, so the filter
            // below finds no difference and nothing is sent back to the clip.
            clipService.BiofeedbackMode.ObserveOn(RxApp.MainThreadScheduler).Subscribe(ShowBiofeedback);
            // The switch turns the feedback off, or on again in the mode chosen last.
            this.WhenAnyValue(x => x.IsBiofeedbackOn).Skip(1)
                .Where(on => on != (BiofeedbackMode != Enums.BioFeedbackMode.Off))
                .Subscribe(on => SetBiofeedback(on ? _chosenMode : Enums.BioFeedbackMode.Off));
            clipService.CoachButtonActionChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(command => CoachButtonAction = command);
            clipService.CoachMessageChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(ShowMessage);

            CalibrationCommand = messageService.InfrastructureMessageCommands.OpenCalibrationPopupCommand;
            // The parameter must be a member name of BioFeedbackMode, such as "Motion"; any other
            // text makes Enum.Parse throw inside the command.
            SetBiofeedbackCommand = ReactiveCommand.Create<string>(mode => SetBiofeedback(Enum.Parse<BioFeedbackMode>(mode)));
            BiofeedbackDetailsCommand = NavigateCommand<BiofeedbackDetailsViewModel>();
            // The three properties hold one command instance, so they share its executing state.
            GoToPostureDetailsCommand = UprightPeriodsDetailsCommand = LeanbacksDetailsCommand = NavigateCommand<UprightPhasesDetailsViewModel>();
            GoToMovementsDetailsCommand = NavigateCommand<NorbetiaDetailsViewModel>();
            StatisticsCommand = NavigateCommand<OfficeFitnessDetailsViewModel>();
            // The analytics event is sent on each execution, before the navigation starts.
            GoToSettingsPage = ReactiveCommand.CreateFromObservable(() =>
            {
                CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Office.OfficeInteraction.GearWheel);
                return NavigationService.Navigate<ProfilePageViewModel>();
            });
            GoToClipSettingsCommand = ReactiveCommand.CreateFromObservable(() =>
            {
                CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Office.OfficeInteraction.ClipPicture);
                return NavigationService.Navigate<ClipSettingsPageViewModel>();
            });
        }

        /// <summary>
        /// One instance for the page's lifetime; ShowKpis overwrites its counts in place.
        /// </summary>
        public AllKpiViewModel AllKpi { get; } = new AllKpiViewModel();

        [Reactive] public bool IsClipConnected { get; set; }

        [Reactive] public short ClipBatteryStatus { get; set; }

        /// <summary>
        /// Read again on each shown message; true while the setting was never stored.
        /// </summary>
        [Reactive] public bool IsCalibrationRequired { get; set; }

        /// <summary>
        /// Share of the day's four goals reached, 0 to 100.
        /// </summary>
        [Reactive] public double DayProgress { get; set; }

        /// <summary>
        /// The mode last reported by the clip; SetBiofeedback does not change it directly.
        /// </summary>
        [Reactive] public BioFeedbackMode BiofeedbackMode { get; set; }

        [Reactive] public bool IsBiofeedbackOn { get; set; }

        [Reactive] public string BiofeedbackModeText { get; set; }

        /// <summary>
        /// The day's movements against the sitting counts (upright and lean-back).
        /// </summary>
        [Reactive] public PieChartInfo MotionPieChart { get; set; }

        [Reactive] public string CoachMessage { get; set; }

        [Reactive] public bool CoachButtonActionNeeded { get; set; }

        [Reactive] public string CoachButtonActionText { get; set; }

        [Reactive] public string CoachImage { get; set; }

        /// <summary>
        /// Null when the message service has no command for the current message.
        /// </summary>
        [Reactive] public ReactiveCommand<Unit, Unit> CoachButtonAction { get; set; }

        /// <summary>
        /// Always set together with IsClipConnected.
        /// </summary>
        [Reactive] public bool ClipImageStatus { get; set; }

        public ReactiveCommand<Unit, Unit> CalibrationCommand { get; }

        public ReactiveCommand<string, Unit> SetBiofeedbackCommand { get; }

        public ReactiveCommand<Unit, Unit> BiofeedbackDetailsCommand { get; }

        public ReactiveCommand<Unit, Unit> GoToPostureDetailsCommand { get; }

        public ReactiveCommand<Unit, Unit> GoToMovementsDetailsCommand { get; }

        public ReactiveCommand<Unit, Unit> UprightPeriodsDetailsCommand { get; }

        public ReactiveCommand<Unit, Unit> LeanbacksDetailsCommand { get; }

        public ReactiveCommand<Unit, Unit> StatisticsCommand { get; }

        public ReactiveCommand<Unit, Unit> GoToSettingsPage { get; }

        public ReactiveCommand<Unit, Unit> GoToClipSettingsCommand { get; }

        /// <summary>
        /// On arrival the counters card is subscribed (until the app sleeps or the tab is left) and followed.
        /// </summary>
        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Office.OfficePage);
            // Cards are subscribed before the active cards are read, so the "kpi" card can be
            // found below.
            _clipService.SubscribeCards(true);
            // Null when no active card has the type "kpi"; the assignment below then clears any
            // earlier subscription and the KPIs keep their last values.
            var card = _clipService.GetActiveCards().FirstOrDefault(c => c.CardType == "kpi");
            // WhenAnyValue emits the current counts at once, so the KPIs show immediately and
            // again whenever any of the four counts changes.
            _kpiCard.Disposable = card?.WhenAnyValue(c => c.UprightCount, c => c.LeanbackCount, c => c.StepCount, c => c.MovementCount)
                .Subscribe(_ => ShowKpis(card));
            // The message service publishes only changes: the message shown now is asked for.
            var message = _messageService.GetCurrentCoachMessage();
            ShowMessage(message);
            // The button's command comes from the same lookup that ShowMessage uses to decide
            // whether the button is shown.
            CoachButtonAction = _messageService.InfrastructureMessageCommands.GetCommandForMessage(message);
            _messageService.UpdateInfrastuctureMessage();
            return base.WhenNavigatedTo(parameters);
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            // The card subscription is dropped before the cards are unsubscribed, so ShowKpis does
            // not run after leaving.
            _kpiCard.Disposable = null;
            _clipService.UnSubscribeCards();
            return base.WhenNavigatedFrom(parameters);
        }

        private void ShowKpis(OfficeCoachCard card)
        {
            AllKpi.UprightCount = card.UprightCount;
            AllKpi.LeanbackCount = card.LeanbackCount;
            AllKpi.StepCount = card.StepCount;
            AllKpi.MovementCount = card.MovementCount;
            // Average of three shares, each capped at 100: upright at half its goal, steps past
            // theirs and no movements give (50 + 100 + 0) / 3 ≈ 50.
            DayProgress = (Share(card.UprightCount, InfrastructureMessageService.UprightGoal)
                + Share(card.StepCount, InfrastructureMessageService.StepsGoal)
                + Share(card.MovementCount, InfrastructureMessageService.MovementsGoal)) / 3;
            // Two slices: movements against all sitting (upright plus lean-back); 20 movements
            // with 30 upright and 10 lean-backs give 20 against 40.
            MotionPieChart = new PieChartInfo
            {
                Items = new List<PieChartItem>
                {
                    new PieChartItem { Value = card.MovementCount, Legend = AppResources.Movements, Color = "#049CAF" },
                    new PieChartItem { Value = card.UprightCount + card.LeanbackCount, Legend = AppResources.SittingPosture, Color = "#313435" },
                },
            };
        }

        /// <summary>
        /// Caps the value at the goal, so a goal of 100 gives 25 for 25 and 100 for 150.
        /// </summary>
        private static double Share(int value, int goal) => Math.Min(value, goal) * 100.0 / goal;

        /// <summary>
        /// A null message clears the texts and image and hides the button.
        /// </summary>
        private void ShowMessage(CoachMessage message)
        {
            // The clip service keeps the message shown now.
            _clipService.CurrentMessage = message;
            IsCalibrationRequired = CrossSettings.Current.GetValueOrDefault(DataKey.IsClipCalibrationFirstTime, true);
            CoachMessage = message?.Text;
            CoachButtonActionText = message?.ButtonText;
            // The button shows only when the message asks for one and a command exists for it.
            CoachButtonActionNeeded = message?.IsButtonNeeded == true && _messageService.InfrastructureMessageCommands.GetCommandForMessage(message) != null;
            CoachImage = message?.Image;
        }

        private void ShowBiofeedback(BioFeedbackMode mode)
        {
            BiofeedbackMode = mode;
            // Only modes other than Off are remembered, so the switch can restore the last of
            // them.
            IsBiofeedbackOn = mode != Enums.BioFeedbackMode.Off;
            if (IsBiofeedbackOn)
                _chosenMode = mode;
            // Off also shows the posture text; only Motion shows the motion text.
            BiofeedbackModeText = mode == Enums.BioFeedbackMode.Motion ? AppResources.MotionFeedback : AppResources.PostureFeedback;
        }

        /// <summary>
        /// Posture feedback vibrates after an hour of sitting without being upright.
        /// </summary>
        private void SetBiofeedback(BioFeedbackMode mode)
        {
            // The mode is sent first; posture then gets its 60-minute upright time.
            _clipService.SetBiofeedbackMode(mode);
            if (mode == Enums.BioFeedbackMode.Posture)
                _clipService.SetFeedbackUprightTime(60);
            // Off, and any mode that is neither Motion nor Posture, is logged with the Off
            // parameter.
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Office.OfficeInteraction.Biofeedback, "mode", mode switch
            {
                Enums.BioFeedbackMode.Motion => AnalyticsEventId.Office.BioFeedbackParam.Motion,
                Enums.BioFeedbackMode.Posture => AnalyticsEventId.Office.BioFeedbackParam.Upright1hour,
                _ => AnalyticsEventId.Office.BioFeedbackParam.Off,
            });
        }

        /// <summary>
        /// Builds a command that navigates to the given view model each time it runs.
        /// </summary>
        private ReactiveCommand<Unit, Unit> NavigateCommand<TViewModel>() where TViewModel : class =>
            ReactiveCommand.CreateFromObservable(() => NavigationService.Navigate<TViewModel>());
    }
}
