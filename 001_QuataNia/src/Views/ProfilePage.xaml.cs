/*
 * Page whose base class BasePage takes ProfilePageViewModel as type argument.
 */
using QuataNia.ViewModels;

namespace QuataNia.Views
{
    public partial class ProfilePage : BasePage<ProfilePageViewModel>
    {
        public ProfilePage()
        {
            // Builds the controls declared in this page's XAML markup.
            InitializeComponent();
        }
    }
}
