using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using ReactiveUI;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The view model of a popup page. PopUpNavigationService hands it the navigation service,
    /// the parameters the opener passed and the opener's callback for the popup's answer.
    /// </summary>
    public class BasePopupPageViewModel : ReactiveObject
    {
        public INavigationService NavigationService { get; set; }

        public Dictionary<string, object> PopupParameters { get; set; }

        public ReactiveCommand<object, Unit> ConfirmationCallback { get; set; }

        /// <summary>
        /// Closes the popup on top; nothing happens when none is open.
        /// </summary>
        public async Task NavigateBack()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAsync();
        }
    }
}
