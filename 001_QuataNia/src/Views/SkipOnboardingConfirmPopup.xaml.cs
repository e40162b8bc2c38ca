using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace QuataNia.Views
{
    public partial class SkipOnboardingConfirmPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public SkipOnboardingConfirmPopup(OnboardingOverviewPageViewModel model)
        {
            InitializeComponent();
            // The XAML binds ConfirmSkipCommand, so the overview screen's model supplies the skip
            // action.
            BindingContext = model;
        }
    }
}
