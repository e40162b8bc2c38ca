/*
 * Profile page, tied to its view model through BasePage, hides its navigation bar and sets its tab
 * icon and title; each time it appears it calls InitOldUserProfile then InitProfilePicture, and
 * each time it disappears it calls ApplyChanges.
 */
using QuataNia.Controls;
using QuataNia.Helpers;
using QuataNia.Resx;
using QuataNia.ViewModels;
using QuataNia.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfilePage : BasePage<UserProfilePageViewModel>
    {
        public UserProfilePage()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            IconImageSource = "profile";
            Title = AppResources.ProfilePageTitle;
            AutomationId = "rewards";

            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The null-conditional skips both calls while no view model is attached; they run on
            // every appearance, not just the first.
            ViewModel?.InitOldUserProfile();
            ViewModel?.InitProfilePicture();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Skipped too when ViewModel is null.
            ViewModel?.ApplyChanges();
        }
    }
}
