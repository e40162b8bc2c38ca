/*
 * Code-behind for a page that hides its navigation bar and then loads its compiled XAML, with the
 * view model type given through BasePage.
 */
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImprintPage : BasePage<ImprintPageViewModel>
    {
        public ImprintPage()
        {
            // The attached setting only takes effect when a NavigationPage hosts this page.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
    }
}
