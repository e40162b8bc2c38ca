using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using Sextant;
using Splat;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// "Ooops": the clip is not connected. The button closes the popup and opens the clip
    /// settings to connect it; the cancel label only closes.
    /// </summary>
    public class OADClipNotConnectedPopupViewModel : BasePopupPageViewModel
    {
        public ReactiveCommand<Unit, Unit> NavigateButtonCommand { get; }

        public OADClipNotConnectedPopupViewModel()
        {
            // The popup makes one of these itself; PopUpNavigationService sets the same service.
            NavigationService = Locator.Current.GetService<INavigationService>();
            NavigateButtonCommand = ReactiveCommand.CreateFromTask(Handle_NavigateButtonCommand);
        }

        private async Task Handle_NavigateButtonCommand()
        {
            await NavigateBack();
            await NavigationService.Navigate<ClipSettingsPageViewModel>();
        }
    }
}
