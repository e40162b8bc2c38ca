/*
 * Opens and closes popup pages on the popup stack. ShowPopUp does nothing when a page of the
 * requested type is already on the stack. Otherwise it clears every open popup, builds the page by
 * reflection, gives its popup view model the navigation service, parameters and confirmation
 * command, and pushes it. ClosePopUp removes the topmost popup that is not a NoConnectionPage. The
 * instance-wide isBusy flag makes a ShowPopUp call that overlaps another one return without
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels;
using QuataNia.Views;
using Rg.Plugins.Popup.Contracts;
using Sextant;

namespace QuataNia.Services.Impl
{
    public class PopUpNavigationService : IPopUpNavigationService
    {
        /// <summary>
        /// Reset only after PushAsync completes. If closing, construction or pushing throws, it
        /// stays true and every later ShowPopUp call returns at once.
        /// </summary>
        bool isBusy;
        private readonly IPopupNavigation _popupNavigationService;
        private readonly INavigationService _navigationService;

        public PopUpNavigationService(IPopupNavigation popupNavigation, INavigationService navigationService)
        {
            _popupNavigationService = popupNavigation;
            _navigationService = navigationService;
        }

        public async Task ShowPopUp(Type popUpType, Type popUpViewModel = null,
            Dictionary<string, object> popUpParameters = null, ReactiveUI.ReactiveCommand<object, System.Reactive.Unit> confirmarionCallBack = null)
        {
            if (!isBusy)
            {
                // Compares exact runtime types, so a subclass of popUpType on the stack does not
                // block the call.
                if (!_popupNavigationService.PopupStack.Any(x => x.GetType() == popUpType))
                {
                    // The flag is set before the existing popups are closed. Any ShowPopUp call
                    // made while this one closes them, then creates and pushes its page, returns at
                    // once and is dropped, not queued.
                    isBusy = true;
                    if (_popupNavigationService.PopupStack.Any())
                    {
                        await _popupNavigationService.PopAllAsync();
                    }
                    var popup = Activator.CreateInstance(popUpType);
                    if (popup is Rg.Plugins.Popup.Pages.PopupPage plupup)
                    {
                        // A given view model type is bound only if it derives from
                        // BasePopupPageViewModel. Otherwise the new instance is discarded and the
                        // page keeps its own BindingContext.
                        if (popUpViewModel != null)
                        {
                            var vm = Activator.CreateInstance(popUpViewModel);
                            if (vm is BasePopupPageViewModel viewModelPopUp)
                            {
                                viewModelPopUp.NavigationService = _navigationService;
                                viewModelPopUp.PopupParameters = popUpParameters;
                                viewModelPopUp.ConfirmationCallback = confirmarionCallBack;
                                plupup.BindingContext = vm;
                            }
                        }
                        else
                        {
                            // Without a view model type, the context the page set up itself
                            // receives the same three values. Any exception from those setters is
                            // swallowed.
                            try
                            {
                                if (plupup.BindingContext is BasePopupPageViewModel viewModelPopUp)
                                {
                                    viewModelPopUp.NavigationService = _navigationService;
                                    viewModelPopUp.PopupParameters = popUpParameters;
                                    viewModelPopUp.ConfirmationCallback = confirmarionCallBack;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }    
                    }
                    // The cast throws when popUpType is not a PopupPage, which leaves isBusy set.
                    await _popupNavigationService.PushAsync((Rg.Plugins.Popup.Pages.PopupPage)popup);
                    isBusy = false;
                }
            }
        }

        public async Task ClosePopUp()
        {
            // Pops only when something is open, so calling this with no popup does nothing. The
            // no-connection popup is left to ConnectionMonitor: the top one of the others is closed.
            if (_popupNavigationService.PopupStack.LastOrDefault(x => !(x is NoConnectionPage)) is Rg.Plugins.Popup.Pages.PopupPage popup)
            {
                // RemovePageAsync targets this exact page, so a NoConnectionPage above it stays on
                // the stack.
                await _popupNavigationService.RemovePageAsync(popup);
            }
        }
    }
}
