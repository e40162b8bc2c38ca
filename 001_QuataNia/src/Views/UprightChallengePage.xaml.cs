/*
 * Loads the upright challenge page's XAML as the view of UprightChallengePageViewModel.
 */
using QuataNia.ViewModels;

namespace QuataNia.Views
{
    public partial class UprightChallengePage : BasePage<UprightChallengePageViewModel>
    {
        public UprightChallengePage()
        {
            InitializeComponent();
        }
    }
}
