/*
 * Shows the clip's live state and drives its pairing and registration. The constructor subscribes
 * to the clip service's streams on the main thread, so each displayed property follows what the
 * clip reports, and arriving on the page asks a connected clip to report again. Connecting runs
 * ConnectClip, then the permission check, then Pair. Pair scans, connects, waits for firmware and
 * registers through Registration. ForgetClip disconnects the clip and clears its stored ids when
 * registration fails or unregistration succeeds. IsPairing is the state shared with the popup: the
 * popup clears it to abort, and Pair checks it after waiting for the scan.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Bluetooth.EventArgs;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using QuataNia.Views;
using QuataNia.Views.Profile;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// Clip settings: pairs the clip (Bluetooth on, permission, scan, connect, register it to the user on the
    /// backend) while the page shows ClipSettingsPopup, and shows and changes what the clip reports: connection,
    /// battery, firmware version, vibration intensity, activation pattern; resets, disconnects or unregisters it.
    /// Every setting shown is the clip's answer, not the button pressed.
    /// </summary>
    public class ClipSettingsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// How long Pair waits for a scan hit; when it runs out, the timeout yields null, the same
        /// result as an abort.
        /// </summary>
        private static readonly TimeSpan SearchTime = TimeSpan.FromSeconds(20);
        /// <summary>
        /// How long Pair waits after connecting for a non-empty firmware version before registering
        /// with an empty string instead.
        /// </summary>
        private static readonly TimeSpan FirmwareWait = TimeSpan.FromSeconds(3);

        private readonly IClipService _clipService;
        private readonly IConnector _connector;
        private readonly INetworkService _networkService;
        /// <summary>
        /// Read from the navigation parameters on each arrival; a successful pairing continues to
        /// the onboarding finish page only when it is true.
        /// </summary>
        private bool _isFirstConnectClip;

        public ClipSettingsPageViewModel(IClipService clipService, IConnector connector, INetworkService networkService)
        {
            _clipService = clipService;
            _connector = connector;
            _networkService = networkService;
            // Starts from the connector's current state, so the status text is right before the
            // clip service reports any change.
            IsClipConnected = connector.IsDeviceConnected;

            // Each stream is observed on the main thread because its handler sets bound reactive
            // properties, whatever thread the clip service reports on.
            clipService.ClipConnectionStatusChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(connected => IsClipConnected = connected);
            clipService.BatteryStatusState.ObserveOn(RxApp.MainThreadScheduler).Subscribe(battery => BatteryStatus = battery);
            clipService.CurrentClipFirmwareVersion.ObserveOn(RxApp.MainThreadScheduler).Subscribe(version => FirmwareVersion = version);
            // Intensity and pattern go through the Show methods, which set both the enum value and
            // its button text.
            clipService.CurrentVibrationIntensity.ObserveOn(RxApp.MainThreadScheduler).Subscribe(ShowVibrationIntensity);
            clipService.CurrentActivationPattern.ObserveOn(RxApp.MainThreadScheduler).Subscribe(ShowActivationPattern);
            // WhenAnyValue emits the current value on subscription, so the text is set here at
            // construction and again on every later change.
            this.WhenAnyValue(x => x.IsClipConnected).Subscribe(connected => ConnectionStatusText = connected ? AppResources.Connected : AppResources.NoConnection);

            ConnectClipCommand = ReactiveCommand.CreateFromTask(ConnectClip);
            // Clearing IsPairing closes the popup and, during a scan, makes the aborted stream in
            // Pair emit, which ends the wait.
            ClosePopupCommand = ReactiveCommand.Create(() => { IsPairing = false; });
            SetVibrationIntensityCommand = ReactiveCommand.Create<string>(SetVibrationIntensity);
            SetActivationPatternCommand = ReactiveCommand.Create<string>(SetActivationPattern);
            ResetClipCommand = ReactiveCommand.CreateFromTask(ResetClip);
            // Unlike ForgetClip, this leaves the stored clip ids in place.
            DisconnectClipCommand = ReactiveCommand.Create(() => _clipService.DisconnectClip());
            UnregisterClipCommand = ReactiveCommand.CreateFromTask(UnregisterClip);
            GoBackCommand = ReactiveCommand.CreateFromObservable(() => NavigationService.GoBack());
        }

        [Reactive] public bool IsClipConnected { get; set; }

        [Reactive] public string ConnectionStatusText { get; set; }

        [Reactive] public short BatteryStatus { get; set; }

        [Reactive] public string FirmwareVersion { get; set; }

        [Reactive] public VibrationIntensity VibrationIntensity { get; set; }

        [Reactive] public string VibrationIntensityText { get; set; }

        [Reactive] public ActivationPattern ActivationPattern { get; set; }

        [Reactive] public string ActivationPatternText { get; set; }

        /// <summary>
        /// True while ClipSettingsPopup is up: the page opens and closes the popup, which binds to this view model.
        /// </summary>
        [Reactive] public bool IsPairing { get; set; }

        [Reactive] public bool IsClipConnectedSucceed { get; set; }

        [Reactive] public bool IsHoldActivationPatternUsed { get; set; }

        [Reactive] public string SettingsPopupVideoSource { get; set; }

        [Reactive] public string OnDescriptionText { get; set; }

        [Reactive] public string OffDescriptionText { get; set; }

        public ReactiveCommand<Unit, Unit> ConnectClipCommand { get; }

        public ReactiveCommand<Unit, Unit> ClosePopupCommand { get; }

        public ReactiveCommand<string, Unit> SetVibrationIntensityCommand { get; }

        public ReactiveCommand<string, Unit> SetActivationPatternCommand { get; }

        public ReactiveCommand<Unit, Unit> ResetClipCommand { get; }

        public ReactiveCommand<Unit, Unit> DisconnectClipCommand { get; }

        public ReactiveCommand<Unit, Unit> UnregisterClipCommand { get; }

        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Settings.ClipSettings.SettingsPage);
            // Only a boxed true counts; any other value, null included, leaves the flag false.
            _isFirstConnectClip = parameters[DataKey.IsFirstConnectClip] is true;
            // Requests go only to a connected clip; their answers arrive through the streams
            // subscribed in the constructor.
            if (_connector.IsDeviceConnected)
            {
                _clipService.RequestFirmwareVersion();
                _clipService.RequestCurrentVibrationIntensity();
                _clipService.RequestCurrentActivationPattern();
            }
            return base.WhenNavigatedTo(parameters);
        }

        /// <summary>
        /// Bluetooth off is reported in an alert; without the Bluetooth permission BlePermissionsPopup explains it
        /// and its button asks for it, then pairs.
        /// </summary>
        private async Task ConnectClip()
        {
            if (!_connector.IsBluetoothOn)
            {
                await UserDialogs.AlertAsync(AppResources.EnableBleByYourself, AppResources.BleIsOff);
                return;
            }
            // The permission service is resolved per platform; when it is absent, the check is
            // skipped and pairing starts directly.
            var permissions = DependencyService.Get<IDevicePermissions>();
            if (permissions != null && await permissions.CheckBluetoothPermission() != PermissionStatus.Granted)
            {
                // The popup only receives this command: the permission request and then Pair run
                // when its button executes it, after ConnectClip has already returned.
                var request = ReactiveCommand.CreateFromTask(async () =>
                {
                    if (await permissions.RequestBluetoothPermission() == PermissionStatus.Granted)
                        await Pair();
                    else
                        await UserDialogs.AlertAsync(AppResources.ConnectionDeniedPopupText, AppResources.ConnectionDeniedPopupTitle);
                });
                await PopUpNavigationService.ShowPopUp(typeof(BlePermissionsPopup), typeof(BlePermissionsPopupViewModel),
                    new Dictionary<string, object> { { "Command", request } });
                return;
            }
            await Pair();
        }

        /// <summary>
        /// Connects the first clip a scan finds (the popup's Abort stops the search), then registers it: a clip
        /// registered to another account is let go and forgotten, and DeviceAlreadyRegisteredPopup says so.
        /// </summary>
        private async Task Pair()
        {
            // The popup's video and text depend on the pattern the clip last reported: Hold shows
            // the hold video, and any other pattern shows none.
            IsHoldActivationPatternUsed = _clipService.CurrentActivationPattern.Value == ActivationPattern.Hold;
            SettingsPopupVideoSource = IsHoldActivationPatternUsed ? "clip_hold" : null;
            OnDescriptionText = IsHoldActivationPatternUsed ? AppResources.ClipSettingsPopupOnText : AppResources.ClipSettingsPopupOnOffTextShake;
            OffDescriptionText = AppResources.ClipSettingsPopupOffText;
            // Reset before the popup opens, so the success state of an earlier pairing doesn't
            // show again.
            IsClipConnectedSucceed = false;
            IsPairing = true;

            // WhenAnyValue first emits the current true, which the filter drops; null is emitted
            // only once IsPairing turns false.
            var aborted = this.WhenAnyValue(x => x.IsPairing).Where(pairing => !pairing).Select(_ => (DeviceScanArgs)null);
            // Races the first found clip against the abort, and after SearchTime with neither the
            // timeout substitutes null. ToTask subscribes here, before the scan starts, so an
            // early hit isn't missed, and the code resumes on the main thread.
            var found = _connector.WhenDeviceFound.Take(1).Merge(aborted).Timeout(SearchTime, Observable.Return<DeviceScanArgs>(null))
                .FirstAsync().ObserveOn(RxApp.MainThreadScheduler).ToTask();
            // The scan runs until it is stopped: the first clip found ends the wait.
            _ = _connector.StartScan();
            var clip = await found;
            // The scan is stopped in every outcome (found, aborted or timed out) before the result
            // is checked.
            await _connector.StopScan();
            // Short-circuit order: ConnectToDevice is tried only when a clip was found and the
            // popup is still open.
            if (clip == null || !IsPairing || !await _connector.ConnectToDevice(clip.DeviceId))
            {
                // A user abort has already cleared IsPairing and ends silently; only a timeout or
                // a failed connection gets the alert.
                if (IsPairing)
                {
                    IsPairing = false;
                    await UserDialogs.AlertAsync(AppResources.ClipNotConnectedSnackbarText, AppResources.NoConnection);
                }
                return;
            }

            // Waits for the first non-empty version the newly connected clip reports, or falls
            // back to an empty string after FirmwareWait.
            var firmware = await _clipService.CurrentClipFirmwareVersion.Where(v => !string.IsNullOrEmpty(v))
                .Timeout(FirmwareWait, Observable.Return(string.Empty)).FirstAsync();
            var status = await Registration(() => _networkService.RegisterDevice(clip.DeviceId, firmware));
            // Registered and AlreadyRegistered both count as success. Any other status, or null
            // after a network failure, disconnects the clip and clears its ids; only
            // RegisteredToOtherUser adds a popup.
            if (status != RegisterDeviceServerStatus.Registered && status != RegisterDeviceServerStatus.AlreadyRegistered)
            {
                await ForgetClip();
                IsPairing = false;
                if (status == RegisterDeviceServerStatus.RegisteredToOtherUser)
                    await PopUpNavigationService.ShowPopUp(typeof(DeviceAlreadyRegisteredPopup));
                return;
            }

            // Written only after the backend has accepted the clip.
            CrossSettings.Current.AddOrUpdateValue(DataKey.LastConnectedClipId, clip.DeviceId);
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsUserHaveClip, true);
            IsClipConnectedSucceed = true;
            // Keeps the success state visible for 1.5 seconds before the popup closes.
            await Task.Delay(1500);
            IsPairing = false;
            // In the onboarding the connect step ends on its finish page.
            if (_isFirstConnectClip)
                await NavigationService.Navigate<OverviewConnectFinishPageViewModel>().ToTask();
        }

        private void SetVibrationIntensity(string intensity)
        {
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Settings.ClipSettings.VibrationIntensity);
            // The command parameter must be the exact name of a VibrationIntensity member for
            // Enum.Parse. The shown value changes only when the clip reports back through its
            // stream.
            _clipService.SetVibrationIntensity(Enum.Parse<VibrationIntensity>(intensity));
        }

        private void SetActivationPattern(string pattern)
        {
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Settings.ClipSettings.ActivationBehavoir);
            // Same rule as SetVibrationIntensity: the parameter names an ActivationPattern member,
            // and the display follows the clip's report.
            _clipService.SetActivationPattern(Enum.Parse<ActivationPattern>(pattern));
        }

        /// <summary>
        /// After the user confirms, the clip goes back to its factory settings (calibration included).
        /// </summary>
        private async Task ResetClip()
        {
            if (!await UserDialogs.ConfirmAsync(AppResources.ResetClipPopupText, AppResources.ResetClipPopupTitle, AppResources.Reset, AppResources.Cancel))
                return;
            _clipService.ResetClip();
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipCalibrationFirstTime, true);
            await UserDialogs.AlertAsync(AppResources.ResetClipSnackbarText);
        }

        /// <summary>
        /// The backend lets the clip go; the app disconnects it and no longer reconnects it.
        /// </summary>
        private async Task UnregisterClip()
        {
            // Prefers the id of the clip connected now, then the id Pair stored last; with
            // neither, there is nothing to unregister.
            var clipId = _connector.ConnectedDeviceId ?? CrossSettings.Current.GetValueOrDefault(DataKey.LastConnectedClipId, string.Empty);
            if (string.IsNullOrEmpty(clipId))
                return;
            var status = await Registration(() => _networkService.UnregisterDevice(clipId));
            // A clip owned by another account is only reported. Any other backend answer forgets
            // the clip locally, while null (the backend could not be reached) changes nothing.
            if (status == RegisterDeviceServerStatus.RegisteredToOtherUser)
                await PopUpNavigationService.ShowPopUp(typeof(DeviceAlreadyRegisteredPopup));
            else if (status != null)
                await ForgetClip();
        }

        /// <summary>
        /// The backend's answer, or null (said in an alert) when it could not be asked.
        /// </summary>
        private async Task<RegisterDeviceServerStatus?> Registration(Func<Task<RegisterDeviceServerStatus>> call)
        {
            // Only HttpRequestException is turned into null; any other exception reaches the
            // calling command.
            try
            {
                return await call();
            }
            catch (HttpRequestException)
            {
                await UserDialogs.AlertAsync(AppResources.NoInternetConnectionMessage);
                return null;
            }
        }

        private async Task ForgetClip()
        {
            // Disconnects first, then clears both stored ids to empty strings, which
            // UnregisterClip's IsNullOrEmpty check treats as no clip.
            await _connector.Disconnect();
            CrossSettings.Current.AddOrUpdateValue(PreferencesKeys.LastBleDevice, string.Empty);
            CrossSettings.Current.AddOrUpdateValue(DataKey.LastConnectedClipId, string.Empty);
        }

        private void ShowVibrationIntensity(VibrationIntensity intensity)
        {
            VibrationIntensity = intensity;
            // Any value other than Low or High shows the medium text.
            VibrationIntensityText = intensity switch
            {
                VibrationIntensity.Low => AppResources.VibrationIntensityLowButton,
                VibrationIntensity.High => AppResources.VibrationIntensityHighButton,
                _ => AppResources.VibrationIntensityMediumButton,
            };
        }

        private void ShowActivationPattern(ActivationPattern pattern)
        {
            ActivationPattern = pattern;
            // Any pattern other than Shake shows the Hold text.
            ActivationPatternText = pattern == ActivationPattern.Shake ? AppResources.ActivationPatternShakeButton : AppResources.ActivationPatternHoldButton;
        }
    }
}
