using System.Threading.Tasks;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// "Clip connected": the connect step of the onboarding is done; Continue leads to the first
    /// calibration.
    /// </summary>
    public class OverviewConnectFinishPageViewModel : OnboardingFinishPageViewModel
    {
        public OverviewConnectFinishPageViewModel(INetworkService networkService) : base(networkService, OndoardingCategoryType.ConnectClip)
        {
        }

        protected override async Task GoOn() => await NavigationService.Navigate<FirstCalibrationPageViewModel>();
    }
}
