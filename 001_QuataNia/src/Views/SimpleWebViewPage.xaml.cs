/*
 * Loads the compiled XAML of the simple web view page as the view of SimpleWebViewPageViewModel.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleWebViewPage : BasePage<SimpleWebViewPageViewModel>
    {
        public SimpleWebViewPage()
        {
            InitializeComponent();
        }
    }
}
