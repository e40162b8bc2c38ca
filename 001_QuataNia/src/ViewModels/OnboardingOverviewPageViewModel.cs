/*
 * Walks the user through the onboarding overview: four key-function slides, then the connect step.
 * The last slide's Continue stores the basics as completed, locally and on the server, and marks
 * the onboarding completed for the user. Connect marks its step in progress and picks its page by
 * whether the clip is connected now. Skip opens a confirmation popup that calls back into this
 * view model. Confirming it marks the open categories skipped and opens the office tab as the new
 * root.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Threading.Tasks;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Model.ClipOnboarding;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;
using QuataNia.Views;
using Plugin.Settings;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Rg.Plugins.Popup.Contracts;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// Onboarding overview: the basics (the key-function slides: clip, station, sensor belt, desk
    /// clip), then the connect step: the first setup, or straight to "Clip connected" (and on to
    /// the first calibration) when the clip is connected already. The basics complete the
    /// onboarding; connecting and calibrating the clip can follow now or later. Skipping asks
    /// first and marks every open category skipped.
    /// </summary>
    public class OnboardingOverviewPageViewModel : BaseViewModel
    {
        private readonly IUserManagement _userManagement;
        private readonly INetworkService _networkService;
        private readonly IPopupNavigation _popupNavigation;
        private readonly IConnector _connector;

        /// <summary>
        /// Fixed at four slides, built once in the constructor.
        /// </summary>
        public ObservableCollection<KeyFunctionsSlide> Slides { get; }

        /// <summary>
        /// Index of the current slide in Slides.
        /// </summary>
        [Reactive]
        public int SlidePosition { get; set; }

        /// <summary>
        /// The one slide flagged IsCurrent; ShowSlide keeps that flag in step.
        /// </summary>
        [Reactive]
        public KeyFunctionsSlide CurrentSlide { get; set; }

        /// <summary>
        /// Set once the last slide is passed; the skip step reads it to leave the completed basics
        /// alone.
        /// </summary>
        [Reactive]
        public bool IsBasicsFinished { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> NextSlideCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> ConnectClipCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> SkipCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> ConfirmSkipCommand { get; set; }

        public OnboardingOverviewPageViewModel(IUserManagement userManagement, INetworkService networkService,
            IPopupNavigation popupNavigation, IConnector connector)
        {
            _connector = connector;
            _userManagement = userManagement;
            _networkService = networkService;
            _popupNavigation = popupNavigation;

            // Every slide is created active.
            Slides = new ObservableCollection<KeyFunctionsSlide>
            {
                NewSlide(AppResources.KeyFunctionsFirstSlideTitle, AppResources.KeyFunctionsFirstSlideText),
                NewSlide(AppResources.KeyFunctionsSecondSlideTitle, AppResources.KeyFunctionsSecondSlideText),
                NewSlide(AppResources.KeyFunctionsThirdSlideTitle, AppResources.KeyFunctionsThirdSlideText),
                NewSlide(AppResources.KeyFunctionsFourthSlideTitle, AppResources.KeyFunctionsFourthSlideText),
            };
            // Marks the first slide current before any command can run.
            ShowSlide(0);

            NextSlideCommand = ReactiveCommand.CreateFromTask(Handle_NextSlideCommand);
            ConnectClipCommand = ReactiveCommand.CreateFromTask(Handle_ConnectClipCommand);
            // The popup gets this view model, which it uses to confirm or cancel the skip.
            SkipCommand = ReactiveCommand.CreateFromTask(() => _popupNavigation.PushAsync(new SkipOnboardingConfirmPopup(this)));
            ConfirmSkipCommand = ReactiveCommand.CreateFromTask(Handle_ConfirmSkipCommand);
        }

        private static KeyFunctionsSlide NewSlide(string title, string description) =>
            new KeyFunctionsSlide { Title = title, Description = description, IsActive = true };

        /// <summary>
        /// Clears the previous slide's flag so that only one slide is current; a position outside 0
        /// to Slides.Count - 1 makes the indexer throw.
        /// </summary>
        private void ShowSlide(int position)
        {
            if (CurrentSlide != null)
                CurrentSlide.IsCurrent = false;
            SlidePosition = position;
            CurrentSlide = Slides[position];
            CurrentSlide.IsCurrent = true;
        }

        /// <summary>
        /// Continue on the last slide finishes the basics: stored locally and on the server, and
        /// the onboarding counts as completed from here on.
        /// </summary>
        private async Task Handle_NextSlideCommand()
        {
            // With four slides, positions 0 to 2 advance by one and position 3 finishes the
            // basics.
            if (SlidePosition < Slides.Count - 1)
            {
                ShowSlide(SlidePosition + 1);
                return;
            }

            // The local flag is stored first, then the server status, then the user's onboarding
            // state; IsBasicsFinished changes only after all three succeed.
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsKeyFunctionsOnboardingShowed, true);
            await _networkService.UpdateOnboarding(OndoardingCategoryType.Basics, OnboardingStatus.Completed);
            await _userManagement.SetOnboardingCompleted();
            IsBasicsFinished = true;
        }

        private async Task Handle_ConnectClipCommand()
        {
            // The step is marked in progress before either page opens.
            await _networkService.UpdateOnboarding(OndoardingCategoryType.ConnectClip, OnboardingStatus.InProgress);
            // A connected clip skips the setup and goes to the "Clip connected" page.
            if (_connector.IsDeviceConnected)
                await NavigationService.Navigate<OverviewConnectFinishPageViewModel>();
            else
                await NavigationService.Navigate<FirstSetupPageViewModel>();
        }

        private async Task Handle_ConfirmSkipCommand()
        {
            // The confirmation popup, and any other popup, closes before the server calls.
            await _popupNavigation.PopAllAsync();
            // Basics already completed are not overwritten with Skipped.
            if (!IsBasicsFinished)
                await _networkService.UpdateOnboarding(OndoardingCategoryType.Basics, OnboardingStatus.Skipped);
            await _networkService.UpdateOnboarding(OndoardingCategoryType.ConnectClip, OnboardingStatus.Skipped);
            await _networkService.UpdateOnboarding(OndoardingCategoryType.Calibrate, OnboardingStatus.Skipped);
            await _userManagement.SetOnboardingCompleted();
            // Opens the office tab as the new root, so back does not return here.
            await NavigationService.NavigateToOfficeTab();
        }
    }
}
