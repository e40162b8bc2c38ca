/*
 * Loads the compiled XAML of the onboarding overview page as the view of
 * OnboardingOverviewPageViewModel, adding no logic.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingOverviewPage : BasePage<OnboardingOverviewPageViewModel>
    {
        public OnboardingOverviewPage()
        {
            InitializeComponent();
        }
    }
}
