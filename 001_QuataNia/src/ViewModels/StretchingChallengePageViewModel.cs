/*
 * Drives a timed clip stretching exercise page. On navigation it starts a five-second calibration
 * countdown, asks the clip to calibrate when the countdown reaches zero, then switches to the
 * exercise view with a 30-second display time and subscribes to clip position updates. Commands
 * carrying ChallengeCommandType values route start, finish and cancel, and a clip disconnection or
 * the app going to sleep cancels the exercise. Cancelling and the public finish method both reset
 * the state flags, stop both timers and navigate back; leaving the page tears down the timers,
 * position tracking and the two event subscriptions, which navigating to the page creates again if
 * they were cleared. While the page is shown, a separate timer keeps writing a fixed command to
 * the clip characteristic every four minutes, and virtual members for the card name, title,
 * analytics value and position subscription let a subclass run the same flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using QuataNia.Bluetooth;
using QuataNia.Common;
using QuataNia.Common.Enums;
using QuataNia.Enums.Cards;
using QuataNia.Extensions;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class StretchingChallengePageViewModel : BaseViewModel
    {
        private readonly IClipService _clipService;
        private readonly IDataService _dataService;
        private readonly IInfrastructureMessageService _infrastructureMessageService;

        /// <summary>
        /// Resolved through DependencyService on every access; callers use ?. so a missing
        /// registration only skips the screen-on call.
        /// </summary>
        private IWindowService WindowService => DependencyService.Get<IWindowService>();

        private IAppState _appState;

        /// <summary>
        /// Null whenever no countdown runs; StartCountdownTimer builds a timer only while this is
        /// null.
        /// </summary>
        private RepeatableTimer countdownTimer;

        /// <summary>
        /// Created in the constructor, disposed and nulled in WhenNavigatedFrom, and recreated in
        /// WhenNavigatedTo only when null, so each instance holds at most one live subscription of
        /// each kind.
        /// </summary>
        private IDisposable _clipConnectionSubscription;

        private IDisposable _appStateSubscription;

        /// <summary>
        /// Read inside the constructor to pick the card and the exercise, so an override runs
        /// before any subclass constructor body and must not depend on state that body sets.
        /// </summary>
        protected virtual string ModelName => "backMobilisationChallenge";

        private RepeatableTimer keepNotificaitonsEnabledTimer;

        /// <summary>
        /// Converted with FromHexString and written to the clip by ResetClipNotifications.
        /// </summary>
        private const string ResetNotificationTimerCommand = "100C01";

        [Reactive]
        public CountdownMode CurrentCountdownMode { get; set; }

        [Reactive]
        public TimeSpan CountdownTime { get; set; }

        [Reactive]
        public bool IsCountdownActive { get; set; }

        [Reactive]
        public BackMobilisationChallengeMode CurrentBackMobilisationChallengeMode { get; set; }

        [Reactive]
        public ReactiveCommand<object, Unit> BackMobilisationChallengeCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> CancelChallengeCommand { get; set; }

        [Reactive]
        public bool IsBackMobilisationChallengeStarted { get; set; }

        [Reactive]
        public bool IsBackMobilisationChallengeCalibrated { get; set; }

        /// <summary>
        /// Computed from two reactive properties rather than stored; it is true only while the clip
        /// is connected and the exercise has not been disabled manually.
        /// </summary>
        public bool IsBackMobilisationChallengeActive => !IsBackMobilisationChallengeDisabledManually && IsClipConnected;

        [Reactive]
        public bool IsBackMobilisationChallengeDisabledManually { get; set; }

        [Reactive]
        public BackMobilisationCoachMode CoachBackMobilisationMode { get; set; }

        [Reactive]
        public bool IsClipConnected { get; set; }

        [Reactive]
        public OfficeCoachCard Model { get; set; }

        [Reactive]
        public ExerciseListItem ExerciseModel { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> SetFavoriteCommand { get; set; }

        [Reactive]
        public string NavBarTitle { get; set; }

        [Reactive]
        public float NavBarCountdownProgress { get; set; }

        [Reactive]
        public List<ChallengeHint> HintsList { get; set; }

        public StretchingChallengePageViewModel(
            IClipService clipService,
            IDataService dataService,
            IInfrastructureMessageService infrastructureMessageService)
        {
            _clipService = clipService;
            _dataService = dataService;
            _infrastructureMessageService = infrastructureMessageService;

            // The running application must implement IAppState, otherwise this cast throws and
            // construction fails.
            _appState = (IAppState)Xamarin.Forms.Application.Current;

            BackMobilisationChallengeCommand = ReactiveCommand.Create<object>(OnBackMobilisationChallengeCommand);
            CancelChallengeCommand = ReactiveCommand.Create(StopBackMobilisationChallenge);

            _clipConnectionSubscription = _clipService.ClipConnectionStatusChanged
                        .Subscribe(OnClipConnectionStatusChanged);

            _appStateSubscription = _appState.WhenAppStateChanged.Subscribe(OnAppStateChanged);

            NavBarTitle = AppResources.СountdownCalibrationСardTitle;
            CountdownTime = TimeSpan.FromSeconds(5);
            CurrentCountdownMode = CountdownMode.Calibration;
            // Model stays null when no stored card has a CardName equal to ModelName.
            Model = _dataService
                .GetInstance()
                .All<OfficeCoachCard>()
                .FirstOrDefault(x => x.CardName == ModelName);

            HintsList = new List<ChallengeHint>();
            HintsList.Add(new ChallengeHint() { Number = "1", Text = AppResources.StretchingChallengeHint1 });
            HintsList.Add(new ChallengeHint() { Number = "2", Text = AppResources.StretchingChallengeHint2 });

            // Looked up with ModelName as its key; SetFavorite relies on this object being found
            // and managed by a Realm.
            ExerciseModel = _dataService.GetInstance().Find<ExerciseListItem>(ModelName);

            SetFavoriteCommand = ReactiveCommand.Create(SetFavorite);
        }

        /// <summary>
        /// The exercise's title once calibrated, its analytics name and the clip position it follows: a lateral
        /// stretch here; the forward bend (LeaningForwardChallengePageViewModel) runs the same way.
        /// </summary>
        protected virtual string ExerciseTitle => AppResources.LateralStretching;

        protected virtual string AnalyticsExerciseParam => AnalyticsEventId.Exercise.SensorExcerciseParam.LeftRightStretch;

        protected virtual void SubscribePosition(int seconds) => _clipService?.SubscribeSidestretchPosition(seconds);

        protected virtual void UnsubscribePosition() => _clipService.UnsubscribeSidestretchPosition();

        /// <summary>
        /// Toggles the flag inside a Realm write transaction, which Realm requires before a managed
        /// object can be changed.
        /// </summary>
        private void SetFavorite()
        {
            ExerciseModel.Realm.Write(() =>
            {
                ExerciseModel.IsFavorite = !ExerciseModel.IsFavorite;
            });
        }

        /// <summary>
        /// Resets the display to five seconds and starts ticking after a one-second delay; if a
        /// countdown timer already exists, StartCountdownTimer keeps it, so only the displayed time
        /// is reset.
        /// </summary>
        private void InitBackMobilisationChallenge()
        {
            IsBackMobilisationChallengeStarted = true;
            IsCountdownActive = true;
            CurrentCountdownMode = CountdownMode.Calibration;
            CoachBackMobilisationMode = BackMobilisationCoachMode.Calibrating;
            NavBarTitle = AppResources.СountdownCalibrationСardTitle;
            CountdownTime = TimeSpan.FromSeconds(5);
            
            StartCountdownTimer(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// The argument is cast directly, so anything that is not a ChallengeCommandType throws,
        /// and values outside the three cases are ignored.
        /// </summary>
        private void OnBackMobilisationChallengeCommand(object commandType)
        {
            switch ((ChallengeCommandType)commandType)
            {
                case ChallengeCommandType.finished:
                    OnBackMobilisationChallengeCompleted();
                    break;
                case ChallengeCommandType.cancelled:
                    StopBackMobilisationChallenge();
                    break;
                case ChallengeCommandType.start:
                    CurrentBackMobilisationChallengeMode = BackMobilisationChallengeMode.ActiveChallenge;
                    IsBackMobilisationChallengeCalibrated = false;
                    InitBackMobilisationChallenge();
                    _clipService.IsChallengeInProgress = true;
                    break;
            }
        }

        /// <summary>
        /// Shows the result state and stops position updates, but leaves the started flag, the
        /// timers and the navigation as they are; FinishBackMobilisationChallenge does that
        /// teardown.
        /// </summary>
        private void OnBackMobilisationChallengeCompleted()
        {
            CurrentBackMobilisationChallengeMode = BackMobilisationChallengeMode.FinishResult;
            IsBackMobilisationChallengeCalibrated = false;
            IsCountdownActive = false;
            UnsubscribePosition();
        }

        /// <summary>
        /// Also runs on a clip disconnection and on app sleep, so it can be reached when no
        /// exercise is in progress; both timer disposals accept null fields.
        /// </summary>
        private void StopBackMobilisationChallenge()
        {
            UnsubscribePosition();
            IsBackMobilisationChallengeStarted = false;
            IsCountdownActive = false;
            IsBackMobilisationChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = false;
            CurrentCountdownMode = CountdownMode.Inactive;
            DisposeCountdownTimer();
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            NavigationService.GoBack(null, true).Subscribe();
        }

        /// <summary>
        /// Sends the success analytics event with AnalyticsExerciseParam, then performs the same
        /// reset and back navigation as StopBackMobilisationChallenge, except that it neither
        /// unsubscribes the position nor clears IsCountdownActive.
        /// </summary>
        public void FinishBackMobilisationChallenge()
        {
            var dict = new Dictionary<string, string>
            {
                { AnalyticsEventId.Environment.NorbeTiaParam, AnalyticsExerciseParam },
            };
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Exercise.SensorExerciseSuccessful, dict);
            IsBackMobilisationChallengeStarted = false;
            IsBackMobilisationChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = false;
            CurrentCountdownMode = CountdownMode.Inactive;
            DisposeCountdownTimer();
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            NavigationService.GoBack(null, true).Subscribe();
        }

        /// <summary>
        /// Each tick reads CountdownTime, then either finishes at zero or subtracts one second.
        /// Example: starting from 5, the ticks show 4, 3, 2, 1 and 0, and the sixth tick finds 0
        /// and calls CountdownFinished.
        /// </summary>
        private void StartCountdownTimer(TimeSpan startDelay)
        {
            if (countdownTimer == null)
            {
                countdownTimer = new RepeatableTimer(TimeSpan.FromSeconds(1), startDelay, () =>
                {
                    var countdownTime = CountdownTime;
                    // The int cast truncates, so any remaining fraction below one second counts as
                    // zero.
                    if ((int)countdownTime.TotalSeconds == 0)
                    {
                        // Disposing the timer before CountdownFinished makes sure the async
                        // handler runs only once for a countdown that reaches zero.
                        DisposeCountdownTimer();
                        CountdownFinished();
                    }

                    // Uses the value read at the start of the tick, so the tick that finishes does
                    // not subtract again; with the whole-second values set here, the time stops at
                    // zero.
                    if (countdownTime.TotalSeconds > 0)
                    {
                        CountdownTime = countdownTime.Subtract(TimeSpan.FromSeconds(1));
                    }
                });
            }
        }

        /// <summary>
        /// Nulling the field lets the next StartCountdownTimer create a fresh timer.
        /// </summary>
        private void DisposeCountdownTimer()
        {
            countdownTimer?.StopTimer();
            countdownTimer = null;
        }

        /// <summary>
        /// Declared async void, so callers do not wait for it; only the calibration countdown has
        /// an action, and other modes do nothing.
        /// </summary>
        private async void CountdownFinished()
        {
            switch (CurrentCountdownMode)
            {
                case CountdownMode.Calibration:
                    _clipService?.CalibrateClip();
                    
                    // The calibrated state and the 30-second display appear half a second after
                    // the calibration request.
                    await Task.Delay(500);
                    CurrentCountdownMode = CountdownMode.Inactive;
                    CurrentBackMobilisationChallengeMode = BackMobilisationChallengeMode.Calibrated;
                    CoachBackMobilisationMode = BackMobilisationCoachMode.StretchRight;
                    IsBackMobilisationChallengeCalibrated = true;
                    IsCountdownActive = false;
                    NavBarTitle = ExerciseTitle;
                    // The 30 second display time matches the 30 passed to
                    // SubscribePosition below. Change both together.
                    CountdownTime = TimeSpan.FromSeconds(30);
                    SubscribePosition(30);
                    break;
            }
        }

        /// <summary>
        /// While subscribed, any disconnect cancels the exercise and navigates back, whether or not
        /// an exercise is running.
        /// </summary>
        private void OnClipConnectionStatusChanged(bool isConnected)
        {
            IsClipConnected = isConnected;

            if (!isConnected)
                StopBackMobilisationChallenge();
        }

        private void OnAppStateChanged(AppState state)
        {
            if (state == AppState.Sleep)
                StopBackMobilisationChallenge();
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // Restores the subscriptions cleared by WhenNavigatedFrom; on the first visit the
            // constructor's subscriptions are kept.
            _clipConnectionSubscription = _clipConnectionSubscription ?? _clipService.ClipConnectionStatusChanged.Subscribe(OnClipConnectionStatusChanged);
            _appStateSubscription = _appStateSubscription ?? _appState.WhenAppStateChanged.Subscribe(OnAppStateChanged);
            if (parameters != null)
            {
                // Only the presence of the key matters; its value is never read.
                if (parameters.ContainsKey("MessageExpire"))
                {
                    _infrastructureMessageService.ForceMessageExpiration();
                    _clipService.CoachMessageChanged.OnNext(_infrastructureMessageService.GetCurrentMessageById(0));
                }
            }
            WindowService?.KeepScreenOn(true);
            // Every visit starts a new calibration countdown; the command's observable is
            // subscribed because a ReactiveCommand executes only when its Execute result is
            // subscribed.
            BackMobilisationChallengeCommand
                .Execute(ChallengeCommandType.start)
                .Subscribe();
            // Creates the keep-alive timer only if none exists, so repeated navigation does not
            // stack timers.
            RequestCardsNotifyTimer();
            return base.WhenNavigatedTo(parameters);
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            // Leaving the page stops the notification keep-alive writes, the countdown timer, the
            // position tracking and the state subscriptions, and releases the screen.
            _clipService.IsChallengeInProgress = false;
            WindowService?.KeepScreenOn(false);
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            DisposeCountdownTimer();
            UnsubscribePosition();
            _clipConnectionSubscription?.Dispose();
            _clipConnectionSubscription = null;
            _appStateSubscription?.Dispose();
            _appStateSubscription = null;
            return base.WhenNavigatedFrom(parameters);
        }

        private void RequestCardsNotifyTimer()
        {
            if (keepNotificaitonsEnabledTimer == null)
            {
                // Given a zero start delay and a four-minute interval.
                keepNotificaitonsEnabledTimer = new RepeatableTimer(TimeSpan.FromMinutes(4), TimeSpan.FromSeconds(0), () =>
                {
                    ResetClipNotifications();
                });
            }
        }

        /// <summary>
        /// Skips the write when there is no clip characteristic; any exception from the conversion
        /// or the write is logged to Crashlytics and not rethrown, so the timer callback never
        /// receives it.
        /// </summary>
        public void ResetClipNotifications()
        {
            try
            {
                BluetoothConnector.Instance.ClipCharacteristic?.Write(ResetNotificationTimerCommand.FromHexString(), null);
            }
            catch (Exception e)
            {
                CrossFirebaseCrashlytics.Current.LogException(e);
            }
        }

        /// <summary>
        /// Taken by ref so that the caller's field itself becomes null and RequestCardsNotifyTimer
        /// can create a new timer on the next visit.
        /// </summary>
        private void DisposeTimer(ref RepeatableTimer timer)
        {
            timer?.StopTimer();
            timer = null;
        }
    }
}
