using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Bluetooth.EventArgs;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Extensions;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using Xamarin.Forms;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The clip's protocol, on top of the Bluetooth link (IConnector). Numbers of two bytes are big-endian.
    ///
    /// Commands, written to the clip characteristic (three bytes: group, command, argument; some add a number):
    ///   00 0A 00          calibrate: the present posture becomes upright            answer 0A 01
    ///   00 0B ee ssss     stream the position for exercise ee for ssss seconds     answer 01 ... every second
    ///                     (ee 01 upright, 02 forward bend, 03 side stretch, 04 backward stretch, as the
    ///                     4000s of StatisticIdsEnum; 00 stops; the clip logs 4000 + ee - 1 at the end)
    ///   10 0C 01 | 00     keep the card notifications on for 5 more minutes | stop them
    ///   10 0D 00          reset the office coach counters                          answer 02 ... (zeros)
    ///   10 0E 01 | 00     subscribe | unsubscribe the counters card                 answer 02 ... on each change
    ///   20 01 mm          biofeedback mode (00 off, 01 posture, 02 motion)          answer 07 ...
    ///   20 02 mmmm        upright time before posture feedback, minutes             answer 07 ...
    ///   20 03 ii          vibration intensity (00 low, 01 medium, 02 high)          answer 03 ii
    ///   20 04 pp          activation pattern (00 hold, 01 shake)                    answer 04 pp
    ///   30 nn 00          request value nn (03, 04, 05 firmware, 06 battery, 07)    answer nn ...
    ///   40 0F 00          reset the clip to its factory settings                    answer 03, 04, 07
    ///
    /// Notifications of the clip characteristic (first byte: kind):
    ///   01 pp xx yy               position: posture pp (00 upright, 01 leanback, 02 left, 03 right, 04 forward,
    ///                             05 backward), signed tilt sideways xx and forwards yy in degrees
    ///   02 pp uuuu llll ssss mmmm counters: posture, minutes worn upright, minutes leaning back, steps, movements
    ///   03 ii | 04 pp             vibration intensity | activation pattern
    ///   05 MM mm pp               firmware version MM.mm.pp
    ///   06 bb                     battery, percent
    ///   07 mm tttt                biofeedback mode, upright time in minutes
    ///   08 tt vvvv                feedback push of kind tt (BlePushType: 00 battery low, 01 posture, 02 motion, 04-07 a
    ///                             daily goal reached) with a value (battery percent, ...); see BlePushService
    ///   0A 01                     calibrated
    ///
    /// Event-log characteristic: write 50 01 00 to read the log, 50 02 00 to erase what was read. The clip notifies one
    /// record per notification, iiii tttttttt vvvv (a StatisticIdsEnum id, Unix time, value), then FF FF:
    /// every ten minutes worn 3010-3013 (movements, leanback and upright seconds, steps), after each exercise
    /// 4000-4003 (seconds held in the exercise's posture).
    ///
    /// OAD characteristic (firmware upload): write 0000 MM mm pp nnnn (new version, block count n), then blocks
    /// kkkk + up to 16 bytes for k = 1..n. The clip acknowledges each with kkkk (FF FE: unexpected block), after
    /// block n with FF FF, and restarts with the new firmware (the link drops).
    ///
    /// The cards carry their own commands: EnableNotification and DisableNotification are the hex commands
    /// that start and stop their stream, CheckValue is the hex kind of the notification that updates them.
    /// </summary>
    public class ClipService : IClipService
    {
        private const string CalibrateCommand = "000A00";
        private const string ResetNotificationTimerCommand = "100C01";
        private const string ResetCoachDataCommand = "100D00";
        private const string ResetClipCommand = "400F00";
        private const string KpiCardName = "allKpiCard";
        private const string KpiCardType = "kpi";

        private readonly IConnector _connector;
        private readonly IDataService _dataService;
        private readonly IBleDataService _bleDataService;
        private RepeatableTimer _notificationsTimer;
        private IDisposable _clipDataSubscription;
        private IDisposable _appStateSubscription;
        private bool _isCardsSubscribed;

        public ClipService(IConnector connector, IDataService dataService, IBleDataService bleDataService)
        {
            _connector = connector;
            _dataService = dataService;
            _bleDataService = bleDataService;
            CoachMessageChanged.Subscribe(message => CurrentMessage = message);
        }

        public Subject<bool> ClipConnectionStatusChanged { get; set; } = new Subject<bool>();

        public BehaviorSubject<short> BatteryStatusState { get; set; } = new BehaviorSubject<short>(0);

        public IObservable<CharacteristicDiscoveredArgs> WhenClipCharacteristicDiscovered => Discovered(BluetoothConnector.ClipCharacteristicId);

        public IObservable<CharacteristicDiscoveredArgs> WhenClipEventLogCharacteristicDiscovered => Discovered(BluetoothConnector.ClipEventLogCharacteristicId);

        public IObservable<CharacteristicDiscoveredArgs> WhenClipOADCharacteristicDiscovered => Discovered(BluetoothConnector.ClipOADCharacteristicId);

        public IObservable<ConnectDeviceStatusArgs> WhenDeviceConnectedStatusChanged => _connector.WhenConnectionChanged;

        public IObservable<AdapterStatusChangedArgs> WhenBluetoothModuleStatusChanged => _connector.WhenAdapterChanged;

        public IObservable<DeviceScanArgs> WhenDeviceLocated => _connector.WhenDeviceFound;

        /// <summary>
        /// Whether a new connection asks the clip for its state (firmware, battery, settings) and restarts the
        /// subscribed cards; off while something else (the firmware upload) owns the clip.
        /// </summary>
        public bool IsNeedSendRequests { get; set; } = true;

        public bool IsChallengeInProgress { get; set; }

        public CoachMessage CurrentMessage { get; set; }

        public BehaviorSubject<ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>> CoachButtonActionChanged { get; } =
            new BehaviorSubject<ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>>(null);

        public Subject<CoachMessage> CoachMessageChanged { get; } = new Subject<CoachMessage>();

        public BehaviorSubject<BioFeedbackMode> BiofeedbackMode { get; } = new BehaviorSubject<BioFeedbackMode>(Enums.BioFeedbackMode.Off);

        public BehaviorSubject<int> BiofeedbackUprightTime { get; } = new BehaviorSubject<int>(60);

        public BehaviorSubject<VibrationIntensity> CurrentVibrationIntensity { get; } = new BehaviorSubject<VibrationIntensity>(
            (VibrationIntensity)CrossSettings.Current.GetValueOrDefault(DataKey.ClipVibrationIntensityState, (int)VibrationIntensity.Medium));

        public BehaviorSubject<ActivationPattern> CurrentActivationPattern { get; } = new BehaviorSubject<ActivationPattern>(
            (ActivationPattern)CrossSettings.Current.GetValueOrDefault(DataKey.ClipActivationPatternState, (int)ActivationPattern.Hold));

        public BehaviorSubject<string> CurrentClipFirmwareVersion { get; } = new BehaviorSubject<string>(string.Empty);

        public Subject<RecievedDataArgs> WhenClipDataReceived { get; } = new Subject<RecievedDataArgs>();

        /// <summary>
        /// Creates the cards the clip updates, follows the link (each new clip characteristic is read and asked
        /// for the clip's state) and reconnects to the last clip.
        /// </summary>
        public void Initialize()
        {
            EnsureCards();
            WhenClipCharacteristicDiscovered.Subscribe(args =>
            {
                _clipDataSubscription?.Dispose();
                _clipDataSubscription = args.Characteristic.WhenDataReceived
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(OnClipDataReceived);
                if (IsNeedSendRequests)
                    RequestClipState();
            });
            _connector.WhenConnectionChanged.Subscribe(args =>
            {
                _bleDataService.SetIsClipLastStatusConnected(args.IsConnected);
                ClipConnectionStatusChanged.OnNext(args.IsConnected);
            });
            _connector.ReconnectToLastDevice();
        }

        /// <summary>
        /// Starts the counters card's stream and keeps it alive; with appStateCheck it stops when the app sleeps.
        /// </summary>
        public void SubscribeCards(bool appStateCheck)
        {
            _isCardsSubscribed = true;
            foreach (var card in GetActiveCards().Where(c => c.CardType == KpiCardType).ToList())
                GetDataFromClipWithoutResponse(card.EnableNotification.FromHexString());
            StartTimers();

            _appStateSubscription?.Dispose();
            if (appStateCheck && Application.Current is IAppState appState)
                _appStateSubscription = appState.WhenAppStateChanged.Where(s => s == AppState.Sleep).Subscribe(_ => UnSubscribeCards());
        }

        public void UnSubscribeCards()
        {
            _isCardsSubscribed = false;
            _appStateSubscription?.Dispose();
            foreach (var card in GetActiveCards().Where(c => c.CardType == KpiCardType).ToList())
                GetDataFromClipWithoutResponse(card.DisableNotification.FromHexString());
            StopTimers();
        }

        public void UnsubscribeAndDisableCards(string[] cardNames)
        {
            var cards = Cards().Where(c => cardNames.Contains(c.CardName)).ToList();
            foreach (var card in cards.Where(c => c.IsActive && c.IsEnabled))
                GetDataFromClipWithoutResponse(card.DisableNotification.FromHexString());
            _dataService.GetInstance().Write(() => cards.ForEach(c => c.IsEnabled = false));
        }

        public IQueryable<OfficeCoachCard> GetActiveCards() => Cards().Where(c => c.IsActive && c.IsEnabled);

        /// <summary>
        /// The clip stops the card notifications five minutes after the last reset: reset every four.
        /// </summary>
        public void StartTimers()
        {
            if (_notificationsTimer == null)
                _notificationsTimer = new RepeatableTimer(TimeSpan.FromMinutes(4), TimeSpan.Zero, () =>
                {
                    ResetClipNotifications();
                    GetDataFromClipWithoutResponse(Request(0x06));
                });
        }

        public void StopTimers()
        {
            _notificationsTimer?.StopTimer();
            _notificationsTimer = null;
        }

        public void CalibrateClip() => GetDataFromClipWithoutResponse(CalibrateCommand.FromHexString());

        public void ResetClipNotifications() => GetDataFromClipWithoutResponse(ResetNotificationTimerCommand.FromHexString());

        public void SubscribeClipPosition(int secondsForRun) => SubscribeExercise("postureChallenge", secondsForRun);

        public void UnsubscribeClipPosition() => UnsubscribeExercise("postureChallenge");

        public void SubscribeSidestretchPosition(int secondsForRun) => SubscribeExercise("backMobilisationChallenge", secondsForRun);

        public void UnsubscribeSidestretchPosition() => UnsubscribeExercise("backMobilisationChallenge");

        public void SubscribeForwardbendPosition(int secondsForRun) => SubscribeExercise("leaningForwardChallenge", secondsForRun);

        public void UnsubscribeForwardbendPosition() => UnsubscribeExercise("leaningForwardChallenge");

        public void SubscribeBackwardStretchingPosition(int secondsForRun) => SubscribeExercise("backwardStretchingChallengeCard", secondsForRun);

        public void UnsubscribeBackwardStretchingPosition() => UnsubscribeExercise("backwardStretchingChallengeCard");

        public void SetBiofeedbackMode(BioFeedbackMode mode) => GetDataFromClipWithoutResponse(new byte[] { 0x20, 0x01, (byte)mode });

        public void SetFeedbackUprightTime(int minutes) =>
            GetDataFromClipWithoutResponse(new byte[] { 0x20, 0x02, (byte)(minutes >> 8), (byte)minutes });

        public void GetDataFromClip(byte[] forCommandBytes, Action<Exception> onError)
        {
            var characteristic = _connector.ClipCharacteristic;
            if (characteristic == null)
                onError?.Invoke(new InvalidOperationException("The clip is not connected"));
            else
                characteristic.Write(forCommandBytes, onError);
        }

        public void GetDataFromClipWithoutResponse(byte[] forCommandBytes) => _connector.ClipCharacteristic?.Write(forCommandBytes);

        public void SetActivationPattern(ActivationPattern pattern) => GetDataFromClipWithoutResponse(new byte[] { 0x20, 0x04, (byte)pattern });

        public void SetVibrationIntensity(VibrationIntensity intensity) => GetDataFromClipWithoutResponse(new byte[] { 0x20, 0x03, (byte)intensity });

        public void ResetClip() => GetDataFromClipWithoutResponse(ResetClipCommand.FromHexString());

        public void ResetClipOfficeCoachData()
        {
            GetDataFromClipWithoutResponse(ResetCoachDataCommand.FromHexString());
            UpdateCards("02", card => card.UprightCount = card.LeanbackCount = card.StepCount = card.MovementCount = 0);
        }

        public void DisconnectClip() => _connector.Disconnect();

        public void RequestCurrentVibrationIntensity() => GetDataFromClipWithoutResponse(Request(0x03));

        public void RequestCurrentActivationPattern() => GetDataFromClipWithoutResponse(Request(0x04));

        public void RequestFirmwareVersion() => GetDataFromClipWithoutResponse(Request(0x05));

        private IObservable<CharacteristicDiscoveredArgs> Discovered(Guid id) => _connector.WhenCharacteristicDiscovered.Where(a => a.Characteristic.Id == id);

        private static byte[] Request(byte value) => new byte[] { 0x30, value, 0x00 };

        private void RequestClipState()
        {
            foreach (var value in new byte[] { 0x05, 0x06, 0x03, 0x04, 0x07 })
                GetDataFromClipWithoutResponse(Request(value));
            if (_isCardsSubscribed)
                SubscribeCards(false);
        }

        private IQueryable<OfficeCoachCard> Cards() => _dataService.GetInstance().All<OfficeCoachCard>();

        private void SubscribeExercise(string cardName, int secondsForRun)
        {
            var card = Cards().FirstOrDefault(c => c.CardName == cardName);
            if (card == null)
                return;
            _dataService.GetInstance().Write(() =>
            {
                card.IsActive = true;
                card.IsInPostion = false;
                card.TimeInPosition = card.CurrentValue = card.UprightChallengePositionX = card.UprightChallengePositionY = 0;
            });
            var seconds = Math.Clamp(secondsForRun, 0, ushort.MaxValue);
            GetDataFromClipWithoutResponse(card.EnableNotification.FromHexString().Concat(new[] { (byte)(seconds >> 8), (byte)seconds }).ToArray());
        }

        private void UnsubscribeExercise(string cardName)
        {
            var card = Cards().FirstOrDefault(c => c.CardName == cardName);
            if (card == null)
                return;
            GetDataFromClipWithoutResponse(card.DisableNotification.FromHexString());
            _dataService.GetInstance().Write(() => card.IsActive = false);
        }

        /// <summary>
        /// Turns one notification of the clip into the values the view models observe (see the table above), then
        /// passes it on: who follows WhenClipDataReceived finds the values it brought stored.
        /// </summary>
        private void OnClipDataReceived(RecievedDataArgs args)
        {
            Store(args.Data);
            WhenClipDataReceived.OnNext(args);
        }

        private void Store(byte[] data)
        {
            if (data == null || data.Length < 2)
                return;
            if (data[0] != 0x01)
                _bleDataService.WriteRecievedDataAsync(Convert.ToHexString(data));

            switch (data[0])
            {
                case 0x01 when data.Length >= 4:
                    UpdateCards("01", card => ApplyPosition(card, data[1], (sbyte)data[2], (sbyte)data[3]));
                    break;
                case 0x02 when data.Length >= 10:
                    UpdateCards("02", card =>
                    {
                        card.UprightIsInPosition = data[1] == 0;
                        card.LeanbackIsInPosition = data[1] == 1;
                        card.UprightCount = Word(data, 2);
                        card.LeanbackCount = Word(data, 4);
                        card.StepCount = Word(data, 6);
                        card.MovementCount = Word(data, 8);
                    });
                    break;
                case 0x03:
                    CrossSettings.Current.AddOrUpdateValue(DataKey.ClipVibrationIntensityState, (int)data[1]);
                    CurrentVibrationIntensity.OnNext((VibrationIntensity)data[1]);
                    break;
                case 0x04:
                    CrossSettings.Current.AddOrUpdateValue(DataKey.ClipActivationPatternState, (int)data[1]);
                    CurrentActivationPattern.OnNext((ActivationPattern)data[1]);
                    break;
                case 0x05 when data.Length >= 4:
                    CurrentClipFirmwareVersion.OnNext($"{data[1]:00}.{data[2]:00}.{data[3]:00}");
                    break;
                case 0x06:
                    BatteryStatusState.OnNext(data[1]);
                    break;
                case 0x07 when data.Length >= 4:
                    BiofeedbackMode.OnNext((BioFeedbackMode)data[1]);
                    BiofeedbackUprightTime.OnNext(Word(data, 2));
                    break;
                case 0x0A:
                    CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipCalibrationFirstTime, false);
                    break;
            }
        }

        /// <summary>
        /// An exercise card is in position when the clip reports the exercise's posture (either side for the
        /// side stretch); CurrentValue is the tilt in the exercise's direction (sitting upright: away from upright)
        /// and TimeInPosition counts the seconds held.
        /// </summary>
        private static void ApplyPosition(OfficeCoachCard card, byte posture, sbyte x, sbyte y)
        {
            var (inPosition, towards) = card.CardName switch
            {
                "backMobilisationChallenge" => (posture == 2 || posture == 3, Math.Abs((int)x)),
                "leaningForwardChallenge" => (posture == 4, (int)y),
                "backwardStretchingChallengeCard" => (posture == 5, -y),
                _ => (posture == 0, Math.Abs((int)y)),
            };
            card.IsInPostion = inPosition;
            card.CurrentValue = towards;
            card.UprightChallengePositionX = x;
            card.UprightChallengePositionY = y;
            if (inPosition)
                card.TimeInPosition++;
        }

        private void UpdateCards(string checkValue, Action<OfficeCoachCard> update)
        {
            var realm = _dataService.GetInstance();
            var cards = realm.All<OfficeCoachCard>().Where(c => c.IsActive && c.CheckValue == checkValue).ToList();
            if (cards.Count > 0)
                realm.Write(() => cards.ForEach(update));
        }

        private static int Word(byte[] data, int at) => data[at] << 8 | data[at + 1];

        /// <summary>
        /// The counters card and the four exercise cards, with the commands of their streams.
        /// </summary>
        private void EnsureCards()
        {
            var realm = _dataService.GetInstance();
            var cards = new[]
            {
                NewCard(0, KpiCardName, KpiCardType, "100E01", "100E00", "02", true),
                NewCard(1, "postureChallenge", "challenge", "000B01", "000B00", "01", false),
                NewCard(2, "leaningForwardChallenge", "challenge", "000B02", "000B00", "01", false),
                NewCard(3, "backMobilisationChallenge", "challenge", "000B03", "000B00", "01", false),
                NewCard(4, "backwardStretchingChallengeCard", "challenge", "000B04", "000B00", "01", false),
            };
            var stored = realm.All<OfficeCoachCard>().Select(c => c.CardName).ToList();
            var missing = cards.Where(c => !stored.Contains(c.CardName)).ToList();
            if (missing.Count > 0)
                realm.Write(() => missing.ForEach(c => realm.Add(c)));
        }

        private static OfficeCoachCard NewCard(int order, string name, string type, string enable, string disable, string checkValue, bool isActive) =>
            new OfficeCoachCard
            {
                OrderId = order, CardName = name, CardType = type, EnableNotification = enable, DisableNotification = disable,
                CheckValue = checkValue, IsActive = isActive, IsEnabled = true,
            };
    }
}
