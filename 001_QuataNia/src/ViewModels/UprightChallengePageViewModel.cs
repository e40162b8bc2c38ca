/*
 * Runs a timed posture challenge with a clip device, from calibration through a live countdown to
 * a result screen. Navigating in with a boxed int "challengeTime" in minutes starts a five-second
 * calibration countdown. When that reaches zero, the clip is calibrated, the same countdown is
 * reloaded with the challenge length, and clip position updates are subscribed. When it reaches
 * zero again, the result is shown until the finish command navigates back. A clip disconnect, app
 * sleep or cancel tears the challenge down and navigates back. Both timers and both subscriptions
 * live in fields that teardown methods stop and null, so later calls can recreate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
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
    public class UprightChallengePageViewModel : BaseViewModel
    {
        private readonly IClipService _clipService;
        private readonly IDataService _dataService;
        /// <summary>
        /// Resolved on every access; every caller uses ?. so a missing registration only skips the
        /// keep-screen-on calls.
        /// </summary>
        private IWindowService WindowService => DependencyService.Get<IWindowService>();
        private readonly IInfrastructureMessageService _infrastructureMessageService;
        /// <summary>
        /// Taken from Application.Current by a cast, which throws InvalidCastException if the
        /// running application does not implement IAppState.
        /// </summary>
        private IAppState _appState;
        /// <summary>
        /// Both subscriptions are set to null in WhenNavigatedFrom, which tells WhenNavigatedTo to
        /// subscribe again on the next visit.
        /// </summary>
        private IDisposable _clipConnectionSubscription;
        private IDisposable _appStateSubscription;


        /// <summary>
        /// Chooses what CountdownFinished does when CountdownTime reaches zero: Calibration moves
        /// on to the challenge, and PostureChallenge shows the result.
        /// </summary>
        [Reactive] public CountdownMode CurrentCountdownMode { get; set; }

        /// <summary>
        /// Shared by both phases and lowered one second per timer tick.
        /// </summary>
        [Reactive] public TimeSpan CountdownTime { get; set; }

        [Reactive] public bool IsCountdownActive { get; set; }

        [Reactive] public PostureChallengeMode CurrentPostureChallengeMode { get; set; }

        [Reactive] public ReactiveCommand<object, Unit> PostureChallengeCommand { get; set; }

        [Reactive] public ReactiveCommand<Unit, Unit> CancelChallengeCommand { get; set; }

        [Reactive] public ReactiveCommand<Unit, Unit> FinishPostureChallengeCommand { get; set; }

        [Reactive] public bool IsPostureChallengeStarted { get; set; }
        [Reactive] public bool IsPostureChallengeCalibrated { get; set; }
        [Reactive] public TimeSpan PostureChallengeTime { get; set; }
        [Reactive] public string PostureChallengeCoachMessage { get; set; }

        [Reactive] public bool IsClipConnected { get; set; }


        [Reactive] public OfficeCoachCard Model { get; set; }
        [Reactive] public ExerciseListItem ExerciseModel { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> SetFavoriteCommand { get; set; }
        /// <summary>
        /// Used both as the card's CardName filter and as the key passed to Realm's Find for the
        /// exercise entry.
        /// </summary>
        private const string ModelName = "postureChallenge";

        [Reactive] public string NavBarTitle { get; set; }
        [Reactive] public float NavBarCountdownProgress { get; set; }


        [Reactive] public List<ChallengeHint> HintsList { get; set; }

        public UprightChallengePageViewModel(IClipService clipService,
            IDataService dataService,
            IInfrastructureMessageService infrastructureMessageService
        ) {
            _clipService = clipService;
            _dataService = dataService;
            _infrastructureMessageService = infrastructureMessageService;
            _appState = (IAppState) Application.Current;
            PostureChallengeCommand = ReactiveCommand.Create<object>(OnPostureChallengeCommand);
            CancelChallengeCommand = ReactiveCommand.Create(StopPostureChallenge);
            FinishPostureChallengeCommand = ReactiveCommand.CreateFromTask(FinishPostureChallenge);

            _clipConnectionSubscription = _clipService.ClipConnectionStatusChanged.Subscribe(OnClipConnectionStatusChanged);
            _appStateSubscription = _appState.WhenAppStateChanged.Subscribe(OnAppStateChanged);

            NavBarTitle = AppResources.СountdownCalibrationСardTitle;
            PostureChallengeCoachMessage = AppResources.CoachBackMobilisationCalibrationText;

            CountdownTime = TimeSpan.FromSeconds(5);
            // FirstOrDefault leaves Model null when no card has this name.
            Model = _dataService.GetInstance().All<OfficeCoachCard>()
                .FirstOrDefault(x => x.CardName == ModelName);
            HintsList = new List<ChallengeHint>();

            HintsList.Add(new ChallengeHint()
            {
                Number = "1", Text = AppResources.UprightChallengeHint1
            });
            HintsList.Add(new ChallengeHint()
            {
                Number = "2", Text = AppResources.UprightChallengeHint2
            });

            ExerciseModel = _dataService.GetInstance().Find<ExerciseListItem>(ModelName);
            SetFavoriteCommand = ReactiveCommand.Create(SetFavorite);
        }

        private void SetFavorite()
        {
            // Realm objects can only be changed inside a write transaction, so the toggle runs in
            // Realm.Write.
            ExerciseModel.Realm.Write((() => { ExerciseModel.IsFavorite = !ExerciseModel.IsFavorite; }
            ));
        }

        /// <summary>
        /// The parameter is unboxed with an int cast, so anything other than a boxed int throws
        /// InvalidCastException.
        /// </summary>
        private void OnPostureChallengeCommand(object challengeTime) {
            CurrentPostureChallengeMode = PostureChallengeMode.ActiveChallenge;
            IsPostureChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = true;
            InitPostureChallenge((int) challengeTime);
        }

        /// <summary>
        /// Minutes become PostureChallengeTime, so 3 gives 00:03:00. The countdown starts after a
        /// one-second delay with a fresh five seconds.
        /// </summary>
        private void InitPostureChallenge(int minutes) {
            IsPostureChallengeStarted = true;
            IsCountdownActive = true;
            PostureChallengeTime = TimeSpan.FromMinutes(minutes);
            CurrentCountdownMode = CountdownMode.Calibration;
            CountdownTime = TimeSpan.FromSeconds(5);
            PostureChallengeCoachMessage = AppResources.CoachBackMobilisationCalibrationText;
            NavBarTitle = AppResources.СountdownCalibrationСardTitle;
            StartCountdownTimer(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Shared teardown for cancel, clip disconnect and app sleep. It stops clip updates and
        /// both timers, resets every flag and navigates back.
        /// </summary>
        private void StopPostureChallenge() {
            _clipService.UnsubscribeClipPosition();
            IsPostureChallengeStarted = false;
            IsCountdownActive = false;
            IsPostureChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = false;
            CurrentCountdownMode = CountdownMode.Inactive;
            DisposeCountdownTimer();
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            NavigationService.GoBack().Subscribe();
        }

        /// <summary>
        /// At most one countdown timer exists at a time, because StartCountdownTimer does nothing
        /// while this field is set.
        /// </summary>
        private RepeatableTimer countdownTimer;

        private void StartCountdownTimer(TimeSpan startDelay) {
            if (countdownTimer == null) {
                // Each tick reads CountdownTime once into a local. Starting from 5 seconds, five
                // ticks lower it to 0, and the sixth tick finishes the phase.
                countdownTimer = new RepeatableTimer(TimeSpan.FromSeconds(1), startDelay, () => {
                    var seconds = CountdownTime;

                    if ((int) seconds.TotalSeconds == 0) {
                        // This must run before CountdownFinished: it clears the field so the
                        // StartCountdownTimer call there can create the challenge timer.
                        DisposeCountdownTimer();
                        CountdownFinished();
                    }

                    // This tests the local read before CountdownFinished ran. On the finishing
                    // tick it is 0, so the value CountdownFinished sets for the next phase is not
                    // lowered by this tick.
                    if (seconds.TotalSeconds > 0) {
                        CountdownTime = seconds.Subtract(TimeSpan.FromSeconds(1));
                    }
                });
            }
        }

        private void DisposeCountdownTimer() {
            countdownTimer?.StopTimer();
            countdownTimer = null;
        }


        /// <summary>
        /// This is async void, so the timer callback gets control back at the first await. The
        /// phase switch happens 500 ms after CalibrateClip, on its own continuation.
        /// </summary>
        private async void CountdownFinished() {
            if (CurrentCountdownMode == CountdownMode.Calibration) {
                _clipService?.CalibrateClip();
                await Task.Delay(500);
                PostureChallengeCoachMessage = AppResources.CoachPostureChallengeGameText;
                CurrentCountdownMode = CountdownMode.PostureChallenge;
                CountdownTime = PostureChallengeTime;
                NavBarTitle = AppResources.UprightChallenge;

                // The challenge countdown waits two seconds before its first tick. Meanwhile
                // StartGetPostureChallengePosition marks calibration done after one second.
                StartCountdownTimer(TimeSpan.FromSeconds(2));
                StartGetPostureChallengePosition();
            }
            else if (CurrentCountdownMode == CountdownMode.PostureChallenge) {
                OnPostureChallengeCompleted();
            }
        }

        /// <summary>
        /// The page stays open in FinishResult mode, and navigating back is left to
        /// FinishPostureChallengeCommand.
        /// </summary>
        private void OnPostureChallengeCompleted() {
            CurrentPostureChallengeMode = PostureChallengeMode.FinishResult;
            IsPostureChallengeCalibrated = false;
            IsCountdownActive = false;
            PostureChallengeCoachMessage = AppResources.CoachPostureComplitedText;
            _clipService.UnsubscribeClipPosition();
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
        }


        /// <summary>
        /// Sends the sensor-exercise success event with the upright parameter, then resets state
        /// like StopPostureChallenge but without touching clip position updates.
        /// </summary>
        public async Task FinishPostureChallenge() {
            var parameters = new Dictionary<string, string>() {
                {
                    AnalyticsEventId.Environment.NorbeTiaParam,
                    AnalyticsEventId.Exercise.SensorExcerciseParam.Upright
                }
            };
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Exercise.SensorExerciseSuccessful, parameters);

            IsPostureChallengeStarted = false;
            IsCountdownActive = false;
            IsPostureChallengeCalibrated = false;
            _clipService.IsChallengeInProgress = false;
            CurrentCountdownMode = CountdownMode.Inactive;
            DisposeCountdownTimer();
            NavigationService.GoBack().Subscribe();
        }


        /// <summary>
        /// The work is started fire-and-forget. One second later it subscribes clip positions for
        /// the challenge length in seconds, so 3 minutes gives 180.
        /// </summary>
        private void StartGetPostureChallengePosition() {
            Task.Factory.StartNew(async () => {
                await Task.Delay(1000);
                IsPostureChallengeCalibrated = true;
                CurrentPostureChallengeMode = PostureChallengeMode.Calibrated;
                // SubscribeClipPosition takes the run time in seconds, as its interface says.
                _clipService?.SubscribeClipPosition((int) PostureChallengeTime.TotalSeconds);
            });
        }

        /// <summary>
        /// A disconnect at any point ends the challenge and leaves the page.
        /// </summary>
        private void OnClipConnectionStatusChanged(bool isConnected) {
            IsClipConnected = isConnected;

            if (!isConnected) {
                StopPostureChallenge();
            }
        }


        private void OnAppStateChanged(AppState state) {
            if (state == AppState.Sleep) {
                StopPostureChallenge();
            }
        }


        /// <summary>
        /// A "MessageExpire" key forces message expiry and pushes message id 0 into the coach
        /// message stream. A missing "challengeTime" throws ArgumentNullException, but only after
        /// subscriptions and keep-screen-on are already set.
        /// </summary>
        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters) {
            if (parameters != null && parameters.ContainsKey("MessageExpire")) {
                _infrastructureMessageService.ForceMessageExpiration();
                _clipService.CoachMessageChanged.OnNext(_infrastructureMessageService.GetCurrentMessageById(0));
            }

            if (_clipConnectionSubscription == null) {
                _clipConnectionSubscription = _clipService.ClipConnectionStatusChanged.Subscribe(OnClipConnectionStatusChanged);
            }
            if (_appStateSubscription == null) {
                _appStateSubscription = _appState.WhenAppStateChanged.Subscribe(OnAppStateChanged);
            }

            WindowService?.KeepScreenOn(true);

            if (parameters != null && parameters.ContainsKey("challengeTime")) {
                var challengeTime = (parameters["challengeTime"]);
                // A ReactiveCommand's Execute only runs the command once its observable is
                // subscribed.
                PostureChallengeCommand.Execute(challengeTime).Subscribe();
                RequestCardsNotifyTimer();
            }
            else {
                throw new ArgumentNullException("parameters['challengeTime']");
            }

            return base.WhenNavigatedTo(parameters);
        }

        /// <summary>
        /// Releases everything this page holds while it is shown, without navigating. The
        /// subscriptions are nulled so the next WhenNavigatedTo restores them.
        /// </summary>
        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters) {
            _clipService.IsChallengeInProgress = false;
            WindowService?.KeepScreenOn(false);
            DisposeTimer(ref keepNotificaitonsEnabledTimer);
            DisposeCountdownTimer();
            _clipService.UnsubscribeClipPosition();
            _clipConnectionSubscription?.Dispose();
            _clipConnectionSubscription = null;
            _appStateSubscription?.Dispose();
            _appStateSubscription = null;
            return base.WhenNavigatedFrom(parameters);
        }


        /// <summary>
        /// Created on navigation in, with a zero start delay and a four-minute repeat. Each run
        /// writes this command to the clip.
        /// </summary>
        private RepeatableTimer keepNotificaitonsEnabledTimer;
        private const string ResetNotificationTimerCommand = "100C01";

        private void RequestCardsNotifyTimer() {
            if (keepNotificaitonsEnabledTimer == null) {
                keepNotificaitonsEnabledTimer = new RepeatableTimer(
                    TimeSpan.FromMinutes(4), TimeSpan.Zero, () => { ResetClipNotifications(); }
                );
            }
        }

        /// <summary>
        /// A missing characteristic skips the write through ?. and a failed write is logged to
        /// Crashlytics rather than thrown.
        /// </summary>
        public void ResetClipNotifications() {
            try {
                BluetoothConnector.Instance.ClipCharacteristic?.Write(ResetNotificationTimerCommand.FromHexString());
            }
            catch (Exception ex) {
                CrossFirebaseCrashlytics.Current.LogException(ex);
            }
        }

        /// <summary>
        /// Taking the field by ref lets it be nulled, so RequestCardsNotifyTimer can create a new
        /// timer afterwards.
        /// </summary>
        private void DisposeTimer(ref RepeatableTimer timer) {
            timer?.StopTimer();
            timer = null;
        }
    }
}
