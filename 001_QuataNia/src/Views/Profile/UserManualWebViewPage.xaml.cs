/*
 * Xamarin.Forms page code-behind whose BasePage type argument is UserManualWebViewPageViewModel.
 */
using QuataNia.ViewModels;

using Xamarin.Forms;

namespace QuataNia.Views.Profile
{
    public partial class UserManualWebViewPage : BasePage<UserManualWebViewPageViewModel>
    {
        public UserManualWebViewPage()
        {
            // Builds the controls declared in the XAML, which are null until then.
            InitializeComponent();
        }
    }
}
