/*
 * Loads the compiled XAML of the friends search page as the view of SearchPageViewModel.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Friendslist
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPage : BasePage<SearchPageViewModel>
    {
        public SearchPage()
        {
            InitializeComponent();
        }
    }
}
