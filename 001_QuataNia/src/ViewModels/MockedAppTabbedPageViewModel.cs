/*
 * Keeps the mocked tabbed page in step with the no-connection popup. The constructor subscribes to
 * the NoConnectionPopupClosed message from AppTabbedPageViewModel, and each such message, like an
 * Android back press, pops two pages at once. WhenNavigatedFrom drops the subscription, so
 * messages sent after leaving the page no longer navigate.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using QuataNia.Bluetooth.Interfaces;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class MockedAppTabbedPageViewModel : BaseTabbedPageViewModel
    {
        public MockedAppTabbedPageViewModel()
        {
            MessagingCenter.Subscribe<AppTabbedPageViewModel>(this,
                "NoConnectionPopupClosed",
                Handle_NoConnectionPopupClosed);
        }

        private async void Handle_NoConnectionPopupClosed(object sender)
        {
            await GoBackTwoSteps();
        }

        public async void GoBackAndroid()
        {
            await GoBackTwoSteps();
        }

        private async Task GoBackTwoSteps()
        {
            await NavigationService.GoBack(2).ToTask();
        }

        public override IObservable<Unit> WhenNavigatedFrom(Sextant.INavigationParameters parameters)
        {
            MessagingCenter.Unsubscribe<AppTabbedPageViewModel>(this,
                "NoConnectionPopupClosed");

            ProcessNavigatedFromTab(parameters);

            return base.WhenNavigatedFrom(parameters);
        }
    }
}
