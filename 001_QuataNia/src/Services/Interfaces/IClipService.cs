/*
 * Contract for the Bluetooth clip, with Initialize inherited from IInitializable. It sends command
 * bytes, sets biofeedback, vibration and activation settings, and starts posture subscriptions
 * that each take a run length in seconds. Connection, battery, characteristic discovery, scanning
 * and received data are exposed as Rx streams. Each setting has a setter, a Request method and a
 * BehaviorSubject holding its latest value, and a BehaviorSubject hands that value to each new
 * subscriber at once.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using QuataNia.Bluetooth.EventArgs;
using QuataNia.Enums;
using QuataNia.Model;
using ReactiveUI;

namespace QuataNia.Services.Interfaces
{
    public interface IClipService : IInitializable
    {
        void SubscribeCards(bool appStateCheck);

        void UnSubscribeCards();

        void UnsubscribeAndDisableCards(string[] cardNames);

        IQueryable<OfficeCoachCard> GetActiveCards();

        void StartTimers();
        void StopTimers();

        void CalibrateClip();

        /// <summary>
        /// Each Subscribe…Position method in this group has a matching Unsubscribe method right
        /// after it.
        /// </summary>
        void SubscribeClipPosition(int secondsForRun);

        void UnsubscribeClipPosition();

        void ResetClipNotifications();

        void SubscribeSidestretchPosition(int secondsForRun);

        void UnsubscribeSidestretchPosition();

        void SubscribeForwardbendPosition(int secondsForRun);

        void UnsubscribeForwardbendPosition();

        void SubscribeBackwardStretchingPosition(int secondsForRun);

        void UnsubscribeBackwardStretchingPosition();

        void SetBiofeedbackMode(BioFeedbackMode mode);

        void SetFeedbackUprightTime(int minutes);

        /// <summary>
        /// Failures are reported through onError instead of a return value. The WithoutResponse
        /// variant below takes no error callback.
        /// </summary>
        void GetDataFromClip(byte[] forCommandBytes, Action<Exception> onError);

        void GetDataFromClipWithoutResponse(byte[] forCommandBytes);

        void SetActivationPattern(ActivationPattern pattern);

        void SetVibrationIntensity(VibrationIntensity intensity);

        void ResetClip();

        void ResetClipOfficeCoachData();

        void DisconnectClip();

        void RequestCurrentVibrationIntensity();

        void RequestCurrentActivationPattern();

        void RequestFirmwareVersion();

        /// <summary>
        /// A Subject emits only to current subscribers. The BehaviorSubject members also replay
        /// their latest value to anyone who subscribes later.
        /// </summary>
        Subject<bool> ClipConnectionStatusChanged { get; set; }

        BehaviorSubject<short> BatteryStatusState { get; set; }


        /// <summary>
        /// These streams are typed as read-only IObservable, so consumers can subscribe but cannot
        /// push values.
        /// </summary>
        IObservable<CharacteristicDiscoveredArgs> WhenClipCharacteristicDiscovered { get; }

        IObservable<CharacteristicDiscoveredArgs> WhenClipEventLogCharacteristicDiscovered { get; }

        IObservable<CharacteristicDiscoveredArgs> WhenClipOADCharacteristicDiscovered { get; }

        IObservable<ConnectDeviceStatusArgs> WhenDeviceConnectedStatusChanged { get; }

        IObservable<AdapterStatusChangedArgs> WhenBluetoothModuleStatusChanged { get; }

        IObservable<DeviceScanArgs> WhenDeviceLocated { get; }

        bool IsNeedSendRequests { get; set; }

        bool IsChallengeInProgress { get; set; }

        CoachMessage CurrentMessage { get; set; }

        /// <summary>
        /// Publishes a ReactiveCommand. As a BehaviorSubject, it gives the current command to each
        /// new subscriber.
        /// </summary>
        BehaviorSubject<ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>> CoachButtonActionChanged { get; }

        Subject<CoachMessage> CoachMessageChanged { get; }

        BehaviorSubject<BioFeedbackMode> BiofeedbackMode { get; }

        BehaviorSubject<int> BiofeedbackUprightTime { get; }

        BehaviorSubject<VibrationIntensity> CurrentVibrationIntensity { get; }

        BehaviorSubject<ActivationPattern> CurrentActivationPattern { get; }

        BehaviorSubject<string> CurrentClipFirmwareVersion { get; }

        /// <summary>
        /// Exposed as a Subject, so code outside the service can also call OnNext on it.
        /// </summary>
        Subject<RecievedDataArgs> WhenClipDataReceived { get; }
    }
}
