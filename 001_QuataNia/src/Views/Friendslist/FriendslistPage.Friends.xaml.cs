/*
 * Code-behind for a XAML page whose base class takes FriendslistPageViewModel as its type
 * argument.
 */
using QuataNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Friendslist
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FriendslistPage : BasePage<FriendslistPageViewModel>
    {
        public FriendslistPage()
        {
            // Builds the controls declared in the page's compiled XAML.
            InitializeComponent();
        }
    }
}
