using System.Threading.Tasks;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The end of the guided tour: the tour counts as completed and Continue opens the real tabs
    /// on the office tab, dropping the tour's pages.
    /// </summary>
    public class KpiFinishPageViewModel : OnboardingFinishPageViewModel
    {
        public KpiFinishPageViewModel(INetworkService networkService) : base(networkService, OndoardingCategoryType.AppTour)
        {
        }

        protected override async Task GoOn() => await NavigationService.NavigateToOfficeTab();
    }
}
