/*
 * Checks that the popup service keeps the shared popup stack free of duplicates and replaces what
 * is open when a different popup is shown. It also checks that the view model it attaches receives
 * the caller's parameters and can close the popup again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuataNia.Services.Impl;
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace QuataNia.Tests
{
    public class PopUpNavigationServiceTests
    {
        public class FirstPopup : PopupPage { }

        public class SecondPopup : PopupPage { }

        [Fact]
        public async Task APopupAlreadyShownIsNotPushedAgainAndANewOneClosesTheOthersFirst()
        {
            // The popup pages need Android platform services in place before they can be created.
            Device.PlatformServices = new AndroidPlatformServices();
            var popups = PopupNavigation.Instance;
            // PopupNavigation.Instance is shared across tests, so popups left open earlier are
            // cleared first.
            await popups.PopAllAsync();
            var service = new PopUpNavigationService(popups, null);

            await service.ShowPopUp(typeof(FirstPopup));
            await service.ShowPopUp(typeof(FirstPopup));
            Assert.IsType<FirstPopup>(Assert.Single(popups.PopupStack));

            var parameters = new Dictionary<string, object> { ["Command"] = null };
            await service.ShowPopUp(typeof(SecondPopup), typeof(BasePopupPageViewModel), parameters);
            var shown = Assert.IsType<SecondPopup>(Assert.Single(popups.PopupStack));
            var viewModel = Assert.IsType<BasePopupPageViewModel>(shown.BindingContext);
            // The view model holds the very dictionary that was passed in, not a copy.
            Assert.Same(parameters, viewModel.PopupParameters);

            // Closing the popup from its view model empties the stack.
            await viewModel.NavigateBack();
            Assert.Empty(popups.PopupStack);
        }
    }
}
