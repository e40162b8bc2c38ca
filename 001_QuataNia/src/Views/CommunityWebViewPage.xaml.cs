/*
 * Builds the community web view page, typed to its view model through BasePage, and shows it
 * without a navigation bar.
 */
using QuataNia.ViewModels;
using Xamarin.Forms;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace QuataNia.Views
{
    public partial class CommunityWebViewPage : BasePage<CommunityWebViewPageViewModel>
    {

        public CommunityWebViewPage()
        {
            InitializeComponent();
            // This takes effect only when the page sits inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
        }

    }
}
