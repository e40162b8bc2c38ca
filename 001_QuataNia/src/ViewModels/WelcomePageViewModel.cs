using System.Reactive;
using System.Reactive.Linq;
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

        /// <summary>
        /// As the page says: the content the app needs is downloaded first (when missing or outdated).
        /// </summary>
        private async Task Handle_ContinueCommand()
        {
            await DownloadStartAppDataIfNeed();
            await NavigationService.Navigate<OnboardingOverviewPageViewModel>();
        }
    }
}
