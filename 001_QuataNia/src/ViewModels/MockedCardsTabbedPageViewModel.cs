/*
 * Runs the mocked cards tabbed page, which on arrival pushes a setup overlay popup wired to two
 * callbacks from this class. Choosing setup closes all popups and opens the mocked profile page.
 * An Android back from the overlay, or a NoConnectionPopupClosed message from
 * AppTabbedPageViewModel, closes all popups and pops two pages. The message subscription made in
 * the constructor lasts until WhenNavigatedFrom removes it.
 */
using System;
using Rg.Plugins.Popup.Services;
using ReactiveUI;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using QuataNia.Services;
using Sextant;
using System.Reactive;
using Xamarin.Forms;
using QuataNia.Views.Profile;
using System.Reactive.Subjects;
using QuataNia.Services.UserInteractions.Interfaces;
using QuataNia.Bluetooth;
using QuataNia.Common.Helpers.Contants;
using QuataNia.Bluetooth.Interfaces;
using Rg.Plugins.Popup.Pages;
using QuataNia.Views.ClipOnboarding;
using Rg.Plugins.Popup.Contracts;
using System.Reactive.Disposables;
using QuataNia.Services.Navigation.Interfaces;

namespace QuataNia.ViewModels
{
    public class MockedCardsTabbedPageViewModel : BaseTabbedPageViewModel
    {
        private readonly IPopupNavigation _popupNavigation;

        public delegate void TapSetup();
        public delegate void GoBack();

        /// <summary>
        /// Each read wraps OnSelectSetup in a new delegate; the popup keeps the one it received
        /// when it was pushed.
        /// </summary>
        private TapSetup selectSetupCallback
        {
            get
            {
                return new TapSetup(OnSelectSetup);
            }
        }

        private GoBack GoBackAndroidCommand
        {
            get
            {
                return new GoBack(GoBackAndroidHandler);
            }
        }

        public MockedCardsTabbedPageViewModel(IPopupNavigation popupNavigation)
        {
            _popupNavigation = popupNavigation;

            MessagingCenter.Subscribe<AppTabbedPageViewModel>(this,
                "NoConnectionPopupClosed",
                Handle_NoConnectionPopupClosed);
        }

        private void GoBackAndroidHandler()
        {
            // PopAllAsync is not awaited here, so the two-step back navigation starts before the
            // popups are gone.
            _popupNavigation.PopAllAsync();
            GoBackAndroid();
        }

        private void OnSelectSetup()
        {
            _popupNavigation.PopAllAsync();
            GoToSetupPage();
        }

        public void GoToSetupPage()
        {
            // The navigation observable is subscribed rather than awaited, so nothing here waits
            // for or reacts to its result.
            NavigationService.Navigate<MockedProfilePageViewModel>(null, null, false, false, false).Subscribe();
        }

        public async void GoBackAndroid()
        {
            await GoBackTwoSteps();
        }

        private async Task GoBackTwoSteps()
        {
            await NavigationService.GoBack(steps: 2).ToTask();
        }

        private async void Handle_NoConnectionPopupClosed(object sender)
        {
            // The setup overlay goes with the tour, as on Android back.
            await _popupNavigation.PopAllAsync();
            await GoBackTwoSteps();
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            MessagingCenter.Unsubscribe<AppTabbedPageViewModel>(this,
                "NoConnectionPopupClosed");

            ProcessNavigatedFromTab(parameters);

            return base.WhenNavigatedFrom(parameters);
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // The push is not awaited, so the base navigation handling goes on while the overlay
            // is being shown.
            _popupNavigation.PushAsync(new OpenSetupOverlayPopup(selectSetupCallback, GoBackAndroidCommand));

            return base.WhenNavigatedTo(parameters);
        }
    }
}
