/*
 * Loads the compiled XAML of the welcome page as the view of WelcomePageViewModel, adding no
 * logic.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : BasePage<WelcomePageViewModel>
    {
        public WelcomePage()
        {
            InitializeComponent();
        }
    }
}
