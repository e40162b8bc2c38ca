using System;
using System.Linq;
using System.Reactive.Linq;
using QuataNia.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClipSettingsPage : BasePage<ClipSettingsPageViewModel>
    {
        private ClipSettingsPopup _popup;

        /// <summary>
        /// ClipSettingsPopup shows the pairing with the page's view model as its binding context: it opens (and
        /// fades in) when the view model starts pairing and closes when it ends, wherever it is in the popup stack (a
        /// popup that is no longer shown is left alone).
        /// </summary>
        public ClipSettingsPage()
        {
            InitializeComponent();
            this.WhenAnyValue(x => x.ViewModel.IsPairing).Skip(1).ObserveOn(RxApp.MainThreadScheduler).Subscribe(async pairing =>
            {
                if (pairing)
                {
                    _popup = new ClipSettingsPopup { BindingContext = ViewModel };
                    await PopupNavigation.Instance.PushAsync(_popup);
                    _popup.IsOpened = true;
                }
                else if (_popup != null && PopupNavigation.Instance.PopupStack.Contains(_popup))
                {
                    await PopupNavigation.Instance.RemovePageAsync(_popup);
                }
            });
        }
    }
}
