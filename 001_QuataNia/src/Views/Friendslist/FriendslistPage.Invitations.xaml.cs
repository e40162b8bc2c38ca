/*
 * Builds a Xamarin.Forms page with compiled XAML, based on BasePage for FriendslistPageViewModel.
 */
namespace QuataNia.Views.Friendslist
{
    using QuataNia.ViewModels;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FriendslistPage : BasePage<FriendslistPageViewModel>
    {
        public FriendslistPage()
        {
            // Creates the controls declared in the page's XAML, so they exist before the
            // constructor returns.
            this.InitializeComponent();
        }
    }
}
