/*
 * Drives the Setup hub and its pages on the simulated phone. Each test creates its own onboarded
 * account, logs in and opens Setup from the office tab's gear. Checks then compare the screen text
 * with the backend profile. Profile edits are saved after the page is left and reach the backend
 * asynchronously, so those tests poll the profile with Until until the expected fields appear.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using FFImageLoading.Forms;
using Phone;
using QuataNia.Services.Interfaces;
using Splat;
using Xamarin.Forms;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone: the Setup hub behind the office tab's gear and its pages.
    /// </summary>
    public class SetupJobTests
    {
        /// <summary>
        /// Shared by Account, LogIn and Profile, so any account a test creates can both log in and
        /// be queried.
        /// </summary>
        private const string Password = "secret1";

        [Fact]
        public void MembershipShowsTheAccountsPackageAndPeriod()
        {
            var user = Account();
            var phone = OpenSetup(LogIn(user));
            phone.Tap("MembershipMenuItem");
            var profile = Profile(user);
            // Waiting for the package name makes sure the membership page has loaded before the
            // dates are checked.
            var screen = phone.WaitFor((string)profile["package"]);
            // Dates are compared in local time and in the current culture's short date format.
            Assert.Contains(DateTimeOffset.Parse((string)profile["period_start"]).LocalDateTime.ToString("d"), screen);
            Assert.Contains(DateTimeOffset.Parse((string)profile["period_end"]).LocalDateTime.ToString("d"), screen);
        }

        [Fact]
        public void ProfileEditedAroundAPictureReachesTheBackend_BothShowAfterARestart_AsAfterADelete()
        {
            var user = Account();
            var phone = OpenSetup(LogIn(user));
            phone.Tap("ProfileMenuItem");
            phone.WaitFor("(UserProfilePage)");
            // Shown as 66 here and expected as the number 66 in the stored profile.
            phone.Pick("WeightPicker", "66");
            // A unique name in the temp directory keeps runs from overwriting each other's
            // picture.
            var picture = Path.Combine(Path.GetTempPath(), $"face{Guid.NewGuid():N}.png");
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 });
            // Handed to the phone before the photo action is tapped.
            phone.Run("picture " + picture);
            phone.Tap("ProfilePicture");
            phone.WaitFor("Take photo");
            phone.Tap("Take photo");
            // The backend must hold a picture reference before the test goes on, and the image the
            // page shows must also exist on disk.
            Until(user, p => !string.IsNullOrEmpty((string)p["profile_picture"]));
            TestApp.Until(() => File.Exists(ShownPicture(phone)));
            phone.Pick("CountryPicker", "Sweden");
            phone.Type("PhoneEntry", "+46701234567");
            // Leaving the page saves the edits; Sweden is expected to be stored as the country
            // code "se".
            phone.Back();
            var profile = Until(user, p => (string)p["country"] == "se");
            Assert.Equal(66, (int)profile["weight"]);
            Assert.Equal("+46701234567", (string)profile["mobile_phone"]);

            // Another phone (its data in a home of its own) logs in as the same account: the picture shows, also after a
            // save and a restart.
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("quatania-tests-").FullName);
            phone = OpenSetup(LogIn(user));
            phone.Tap("ProfileMenuItem");
            Assert.Contains("#WeightPicker \"66\"", phone.WaitFor("(UserProfilePage)"));
            Assert.True(File.Exists(ShownPicture(phone)));
            phone.Pick("WeightPicker", "68");
            phone.Back();
            // After a weight change is saved, the stored picture must still be set.
            Until(user, p => (int)p["weight"] == 68 && !string.IsNullOrEmpty((string)p["profile_picture"]));
            // Restarting under the same HOME keeps the login, so Setup opens directly.
            phone = OpenSetup(TestApp.Start());
            phone.Tap("ProfileMenuItem");
            Assert.Contains("#WeightPicker \"68\"", phone.WaitFor("(UserProfilePage)"));
            var shown = ShownPicture(phone);
            Assert.True(File.Exists(shown));
            phone.Tap("ProfilePicture");
            phone.WaitFor("Delete profile picture");
            phone.Tap("Delete profile picture");
            Until(user, p => string.IsNullOrEmpty((string)p["profile_picture"]));
            // The shown file must change away from the deleted picture's file.
            TestApp.Until(() => ShownPicture(phone) != shown);
            phone.Pick("WeightPicker", "70");
            phone.Back();
            // A later save must not bring the deleted picture back.
            Until(user, p => (int)p["weight"] == 70 && string.IsNullOrEmpty((string)p["profile_picture"]));
        }

        [Fact]
        public void MembershipKeepsTheStatusWhenLeftUntouched_TheSwitchCancelsIt()
        {
            var user = Account();
            var phone = OpenSetup(LogIn(user));
            phone.Tap("MembershipMenuItem");
            phone.WaitFor((string)Profile(user)["package"]);
            // Opening and leaving the page without a change must not alter the subscription status
            // checked below.
            phone.Back();
            phone.Tap("MembershipMenuItem");
            phone.WaitFor("switch on");
            Assert.Equal("signed up", (string)Profile(user)["sub_status"]);
            phone.Toggle("SubscriptionSwitch");
            phone.Back();
            // Toggling the switch and leaving the page stores the status as canceled.
            Until(user, p => (string)p["sub_status"] == "canceled");
        }

        [Fact]
        public void AboutShowsTheVersion_ImprintAndUserManualOpen()
        {
            var phone = OpenSetup(LogIn(Account()));
            // The service is fetched on the UI thread and then used to build the expected "version
            // (build)" text.
            var info = phone.OnUi(() => Locator.Current.GetService<IApplicationInfo>());
            phone.Tap("AboutMenuItem");
            Assert.Contains($"{info.GetAppVersion()} ({info.GetAppBuildNumber()})", phone.WaitFor("(AboutPage)"));
            phone.Back();
            phone.Tap("ImprintMenuItem");
            Assert.Contains("#ImprintText", phone.WaitFor("(ImprintPage)"));
            phone.Back();
            phone.Tap("UserManualMenuItem");
            // The manual opens in the bundled pdf.js viewer, and the group captures the local path
            // of the file given to it.
            var viewer = Regex.Match(phone.WaitFor("(UserManualWebViewPage)"), @"web file:///android_asset/pdfjs/web/viewer\.html\?file=file:///(\S+)");
            // That file must really be a PDF, so it must begin with the PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(viewer.Groups[1].Value));
        }

        [Fact]
        public void TheLedGuideExplainsAPickedColourAndPattern()
        {
            var phone = OpenSetup(LogIn(Account()));
            phone.Tap("LEDLightsMenuItem");
            phone.WaitFor("(LEDLightsPage)");
            phone.Tap("OpenLEDLights");
            phone.Pick("Colour", "Orange");
            phone.Pick("Pattern", "Flashing");
            phone.Tap("OK");
            // The Orange and Flashing combination is expected to explain a low battery.
            var screen = phone.WaitFor("needs to be recharged");
            Assert.Contains("Battery low", screen);
        }

        [Fact]
        public void LogOutAsksThenReturnsToTheStartScreenAndStaysLoggedOut()
        {
            var phone = OpenSetup(LogIn(Account()));
            phone.Tap("LogOutMenuItem");
            Assert.Contains("Logout?", phone.Show());
            phone.Tap("Yes");
            Assert.Contains("(StartScreenPage)", phone.WaitFor("(StartScreenPage)"));
            // A second start must land on the start screen again, so the logout has removed the
            // stored login.
            Assert.Contains("(StartScreenPage)", TestApp.Start().WaitFor("(StartScreenPage)"));
        }

        private static string Account()
        {
            // A fresh address per call keeps tests from sharing account state.
            var user = $"setup{Guid.NewGuid():N}@example.org";
            // Marked onboarded so the login lands on the tabs instead of the onboarding pages.
            TestApp.CreateAccount(user, Password, onboarded: true);
            return user;
        }

        internal static Phone.Phone LogIn(string user) => TestApp.LogIn(user, Password);

        /// <summary>The gear in the office tab's header opens the Setup hub.</summary>
        internal static Phone.Phone OpenSetup(Phone.Phone phone)
        {
            // The gear appears only once the tabs have loaded after login, hence the longer wait.
            Assert.Contains("#SetupWheelButton", phone.WaitFor("#SetupWheelButton", 20));
            phone.Tap("SetupWheelButton");
            phone.WaitFor("(ProfilePage)");
            return phone;
        }

        /// <summary>The file the profile page's picture shows.</summary>
        private static string ShownPicture(Phone.Phone phone) => phone.OnUi(() =>
            (((CachedImage)Screen.Find(Screen.TopPage(Application.Current, null), "ProfilePicture")).Source as FileImageSource)?.File);

        /// <summary>The account's profile as the backend holds it.</summary>
        private static JsonObject Profile(string user)
        {
            // Each call opens a new authorised client and blocks on the GET.
            using var http = TestApp.Authorised(user, Password);
            return JsonNode.Parse(http.GetStringAsync(TestApp.BackendUrl + "user/me").GetAwaiter().GetResult()).AsObject();
        }

        /// <summary>
        /// Re-fetches the profile until the condition holds, and returns the last profile fetched
        /// so the caller can assert on further fields.
        /// </summary>
        private static JsonObject Until(string user, Func<JsonObject, bool> stored)
        {
            // Assigned inside the polled lambda, so it ends as the profile that satisfied the
            // condition.
            JsonObject profile = null;
            TestApp.Until(() => stored(profile = Profile(user)));
            return profile;
        }
    }
}
