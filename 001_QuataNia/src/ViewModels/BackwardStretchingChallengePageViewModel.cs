/*
 * Runs a sensor-guided backward stretching exercise in three phases: a five-second calibration
 * countdown, calibration of the clip, and a 60-second lean-backward phase fed by the clip's
 * backward-stretching position stream. Navigating to the page executes the start command, which
 * resets state and starts a one-second RepeatableTimer, and CountdownFinished runs when that
 * countdown reaches zero. The cancel command, clip disconnection and app sleep all end in
 * StopStretchingBackwardChallenge, which clears the state, stops both timers and navigates back.
 * Leaving the page releases the timers, the position stream and the connection and app-state
 * subscriptions, and the next visit renews them. While the page is shown, a second timer writes a
 * fixed command to the clip's Bluetooth characteristic on a four-minute interval.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using QuataNia.Bluetooth;
using QuataNia.Common;
using QuataNia.Common.Constants;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Enums.Cards;
using QuataNia.Extensions;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;
using QuataNia.Services.Supplements.Activity;
using QuataNia.Services.Impl.Firebase;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;
using Realms;
using System.Linq;
using System.Collections.Generic;

namespace QuataNia.ViewModels
{
    public class BackwardStretchingChallengePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Used as the CardName when looking up the OfficeCoachCard and as the primary key of the
        /// ExerciseListItem, so both records must share this value.
        /// </summary>
        const string ModelName = "backwardStretchingChallengeCard";


        private readonly IClipService _clipService;
        private readonly IDataService _dataService;
        private readonly IInfrastructureMessageService _infrastructureMessageService;

        /// <summary>
        /// Resolved from the Xamarin.Forms DependencyService on each access, and callers use ?. so
        /// that without a registration the keep-screen-on calls are skipped.
        /// </summary>
        private IWindowService WindowService => DependencyService.Get<IWindowService>();
        private IAppState _appState;
        private IDisposable _clipConnectionSubscription;
        private IDisposable _appStateSubscription;

        [Reactive] public CountdownMode CurrentCountdownMode { get; set; }

        [Reactive] public TimeSpan CountdownTime { get; set; }

        [Reactive] public bool IsCountdownActive { get; set; }

        [Reactive] public CommonChallengeMode CurrentStretchingBackwardChallengeMode { get; set; }

        /// <summary>
        /// Ticks once a second during the calibration countdown and is null whenever no countdown
        /// runs, which StartCountdownTimer relies on to avoid creating a second timer.
        /// </summary>
        private RepeatableTimer countdownTimer;

        /// <summary>
        /// Lives from WhenNavigatedTo until the challenge ends or the page is left, calling
        /// ResetClipNotifications on each tick.
        /// </summary>
        private RepeatableTimer keepNotificaitonsEnabledTimer;

        /// <summary>
        /// Hex text that FromHexString turns into bytes before it is written to the clip
        /// characteristic.
        /// </summary>
        const string ResetNotificationTimerCommand = "100C01";

        [Reactive] public ReactiveCommand<object, Unit> StretchingBackwardChallengeCommand { get; set; }

        [Reactive] public ReactiveCommand<Unit, Unit> CancelChallengeCommand { get; set; }

        [Reactive] public bool IsStretchingBackwardChallengeStarted { get; set; }

        [Reactive] public bool IsStretchingBackwardChallengeCalibrated { get; set; }

        [Reactive] public BackMobilisationCoachMode CoachBackMobilisationMode { get; set; }
        [Reactive] public bool IsClipConnected { get; set; }

        [Reactive] public OfficeCoachCard Model { get; set; }
        [Reactive] public ExerciseListItem ExerciseModel { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> SetFavoriteCommand { get; set; }
        [Reactive] public string NavBarTitle { get; set; }
        [Reactive] public float NavBarCountdownProgress { get; set; }
        [Reactive] public List<ChallengeHint> HintsList { get; set; }

        public BackwardStretchingChallengePageViewModel(IClipService clipService,
            IDataService dataService, IInfrastructureMessageService infrastructureMessageService)
        {
            _clipService = clipService;
            _dataService = dataService;
            _infrastructureMessageService = infrastructureMessageService;

            // The running Application must implement IAppState, or this cast throws
            // InvalidCastException and the constructor fails.
            _appState = (IAppState)Application.Current;

            // These subscriptions are disposed when the page is left and renewed when it is shown
            // again.
            _clipConnectionSubscription = _clipService.ClipConnectionStatusChanged.Subscribe(OnClipConnectionStatusChanged);
            _appStateSubscription = _appState.WhenAppStateChanged.Subscribe(OnAppStateChanged);

            // Takes a boxed ChallengeCommandType, so the view can send start, finished and
            // cancelled through one command.
            StretchingBackwardChallengeCommand = ReactiveCommand.Create<object>(OnStretchingBackwardChallengeCommand);

            CancelChallengeCommand = ReactiveCommand.Create(StopStretchingBackwardChallenge);

            NavBarTitle = AppResources.СountdownCalibrationСardTitle;
            CountdownTime = TimeSpan.FromSeconds(5);
            CurrentCountdownMode = CountdownMode.Calibration;
            // FirstOrDefault leaves Model null when no card with this name is stored.
            Model = _dataService.GetInstance().All<OfficeCoachCard>().FirstOrDefault(x => x.CardName == ModelName);
            HintsList = new List<ChallengeHint>();
            HintsList.Add(new ChallengeHint { Number = "1", Text = AppResources.LeaningBackwardChallengeHint1 });

            // Realm's Find looks the item up by primary key and returns null when no such item
            // exists.
            ExerciseModel = _dataService.GetInstance().Find<ExerciseListItem>(ModelName);
            SetFavoriteCommand = ReactiveCommand.Create(SetFavorite);
        }

        private void SetFavorite()
        {
            // Managed Realm objects can only be changed inside a write transaction, so the toggle
            // runs in the item's own Realm.
            ExerciseModel.Realm.Write(() =>
            {
                ExerciseModel.IsFavorite = !ExerciseModel.IsFavorite;
            });
        }

        private void OnClipConnectionStatusChanged(bool isConnected)
        {
            IsClipConnected = isConnected;

            // Losing the clip connection mid-exercise ends the challenge and leaves the page.
            if (!isConnected)
            {
                StopStretchingBackwardChallenge();
            }
        }

        private void OnAppStateChanged(AppState state)
        {
            // Only Sleep ends the challenge; all other app states are ignored.
            if (state == AppState.Sleep)
            {
                StopStretchingBackwardChallenge();
            }
        }

        /// <summary>
        /// Resets to the calibration phase with a five-second countdown whose timer first fires
        /// after a one-second delay.
        /// </summary>
        private void InitStretchingBackwardChallenge()
        {
            IsStretchingBackwardChallengeStarted = true;
            IsCountdownActive = true;
            CurrentCountdownMode = CountdownMode.Calibration;
            CoachBackMobilisationMode = BackMobilisationCoachMode.Calibrating;
            CountdownTime = TimeSpan.FromSeconds(5);
            StartCountdownTimer(TimeSpan.FromSeconds(1));
        }

        private void StopStretchingBackwardChallenge()
        {
            // Ends the clip's position stream before the challenge flags and timers are cleared.
            _clipService.UnsubscribeBackwardStretchingPosition();

            IsStretchingBackwardChallengeStarted = false;
            IsCountdownActive = false;
            IsStretchingBackwardChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = false;
            CurrentCountdownMode = CountdownMode.Inactive;
            DisposeCountdownTimer();
            DisposeTimer(ref keepNotificaitonsEnabledTimer);

            NavigationService.GoBack(null, true).Subscribe();
        }

        public void FinishStretchingBackwardChallenge()
        {
            // Reports a successful sensor exercise, tagged as a backward bend, to Firebase
            // Analytics, then resets most of the same state as StopStretchingBackwardChallenge;
            // the position stream is unsubscribed later by WhenNavigatedFrom.
            var attributes = new Dictionary<string, string> {
            { AnalyticsEventId.Environment.NorbeTiaParam, AnalyticsEventId.Exercise.SensorExcerciseParam.Backwardbend  }
        };
            CrossFirebaseAnalytics.Current.SendEvent(QuataNia.Common.Enums.AnalyticsEventId.Exercise.SensorExerciseSuccessful, attributes);
            IsStretchingBackwardChallengeStarted = false;
            IsStretchingBackwardChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = false;
            CurrentCountdownMode = CountdownMode.Inactive;
            DisposeCountdownTimer();
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            NavigationService.GoBack(null, true).Subscribe();
        }

        private void OnStretchingBackwardChallengeCommand(object commandType)
        {
            // Unboxing cast: a null argument or one that is not a ChallengeCommandType throws, and
            // enum values other than the three handled below do nothing.
            var type = (ChallengeCommandType)commandType;

            if (type == ChallengeCommandType.finished)
            {
                OnStretchingForwardChallengeCompleted();
                return;
            }

            if (type == ChallengeCommandType.cancelled)
            {
                StopStretchingBackwardChallenge();
                return;
            }

            // IsChallengeInProgress is set only after InitStretchingBackwardChallenge has reset
            // the mode and started the countdown.
            if (type == ChallengeCommandType.start)
            {
                CurrentStretchingBackwardChallengeMode = CommonChallengeMode.ActiveChallenge;
                IsStretchingBackwardChallengeCalibrated = false;
                InitStretchingBackwardChallenge();
                _clipService.IsChallengeInProgress = true;
                return;
            }
        }

        /// <summary>
        /// Handles the finished command by switching to the result mode and stopping position
        /// updates, without navigating; FinishStretchingBackwardChallenge or leaving the page does
        /// the rest.
        /// </summary>
        private void OnStretchingForwardChallengeCompleted()
        {
            CurrentStretchingBackwardChallengeMode = CommonChallengeMode.FinishResult;
            IsStretchingBackwardChallengeCalibrated = false;
            IsCountdownActive = false;
            _clipService.UnsubscribeBackwardStretchingPosition();
        }

        private void StartCountdownTimer(TimeSpan startDelay)
        {
            // A running timer is kept as it is, so repeated calls never stack timers; a restart
            // only resets CountdownTime, and the existing timer goes on counting it down.
            if (countdownTimer == null)
            {
                countdownTimer = new RepeatableTimer(TimeSpan.FromSeconds(1), startDelay, () =>
                {
                    var time = CountdownTime;

                    // Starting from 5 seconds, the ticks produce 4, 3, 2, 1 and 0, and the sixth
                    // tick sees zero, stops the timer and calls CountdownFinished; the (int) cast
                    // also treats any fraction below one second as zero.
                    if ((int)time.TotalSeconds == 0)
                    {
                        DisposeCountdownTimer();
                        CountdownFinished();
                    }

                    // Keeps the countdown from going negative: on the zero tick this is skipped.
                    if (time.TotalSeconds > 0)
                    {
                        CountdownTime = time.Subtract(TimeSpan.FromSeconds(1));
                    }
                });
            }
        }

        private async void CountdownFinished()
        {
            // Only the calibration countdown has a follow-up; in any other mode, reaching zero
            // just leaves the timer stopped.
            if (CurrentCountdownMode == CountdownMode.Calibration)
            {
                _clipService?.CalibrateClip();

                // Half-second pause between calibrating the clip and switching to the
                // lean-backward phase; because the method is async void, the tick callback does
                // not wait for it.
                await Task.Delay(500);

                CurrentCountdownMode = CountdownMode.Inactive;
                CurrentStretchingBackwardChallengeMode = CommonChallengeMode.Calibrated;
                CoachBackMobilisationMode = BackMobilisationCoachMode.LeanBackward;
                IsStretchingBackwardChallengeCalibrated = true;
                IsCountdownActive = false;
                NavBarTitle = AppResources.StretchingHipFlexor;
                // Sixty seconds shown for the lean-backward phase, matching the 60 passed to the
                // position subscription below.
                CountdownTime = TimeSpan.FromSeconds(60);
                _clipService?.SubscribeBackwardStretchingPosition(60);
            }
        }

        private void DisposeCountdownTimer()
        {
            countdownTimer?.StopTimer();
            countdownTimer = null;
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // A MessageExpire parameter forces the current infrastructure message to expire and
            // pushes the message with id 0 to the coach message stream.
            if (parameters != null && parameters.ContainsKey("MessageExpire"))
            {
                _infrastructureMessageService.ForceMessageExpiration();
                _clipService.CoachMessageChanged.OnNext(_infrastructureMessageService.GetCurrentMessageById(0));
            }

            WindowService?.KeepScreenOn(true);

            // Both subscriptions are null after WhenNavigatedFrom; on the first visit the null
            // checks keep the constructor's subscriptions from being made twice.
            if (_clipConnectionSubscription == null)
                _clipConnectionSubscription = _clipService.ClipConnectionStatusChanged.Subscribe(OnClipConnectionStatusChanged);
            if (_appStateSubscription == null)
                _appStateSubscription = _appState.WhenAppStateChanged.Subscribe(OnAppStateChanged);

            // Executing start here means every visit begins with a fresh calibration countdown.
            StretchingBackwardChallengeCommand.Execute(ChallengeCommandType.start).Subscribe();

            RequestCardsNotifyTimer();

            return base.WhenNavigatedTo(parameters);
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            // Leaving the page by any route clears the in-progress flag, releases the screen,
            // stops both timers and position updates, and drops both event subscriptions, so a
            // hidden page no longer reacts to a disconnect or to sleep.
            _clipService.IsChallengeInProgress = false;
            WindowService?.KeepScreenOn(false);
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            DisposeCountdownTimer();
            _clipService.UnsubscribeBackwardStretchingPosition();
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
                // Zero start delay and a four-minute interval; the null check keeps a single timer
                // per visit.
                keepNotificaitonsEnabledTimer = new RepeatableTimer(TimeSpan.FromMinutes(4), TimeSpan.Zero, () =>
                {
                    ResetClipNotifications();
                });
            }
        }

        public void ResetClipNotifications()
        {
            try
            {
                // When no characteristic is available, nothing is written.
                BluetoothConnector.Instance.ClipCharacteristic?.Write(ResetNotificationTimerCommand.FromHexString());
            }
            catch (Exception exception)
            {
                // Failures are logged to Crashlytics and swallowed, so a failed write does not
                // escape the timer callback.
                CrossFirebaseCrashlytics.Current.LogException(exception);
            }
        }

        private void DisposeTimer(ref RepeatableTimer timer)
        {
            // ref lets this clear the caller's own field, and RequestCardsNotifyTimer needs that
            // null to create a new timer on the next visit.
            timer?.StopTimer();
            timer = null;
        }
    }
}
