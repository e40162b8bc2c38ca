using Rg.Plugins.Popup.Services;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone: the exercises tab and a compensatory exercise.
    /// </summary>
    public class ExerciseJobTests
    {
        /// <summary>A new onboarded account, logged in; the app started again opens on the tabs, then the exercises tab.</summary>
        private static Phone.Phone OpenExercisesTab(string user)
        {
            PopupNavigation.Instance.PopAllAsync().Wait();
            var phone = TestApp.StartLoggedIn(user, onboarded: true);
            // The first page is set on the UI thread after the start; until then the screen shows no app.
            phone.WaitFor("tabs:", 20);
            phone.Tap("exercises");
            return phone;
        }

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
            // Among the favourites, which stand before the sensor exercises.
            screen = phone.WaitFor("#FavoritesCollectionView");
            Assert.Contains("Neck rotation", screen.Substring(screen.IndexOf("#FavoritesCollectionView"),
                screen.IndexOf("#SensorExercisesArea") - screen.IndexOf("#FavoritesCollectionView")));
        }
    }
}
