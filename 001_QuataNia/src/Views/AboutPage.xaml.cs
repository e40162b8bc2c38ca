/*
 * Builds a page, typed by its view model through a generic base, that hides the navigation bar and
 * loads its compiled XAML.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : BasePage<AboutPageViewModel>
    {
        public AboutPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
    }
}
