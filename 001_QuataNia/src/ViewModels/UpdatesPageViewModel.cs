/*
 * Mirrors an IFirmwareUpdater on the setup updates page. The constructor initializes the updater,
 * shows its current state and progress, and then follows its state and progress streams on the
 * main thread. ShowState maps each updater state to one of six screens, a status text, the clip
 * and server versions, and the flags the page binds. Opening the page starts a check while the
 * check screen is shown. The update commands download the firmware and upload it when the download
 * ends in Downloaded. ShowPopup picks the popup the updater asks for, and the update-available
 * popup gets StartUpdateCallback as its answer.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Enums;
using QuataNia.Resx;
using QuataNia.Services;
using QuataNia.Services.Interfaces;
using QuataNia.Views;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// Updates (Setup): the clip's firmware against the newest one, checked when the page opens and on request,
    /// and the update (download, transfer to the clip, restart) with its progress, all through IFirmwareUpdater.
    /// The popups the updater asks for come through the page (ShowPopup); the one offering the update starts it.
    /// </summary>
    public class UpdatesPageViewModel : BaseViewModel
    {
        /// <summary>
        /// ShowState derives the Is flags and CanCheck from this value. CheckScreen and
        /// NoUpdatesScreen have no Is flag of their own and differ only in ScreenState and
        /// CanCheck.
        /// </summary>
        public enum State
        {
            CheckScreen,
            NoUpdatesScreen,
            UpdateAvailableScreen,
            ProgressScreen,
            FailedScreen,
            FinishedScreen,
        }

        private readonly IFirmwareUpdater _firmwareUpdater;

        public UpdatesPageViewModel(IFirmwareUpdater firmwareUpdater)
        {
            _firmwareUpdater = firmwareUpdater;
            // Initialize runs before State and TotalProgress are read, so the first screen
            // reflects the updater after initialization.
            firmwareUpdater.Initialize();
            ShowState(firmwareUpdater.State);
            ShowProgress(firmwareUpdater.TotalProgress);
            // Both streams are moved to the main thread because their handlers set the properties
            // the page binds.
            firmwareUpdater.WhenStateChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(ShowState);
            firmwareUpdater.WhenTotalProgressChanged.ObserveOn(RxApp.MainThreadScheduler).Subscribe(ShowProgress);

            // Both update commands run only while the update-available screen is shown. Once the
            // updater reports a progress state, the screen changes and the buttons disable.
            var canUpdate = this.WhenAnyValue(x => x.ScreenState, s => s == State.UpdateAvailableScreen);
            CheckForUpdatesCommand = ReactiveCommand.CreateFromTask(() => _firmwareUpdater.CheckLatestFirmware());
            UpdateNowCommand = ReactiveCommand.CreateFromTask(StartUpdate, canUpdate);
            // The popup's button passes an argument that is ignored, and the same update runs as
            // with UpdateNowCommand.
            StartUpdateCallback = ReactiveCommand.CreateFromTask<object>(_ => StartUpdate(), canUpdate);
            GoBackCommand = ReactiveCommand.CreateFromObservable(() => NavigationService.GoBack());
        }

        [Reactive] public State ScreenState { get; set; }

        public IObservable<State> WhenScreenStateChanged => this.WhenAnyValue(x => x.ScreenState);

        [Reactive] public string StatusText { get; set; }

        [Reactive] public string ClipVersion { get; set; }

        [Reactive] public string LatestVersion { get; set; }

        [Reactive] public double Progress { get; set; }

        [Reactive] public string ProgressText { get; set; }

        [Reactive] public bool CanCheck { get; set; }

        [Reactive] public bool IsUpdateAvailable { get; set; }

        [Reactive] public bool IsUpdating { get; set; }

        [Reactive] public bool IsFailed { get; set; }

        [Reactive] public bool IsFinished { get; set; }

        public ReactiveCommand<Unit, bool> CheckForUpdatesCommand { get; }

        public ReactiveCommand<Unit, Unit> UpdateNowCommand { get; }

        /// <summary>
        /// The answer of FirmwareUpdatePopup's button.
        /// </summary>
        public ReactiveCommand<object, Unit> StartUpdateCallback { get; }

        public ReactiveCommand<Unit, Unit> GoBackCommand { get; }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // Only the check screen starts a check. Coming back to the page with a result, an
            // update under way or a failure keeps that screen as it is.
            if (ScreenState == State.CheckScreen)
                CheckForUpdatesCommand.Execute().Subscribe();
            return base.WhenNavigatedTo(parameters);
        }

        /// <summary>
        /// Any popup type other than the two named here shows the success popup.
        /// </summary>
        public Task ShowPopup(UpdateClipPopupType popup) => popup switch
        {
            UpdateClipPopupType.ClipNotConnected => PopUpNavigationService.ShowPopUp(typeof(OADClipNotConnectedPopup), typeof(OADClipNotConnectedPopupViewModel)),
            UpdateClipPopupType.UpdateAvailable => PopUpNavigationService.ShowPopUp(typeof(FirmwareUpdatePopup), typeof(FirmwareUpdatePopupViewModel), null, StartUpdateCallback),
            _ => PopUpNavigationService.ShowPopUp(typeof(FirmwareUpdateSuccessPopup)),
        };

        private async Task StartUpdate()
        {
            await _firmwareUpdater.DownloadFirmware();
            // The upload runs only when the updater reports Downloaded after the download. Any
            // other state, such as a failure, reaches the page through the state stream and
            // ShowState.
            if (_firmwareUpdater.State == OADState.Downloaded)
                await _firmwareUpdater.UploadFirmware();
        }

        private void ShowState(OADState state)
        {
            // The arms are tried in order, and the ranges rely on the order of the OADState
            // values. States from Downloading to ClipReconnecting show progress, Finished shows
            // the finished screen, states from DownloadFailed on show the failure, and anything
            // else shows the check screen.
            ScreenState = state switch
            {
                OADState.UpToDate => State.NoUpdatesScreen,
                OADState.UpdateAvailable => State.UpdateAvailableScreen,
                >= OADState.Downloading and <= OADState.ClipReconnecting => State.ProgressScreen,
                OADState.Finished => State.FinishedScreen,
                >= OADState.DownloadFailed => State.FailedScreen,
                _ => State.CheckScreen,
            };
            // States without a text of their own leave the status empty. Trim strips surrounding
            // whitespace from the two resource texts it is applied to.
            StatusText = state switch
            {
                OADState.Checking => AppResources.Initialization,
                OADState.ClipNotConnected => AppResources.NoConnection,
                OADState.UpToDate => AppResources.NoUpdatesAvailable,
                OADState.UpdateAvailable => AppResources.FirmwareUpdateTitle,
                OADState.Downloading or OADState.Downloaded => AppResources.DownloadFirmware,
                OADState.Uploading => AppResources.Update8clip,
                OADState.ClipRestarting or OADState.ClipReconnecting => AppResources.ActivityIndicatorText.Trim(),
                OADState.Finished => AppResources.UpdateSuccessful.Trim(),
                >= OADState.DownloadFailed => AppResources.FirmwareUploadFailedTitle,
                _ => string.Empty,
            };
            (ClipVersion, LatestVersion) = _firmwareUpdater.GetCurrentClipAndServerVersion();
            // && binds before ||, so a check is allowed on the check screen while no check runs,
            // or on the no-updates screen. For example, Checking gives false and UpToDate gives
            // true.
            CanCheck = ScreenState == State.CheckScreen && state != OADState.Checking || ScreenState == State.NoUpdatesScreen;
            IsUpdateAvailable = ScreenState == State.UpdateAvailableScreen;
            IsUpdating = ScreenState == State.ProgressScreen;
            IsFailed = ScreenState == State.FailedScreen;
            IsFinished = ScreenState == State.FinishedScreen;
        }

        private void ShowProgress(int percent)
        {
            // The updater reports whole percent, while the bar takes 0 to 1: 45 becomes 0.45 with
            // the text "45%".
            Progress = percent / 100d;
            ProgressText = percent + "%";
        }
    }
}
