using System;
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.ClipOnboarding
{
    /// <summary>
    /// The tour's overlay over the office tab pointing at the setup link: tapping the link runs
    /// tapSetup, Android back runs goBack.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpenSetupOverlayPopup : PopupPage
    {
        private readonly MockedCardsTabbedPageViewModel.TapSetup _tapSetup;
        private readonly MockedCardsTabbedPageViewModel.GoBack _goBack;

        public OpenSetupOverlayPopup(MockedCardsTabbedPageViewModel.TapSetup tapSetup, MockedCardsTabbedPageViewModel.GoBack goBack)
        {
            _tapSetup = tapSetup;
            _goBack = goBack;
            InitializeComponent();
        }

        private void OnSetupTapped(object sender, EventArgs e) => _tapSetup();

        protected override bool OnBackButtonPressed()
        {
            _goBack();
            return true;
        }
    }
}
