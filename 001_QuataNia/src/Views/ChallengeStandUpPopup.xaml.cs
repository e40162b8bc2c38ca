using Rg.Plugins.Popup.Pages;

namespace QuataNia.Views
{
    /// <summary>
    /// Shown through IPopUpNavigationService.ShowPopUp with ChallengeStandUpPopupViewModel as its binding context.
    /// </summary>
    public partial class ChallengeStandUpPopup : PopupPage
    {
        public ChallengeStandUpPopup()
        {
            InitializeComponent();
        }
    }
}
