/*
 * Xamarin.Forms code-behind page bound through BasePage to KpiStartPageViewModel.
 */
using QuataNia.ViewModels;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class KpiStartPage : BasePage<KpiStartPageViewModel>
    {
        public KpiStartPage()
        {
            // Builds the layout declared in the page's XAML.
            InitializeComponent();
        }
    }
}
