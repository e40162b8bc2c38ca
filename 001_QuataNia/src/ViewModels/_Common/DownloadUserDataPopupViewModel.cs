/*
 * Runs the popup that downloads the user's device and exercise data. The opener sets the two
 * Required flags and calls SetDownloadSizeText, which shows the size, checks the free space and
 * enables the button. The button runs Download while no download has succeeded, and afterwards
 * closes the popup. Download builds a list of steps: devices, then three media steps per slide
 * inserted once the devices are in, then exercises. It runs the steps in turn, moves the progress
 * after each, and stops at the first failure or on cancel. Only a full success marks the data
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuataNia.ViewModels._Common
{
    /// <summary>
    /// The download-your-data popup: the size of what is to be downloaded (a warning, and the button disabled, when
    /// the phone has too little space), then the devices with their slides' media and the exercises' media step by
    /// step with the progress, then Continue, which closes it. Cancel (not now) closes it, while downloading after
    /// the step under way. A complete download marks the start-up data cached, with its time.
    /// </summary>
    public class DownloadUserDataPopupViewModel : BasePopupPageViewModel
    {
        /// <summary>
        /// The button's background for the enabled and the disabled state, set together with
        /// IsButtonEnabled by SetButtonEnabled.
        /// </summary>
        private static readonly Color EnabledColor = Color.FromHex("#049CAF");
        private static readonly Color DisabledColor = Color.FromHex("#B5B5B5");

        private readonly ICachedDataManager _cachedDataManager;
        private readonly IProgramManager _programManager;
        private readonly IDeviceManager _deviceManager;
        private readonly IConnectivity _connectivity;
        /// <summary>
        /// Set by cancel and read between download steps, so a cancel takes effect after the step
        /// under way.
        /// </summary>
        private bool _isCancelled;

        public DownloadUserDataPopupViewModel(ICachedDataManager cachedDataManager, IProgramManager programManager,
            IDeviceManager deviceManager, IConnectivity connectivity)
        {
            _cachedDataManager = cachedDataManager;
            _programManager = programManager;
            _deviceManager = deviceManager;
            _connectivity = connectivity;

            TitlePopup = AppResources.DownloadCoachingTitle;
            DescriptionPopup = AppResources.DownloadCoachingText;
            IconSourcePopup = "update_cloud.svg";
            ConfirmButtonText = AppResources.DownloadNowButtonText;
            DownloadSizeText = AppResources.DownloadDataCalculatingLabel;
            (IsDownloadSizeTextVisible, IsCancelLabelVisible) = (true, true);
            // The button stays disabled until SetDownloadSizeText has checked that the data fits.
            SetButtonEnabled(false);
            // With a command bound, the button's CanExecute decides whether it is enabled.
            ButtonCommand = ReactiveCommand.CreateFromTask(() => IsDownloadSucceed ? NavigateBack() : Download(),
                this.WhenAnyValue(x => x.IsButtonEnabled));
            // Cancel closes the popup at once. A running Download sees the flag before its next
            // step and returns without marking anything cached.
            CancelDownloadCommant = ReactiveCommand.CreateFromTask(() =>
            {
                _isCancelled = true;
                return NavigateBack();
            });
        }

        /// <summary>
        /// Read by both SetDownloadSizeText and Download, so it must be set before
        /// SetDownloadSizeText is called.
        /// </summary>
        public bool IsProgramDataRequired { get; set; }

        public bool IsDeviceDataRequired { get; set; }

        /// <summary>
        /// Once true, the button closes the popup instead of downloading again. After a failure it
        /// stays false, so the button retries.
        /// </summary>
        public bool IsDownloadSucceed { get; private set; }

        [Reactive] public string TitlePopup { get; set; }
        [Reactive] public string DescriptionPopup { get; set; }
        [Reactive] public string IconSourcePopup { get; set; }
        [Reactive] public string ConfirmButtonText { get; set; }
        [Reactive] public string DownloadSizeText { get; set; }
        [Reactive] public bool IsDownloadSizeTextVisible { get; set; }
        [Reactive] public bool IsInsufficientStorageSpaceVisible { get; set; }
        [Reactive] public bool IsDownloadProgressVisible { get; set; }
        [Reactive] public double DownloadProgress { get; set; }
        [Reactive] public string DownloadProgressLabel { get; set; }
        [Reactive] public bool IsDownloadProgressLabelVisible { get; set; }
        [Reactive] public bool IsCompleteIconVisible { get; set; }
        [Reactive] public bool IsButtonVisible { get; set; } = true;
        [Reactive] public bool IsButtonEnabled { get; set; }
        [Reactive] public Color ButtonBackgroundColor { get; set; }
        [Reactive] public bool IsCancelLabelVisible { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> ButtonCommand { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> CancelDownloadCommant { get; set; }

        /// <summary>
        /// The size of the data asked for, and whether it fits on the phone. On mobile data rather than Wi-Fi the no-Wi-Fi
        /// advice shows too.
        /// </summary>
        public async Task SetDownloadSizeText()
        {
            // The no-Wi-Fi title and text replace the defaults only when the phone is connected
            // without a Wi-Fi profile.
            if (_connectivity.IsConnected && !Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                (TitlePopup, DescriptionPopup) = (AppResources.DownloadDataNoWifiTitle, AppResources.DownloadDataNoWifiDescription);
            // The size covers only the kinds of data flagged as required.
            var size = await _cachedDataManager.GetAdditionalContentSize(IsProgramDataRequired, IsDeviceDataRequired);
            DownloadSizeText = AppResources.DownloadDataSizeLabel + FormatSize(size);
            IsInsufficientStorageSpaceVisible = !_cachedDataManager.IsDeviceSpaceEnough(size);
            SetButtonEnabled(!IsInsufficientStorageSpaceVisible);
        }

        /// <summary>
        /// Hides the size and button and shows the progress at 0%. It clears the cancel flag so a
        /// retry after a cancelled run can proceed.
        /// </summary>
        private async Task Download()
        {
            (IsButtonVisible, IsDownloadSizeTextVisible) = (false, false);
            (IsDownloadProgressVisible, IsDownloadProgressLabelVisible) = (true, true);
            _isCancelled = false;
            ShowProgress(0, 1);

            // The order matters: the device step is index 0 whenever device data is required,
            // which the slide insertion below relies on.
            var steps = new List<Func<Task<bool>>>();
            if (IsDeviceDataRequired)
                steps.Add(_deviceManager.DownloadAllDevices);
            if (IsProgramDataRequired)
                steps.Add(_programManager.DownloadAllExercises);
            var ok = true;
            // The loop ends at the first step returning false, on cancel, or after the last step.
            // The list may grow while it runs.
            for (var i = 0; i < steps.Count && ok && !_isCancelled; i++)
            {
                // The devices' step adds one step per slide medium once the devices are known.
                ok = await steps[i]();
                // Slide media is inserted right after the devices, ahead of the exercises. With
                // two slides and both kinds required, the list grows from 2 to 8 steps, so the
                // first progress shown is 1/8, or 13%.
                if (i == 0 && IsDeviceDataRequired && ok)
                    steps.InsertRange(1, SlideMediaSteps());
                ShowProgress(i + 1, steps.Count);
            }
            // A cancelled run leaves the cached flags and the popup's texts untouched.
            if (_isCancelled)
                return;

            // With no steps at all, ok stays true, and the start-up data is still marked cached.
            IsDownloadSucceed = ok;
            if (ok)
            {
                if (IsDeviceDataRequired)
                    _deviceManager.SetIsDataCached(true);
                if (IsProgramDataRequired)
                    _programManager.SetIsDataCached(true);
                _cachedDataManager.SetIsStartAppDataCached(true);
                _cachedDataManager.SetDataCachedTimeStamp();
            }
            IsCompleteIconVisible = ok;
            // On failure the description shows the cancel text resource, and the button becomes
            // TryAgain, which runs Download again.
            DescriptionPopup = ok ? string.Empty : AppResources.DownloadDataCancelButton;
            ConfirmButtonText = ok ? AppResources.Continue : AppResources.TryAgain;
            (IsButtonVisible, IsCancelLabelVisible) = (true, !ok);
        }

        /// <summary>
        /// ToList makes the three steps per slide once, from the slides known after the device
        /// download.
        /// </summary>
        private IEnumerable<Func<Task<bool>>> SlideMediaSteps() =>
            _deviceManager.GetAllSlides().SelectMany(slide => new Func<Task<bool>>[]
            {
                () => _deviceManager.DownloadPortraitVideo(slide),
                () => _deviceManager.DownloadLandscapeVideo(slide),
                () => _deviceManager.DownloadThumbnail(slide),
            }).ToList();

        private void ShowProgress(int done, int count)
        {
            // A count of zero reads as complete, so the fraction never divides by zero.
            DownloadProgress = count == 0 ? 1 : (double)done / count;
            // Rounded to whole percent, e.g. 1/8 = 0.125 shows "13%".
            DownloadProgressLabel = $"{Math.Round(DownloadProgress * 100)}%";
        }

        private void SetButtonEnabled(bool enabled) =>
            (IsButtonEnabled, ButtonBackgroundColor) = (enabled, enabled ? EnabledColor : DisabledColor);

        /// <summary>
        /// Binary units, with a decimal point whatever the phone's culture: 1,572,864 bytes gives
        /// "1.5 MB", 2,048 gives "2.0 KB", and 500 gives "500 B".
        /// </summary>
        private static string FormatSize(long bytes) =>
            bytes >= 1 << 20 ? ((double)bytes / (1 << 20)).ToString("0.0 MB", CultureInfo.InvariantCulture)
            : bytes >= 1 << 10 ? ((double)bytes / (1 << 10)).ToString("0.0 KB", CultureInfo.InvariantCulture)
            : bytes + " B";
    }
}
