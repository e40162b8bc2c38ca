using System.Threading;
using QuataNia.Services.Interfaces;
using Rg.Plugins.Popup.Services;
using Splat;
using Xunit;
using Application = Xamarin.Forms.Application;

namespace QuataNia.Tests
{
    /// <summary>
    /// Jobs 21-22 through the phone: the exercises tab and a compensatory exercise.
    /// </summary>
    public class ExerciseJobTests
    {
        /// <summary>A new onboarded account, logged in; the app started again opens on the tabs, then the exercises tab.</summary>
        private static Phone.Phone OpenExercisesTab(string user)
        {
            PopupNavigation.Instance.PopAllAsync().Wait();
            TestApp.CreateAccount(user, "secret1", onboarded: true);
            var phone = TestApp.Start();
            phone.OnUi(() => Locator.Current.GetService<IUserManagement>().Login(user, "secret1")).GetAwaiter().GetResult();
            phone = TestApp.Start();
            // The first page is set on the UI thread after the start; the screen is read once it stands.
            for (var waited = 0; phone.OnUi(() => Application.Current.MainPage == null) && waited < 10000; waited += 50)
                Thread.Sleep(50);
            phone.WaitFor("tabs:");
            phone.Tap("exercises");
            return phone;
        }

        private static string Favourites(string screen) =>
            screen.Substring(screen.IndexOf("#FavoritesCollectionView"), screen.IndexOf("#SensorExercisesArea") - screen.IndexOf("#FavoritesCollectionView"));

        [Fact]
        public void ExercisesTabListsTheSensorExercisesAndCategoriesOfTheCatalogue()
        {
            var screen = OpenExercisesTab("exercises1").WaitFor("Backward stretching");

            Assert.Contains("label \"Favorites\"", screen);
            foreach (var tile in new[] { "Upright challenge", "Forward bend", "Back mobilisation", "Backward stretching", "Neck", "Shoulder", "Back" })
                Assert.Contains($"{tile}\" #", screen);
            Assert.DoesNotContain("Neck side stretch", screen);
        }

        [Fact]
        public void CompensatoryExerciseShowsHintsAndRecommendationsKeepsTheFavouriteAndPlaysFullScreen()
        {
            var phone = OpenExercisesTab("exercises2");
            phone.WaitFor("Neck");
            phone.Tap("Neck");

            var screen = phone.WaitFor("Keep your shoulders still.");
            Assert.Contains("label \"Neck rotation\" #NavBarTitleLabel", screen);
            Assert.Contains("Turn your head slowly to the left and to the right.", screen);
            Assert.Contains("label \"Neck side stretch\"", screen);
            Assert.DoesNotContain("Shoulder circles", screen);

            phone.Tap("NavBarFavoriteIcon");
            phone.Tap("FullScreenButton");
            Assert.Contains("#FullScreenVideo", phone.WaitFor("#FullScreenVideo"));
            phone.Back();
            Assert.Contains("#NavBarTitleLabel", phone.WaitFor("#NavBarTitleLabel"));

            phone.Tap("NavBarCloseIcon");
            Assert.Contains("Neck rotation", Favourites(phone.WaitFor("#FavoritesCollectionView")));
        }
    }
}
