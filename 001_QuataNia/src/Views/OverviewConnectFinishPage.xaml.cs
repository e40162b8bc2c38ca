/*
 * Defines a XAML-compiled page that passes OverviewConnectFinishPageViewModel as the type argument
 * of BasePage and only loads its markup.
 */
using QuataNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OverviewConnectFinishPage : BasePage<OverviewConnectFinishPageViewModel>
    {
        public OverviewConnectFinishPage()
        {
            // Builds the controls declared in the XAML, so this must run before any of them are
            // accessed.
            InitializeComponent();
        }
    }
}
