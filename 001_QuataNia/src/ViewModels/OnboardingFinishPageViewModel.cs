using System;
using System.Reactive;
using System.Threading.Tasks;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// A page that ends an onboarding step: Continue marks the step's category completed on the
    /// server, then goes on to what follows the step.
    /// </summary>
    public abstract class OnboardingFinishPageViewModel : BaseViewModel
    {
        private readonly INetworkService _networkService;
        private readonly OndoardingCategoryType _category;

        [Reactive]
        public ReactiveCommand<Unit, Unit> ContinueButtonCommand { get; set; }

        protected OnboardingFinishPageViewModel(INetworkService networkService, OndoardingCategoryType category)
        {
            _networkService = networkService;
            _category = category;
            ContinueButtonCommand = ReactiveCommand.CreateFromTask(Handle_ContinueButtonCommand);
        }

        private async Task Handle_ContinueButtonCommand()
        {
            await _networkService.UpdateOnboarding(_category, OnboardingStatus.Completed);
            await GoOn();
        }

        protected abstract Task GoOn();
    }

    public static class OfficeTabNavigation
    {
        /// <summary>
        /// The main tabs on the office tab, as the new root: back cannot return to the onboarding.
        /// </summary>
        public static IObservable<Unit> NavigateToOfficeTab(this INavigationService navigationService)
        {
            var param = new NavigationParameters();
            param.CreateTabs(typeof(OfficeCoachCardsPageViewModel), typeof(ExerciseOverviewPageViewModel));
            param.SelectTab(typeof(OfficeCoachCardsPageViewModel));
            return navigationService.Navigate<AppTabbedPageViewModel>(param, clearNavigation: true);
        }
    }
}
