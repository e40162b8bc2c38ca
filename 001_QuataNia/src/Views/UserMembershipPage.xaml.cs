/*
 * Code-behind for a Xamarin.Forms page typed on UserMembershipPageViewModel through BasePage, with
 * its navigation bar hidden.
 */
using QuataNia.ViewModels;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class UserMembershipPage : BasePage<UserMembershipPageViewModel>
    {
        public UserMembershipPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
    }
}
