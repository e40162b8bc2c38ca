/*
 * Code-behind for a page typed to PrivacyPageViewModel through BasePage, shown without a
 * navigation bar.
 */
using QuataNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPage : BasePage<PrivacyPageViewModel>
    {
        public PrivacyPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // Builds the page's controls from its compiled XAML.
            InitializeComponent();
        }
    }
}
