using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The first onboarding screen after login or registration: a welcome, then the onboarding
    /// overview.
    /// </summary>
    public class WelcomePageViewModel : BaseViewModel
    {
        [Reactive]
        public ReactiveCommand<Unit, Unit> ContinueCommand { get; set; }

        public WelcomePageViewModel()
        {
            ContinueCommand = ReactiveCommand.CreateFromTask(Handle_ContinueCommand);
        }

        private async Task Handle_ContinueCommand()
        {
            await NavigationService.Navigate<OnboardingOverviewPageViewModel>();
        }
    }
}
