using System.Reactive;
using System.Threading.Tasks;
using QuataNia.Resx;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The demo Setup page of the guided tour: the overlay explains the updates entry, then the
    /// clip settings entry; Continue after the last one ends the tour on KpiFinishPage.
    /// </summary>
    public class MockedProfilePageViewModel : BaseViewModel
    {
        [Reactive]
        public bool IsUpdatesOverlayVisible { get; set; } = true;

        [Reactive]
        public string OverlayText { get; set; } = AppResources.SetupUpdatesOverlayText;

        [Reactive]
        public ReactiveCommand<Unit, Unit> NextOverlayCommand { get; set; }

        public MockedProfilePageViewModel()
        {
            NextOverlayCommand = ReactiveCommand.CreateFromTask(Handle_NextOverlayCommand);
        }

        private async Task Handle_NextOverlayCommand()
        {
            if (IsUpdatesOverlayVisible)
            {
                IsUpdatesOverlayVisible = false;
                OverlayText = AppResources.SetupClipSettingsOverlayText;
                return;
            }

            await NavigationService.Navigate<KpiFinishPageViewModel>();
        }
    }
}
