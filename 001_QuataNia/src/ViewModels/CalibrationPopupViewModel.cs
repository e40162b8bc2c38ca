/*
 * Runs the timed clip calibration shown in a popup. StartCalibration fades in the instruction
 * video, fills a progress value from 0 to 100 over 2.5 seconds, writes the calibration command to
 * the clip's Bluetooth characteristic, shows the done message and then closes through the
 * confirmation callback. The characteristic proxy is created in the constructor only when a device
 * and its clip characteristic are present; without it the write is skipped. Closing records in
 * settings that the first calibration has happened.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using QuataNia.Bluetooth;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Bluetooth.Proxies;
using QuataNia.Common.Enums;
using QuataNia.Extensions;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using Plugin.Settings;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Essentials;
using Xamarin.Forms;
using Thickness = Xamarin.Forms.Thickness;

namespace QuataNia.ViewModels
{
    public class CalibrationPopupViewModel : BasePopupPageViewModel
    {
        /// <summary>
        /// Hex string that FromHexString turns into bytes before it is written to the clip.
        /// </summary>
        private const string CalibrateClipDataCommand = "000A00";
        
        private ClipCharacteristicProxy clipCharacteristicProxy;
        private IConnector _connector;

        [Reactive]
        public float CalibrationProgress { get; set; }
        
        [Reactive]
        public string CalibrationProgressLabelText { get; set; }
        
        [Reactive]
        public string InstructionLabelText { get; set; }
        
        [Reactive]
        public bool IsVideoVisible { get; set; }
        
        [Reactive]
        public bool IsCalibrationStarted { get; set; }
        
        [Reactive]
        public string InvitationText { get; set; }
        
        [Reactive]
        public double VideoOpacity { get; set; }
        
        /// <summary>
        /// Worked out from the screen width in device-independent units: 1080 pixels at density 3
        /// is 360 units, and 360 / 3.03 ≈ 118.8.
        /// </summary>
        public double HeightVideo => GetVideoContentHeight();
        
        /// <summary>
        /// For example, a screen 360 units wide gives 280.
        /// </summary>
        public double LabelWidth => GetLabelWidth();
        /// <summary>
        /// Places the progress text 20 units below the bottom of the video height.
        /// </summary>
        public Thickness ProgressTextMargin => new Thickness(0, GetVideoContentHeight() + 20, 0, 0);

        public CalibrationPopupViewModel()
        {
            _connector = Locator.Current.GetService<IConnector>();
            SetupProxy();
        }

        private void SetupProxy()
        {
            if (_connector.IsDeviceConnected && BluetoothConnector.Instance.ClipCharacteristic != null)
            {
                clipCharacteristicProxy = new ClipCharacteristicProxy(BluetoothConnector.Instance.ClipCharacteristic);
            }
        }
        
        public async void StartCalibration()
        {
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Office.OfficeInteraction.CalibrationButton);
            CalibrationProgressLabelText = $"{Math.Round(CalibrationProgress)}% {AppResources.StatisticsEvaluationTrainingSessionsCompleted}";
            IsCalibrationStarted = true;
            IsVideoVisible = true;
            // Not awaited: the video opacity goes to 1 about 350 ms later on the main thread while
            // the method goes on.
            Task.Delay(350).ContinueWith((t)=>
            {
                Device.BeginInvokeOnMainThread(() => VideoOpacity = 1);
            });
            await Task.Delay(1000);

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            while (stopwatch.Elapsed.TotalMilliseconds < 2500)
            {
                var delayBetweenSteps = 25;
                // Progress is the elapsed time divided by the 25 ms step, so 2500 ms maps to 100;
                // 1250 ms, for example, gives 50%. The last pass can stop just below 100, so the
                // line after the loop sets 100.
                CalibrationProgress = (float)(stopwatch.Elapsed.TotalMilliseconds * 1 / delayBetweenSteps);
                CalibrationProgressLabelText = $"{Math.Round(CalibrationProgress)}% {AppResources.StatisticsEvaluationTrainingSessionsCompleted}";
                await Task.Delay(delayBetweenSteps);
            }

            CalibrationProgress = 100;
            // The bar is driven by time, not by the clip, and the command is sent only once
            // progress shows as complete.
            CalibrateClipData();
            CalibrationProgressLabelText = $"{Math.Round(CalibrationProgress)}% {AppResources.StatisticsEvaluationTrainingSessionsCompleted}";
            stopwatch.Stop();
            stopwatch.Reset();
            await Task.Delay(1000);
            CalibrationProgressLabelText = AppResources.CoachMessageOfcCalibrationDone;
            await Task.Delay(1000);
            CloseCalibrationPopup();
        }

        private void CalibrateClipData()
        {
            if(BluetoothConnector.Instance.IsDeviceConnected)
            {
                // If no proxy was created in the constructor, the write is skipped; write errors
                // are logged to Crashlytics.
                clipCharacteristicProxy?.Write(CalibrateClipDataCommand.FromHexString(), WriteBleErrorToAppCenter);
            }
        }
        
        private void CloseCalibrationPopup(bool isFinished = true)
        {
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipCalibrationFirstTime, false);
            if (Device.RuntimePlatform == Device.Android)
            {
                IsVideoVisible = false;
            }
            // Passes whether calibration finished; the only call here uses the default, true.
            ConfirmationCallback?.Execute(isFinished).Subscribe();
        }
        
        private void WriteBleErrorToAppCenter(Exception error)
        {
            CrossFirebaseCrashlytics.Current.LogException(error);
        }
        
        private double GetVideoContentHeight()
        {
            return DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density / 3.03;
        }

        private double GetLabelWidth()
        {
            return (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density) - 80;
        }
    }
}
