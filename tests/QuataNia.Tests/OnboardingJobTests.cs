using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using Plugin.BLE.Simulation;
using QuataNia.Bluetooth;
using QuataNia.Services.Interfaces;
using QuataNia.Views.Profile;
using QuataNia.ViewModels;
using Rg.Plugins.Popup.Services;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// The onboarding jobs through the phone, with the backend in-process: a new account logs in
    /// and the app, started again, walks the onboarding.
    /// </summary>
    public class OnboardingJobTests
    {
        /// <summary>
        /// A new account (onboarded or not), logged in; the app started again opens on its first page.
        /// The clip is off (the app would reconnect the last one) and no popup is left open by an earlier test.
        /// </summary>
        private static Phone.Phone StartLoggedIn(string user, bool onboarded = false)
        {
            BluetoothConnector.Instance.Disconnect().Wait();
            SimulatedBle.Reset();
            SimulatedBle.Execute("clip off");
            PopupNavigation.Instance.PopAllAsync().Wait();
            return TestApp.StartLoggedIn(user, onboarded);
        }

        private static void ThroughBasics(Phone.Phone phone)
        {
            Assert.Contains("Welcome to", phone.WaitFor("WelcomePage"));
            phone.Tap("WelcomeContinue");
            for (var slide = 0; slide < 4; slide++)
                phone.Tap("NextKeyFunction");
            Assert.Contains("Basic Setup completed", phone.Show());
            phone.Tap("ConnectClipStep");
        }

        private static string StatusOf(JsonElement onboarding, string category) =>
            onboarding.EnumerateArray().Single(c => c.GetProperty("category").GetString() == category).GetProperty("status").GetString();

        [Fact]
        public void NewUserContinuesWithoutClipToTheTabsAndStartsThereNextTime()
        {
            var phone = StartLoggedIn("onboarding-without-clip");
            ThroughBasics(phone);
            Assert.Contains("Do you have your Clip?", phone.WaitFor("FirstSetupPage"));
            phone.Tap("ContinueWithoutClip");
            Assert.Contains("(AppTabbedPage)", phone.WaitFor("(AppTabbedPage)", 20));

            // The next start opens the tabs too, with the tutorials reminder on top: the tour is still to do.
            phone = TestApp.Start();
            Assert.Contains("Do not display this information again.", phone.WaitFor("Tutorials Reminder", 20));
            phone.Tap("Later");
            Assert.Contains("(AppTabbedPage)", phone.WaitFor("(AppTabbedPage)"));
        }

        [Fact]
        public void SkippingAsksFirstThenOpensTheTabs()
        {
            var phone = StartLoggedIn("onboarding-skip");
            phone.WaitFor("WelcomePage");
            phone.Tap("WelcomeContinue");
            phone.Tap("SkipOnboarding");
            Assert.Contains("Skip Setup?", phone.Show());
            phone.Tap("ConfirmationYes");
            Assert.Contains("(AppTabbedPage)", phone.WaitFor("(AppTabbedPage)", 20));
            using var http = TestApp.Authorised("onboarding-skip", "secret1");
            var onboarding = http.GetFromJsonAsync<JsonElement>(TestApp.BackendUrl + "user/me/onboarding").Result;
            Assert.Equal("skipped", StatusOf(onboarding, "connect_clip"));
            Assert.Equal("skipped", StatusOf(onboarding, "calibrate"));
        }

        [Fact]
        public void FirstCalibrationCalibratesTheConnectedClip()
        {
            var phone = StartLoggedIn("onboarding-calibrate");
            phone.Run("clip on");
            var clip = SimulatedBle.Clip;
            Assert.True(BluetoothConnector.Instance.ConnectToDevice(clip.Id.ToString()).Result);
            ThroughBasics(phone);
            Assert.Contains("Clip connected", phone.WaitFor("OverviewConnectFinishPage"));
            phone.Tap("CONTINUE");
            phone.WaitFor("FirstCalibrationPage");
            phone.Tap("CalibrationSlideButton");
            phone.Tap("CalibrationSlideButton");
            phone.Tap("StartCalibration");
            Assert.Contains("(AppTabbedPage)", phone.WaitFor("(AppTabbedPage)", 20));
            Assert.Contains(clip.Received, w => w.Hex == "000A00");
            Assert.True(clip.IsCalibrated);
        }

        /// <summary>
        /// The guided tour of an onboarded account, from the tutorials reminder through KpiStart (which asks for the
        /// clip until it is connected) to the overlay over the mocked office tab.
        /// </summary>
        private static Phone.Phone TourOverlay(string user)
        {
            var phone = StartLoggedIn(user, onboarded: true);
            phone.WaitFor("(AppTabbedPage)", 20);
            phone.OnUi(() => Locator.Current.GetService<IPopUpNavigationService>()
                .ShowPopUp(typeof(TutorialsReminderPopup), typeof(TutorialsReminderPopupViewModel)));
            phone.Settle();
            phone.Tap("Start");
            phone.WaitFor("KpiStartPage");
            phone.Tap("Continue");
            Assert.Contains("Ooops!", phone.WaitFor("OADClipNotConnectedPopup"));
            phone.Tap("InfoPopupCancel");

            phone.Run("clip on");
            Assert.True(BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString()).Result);
            phone.Tap("Continue");
            Assert.Contains("link to calibrate and sync", phone.WaitFor("OpenSetupOverlayPopup"));
            return phone;
        }

        [Fact]
        public void GuidedTourRunsFromKpiStartToKpiFinish()
        {
            var phone = TourOverlay("onboarding-tour");
            phone.Tap("OpenSetup");
            Assert.Contains("firmware updates", phone.WaitFor("MockedProfilePage"));
            phone.Tap("SetupOverlayNext");
            Assert.Contains("vibration intensity", phone.Show());
            phone.Tap("SetupOverlayNext");
            Assert.Contains("There you have it", phone.WaitFor("KpiFinishPage"));
            phone.Tap("CONTINUE");
            Assert.Contains("(AppTabbedPage)", phone.WaitFor("(AppTabbedPage)", 20));

            // After the tour's end (tabs anew, the first tabs still listening) the connection back closes the no-connection
            // popup only, not the calibration under it.
            phone.Tap("CalibrationButton");
            phone.WaitFor("#StartCalibration");
            phone.Net(false);
            Assert.Contains("No Internet Connection!", phone.WaitFor("NoConnectionPage"));
            phone.Net(true);
            Assert.Contains("#StartCalibration", phone.WaitFor("#StartCalibration"));
        }

        [Fact]
        public void BackOnTheTourOverlayLeavesTheTour()
        {
            var phone = TourOverlay("onboarding-tour-back");
            phone.Back();
            Assert.Contains("(AppTabbedPage)", phone.WaitFor("(AppTabbedPage)"));
        }

        /// <summary>
        /// The connection lost in the tour: the tabs under it open the no-connection popup; once it closes (the connection
        /// back), the tour is left.
        /// </summary>
        [Fact]
        public void LosingTheConnectionInTheTourLeavesItOnceThePopupCloses()
        {
            var phone = TourOverlay("onboarding-tour-offline");
            phone.Net(false);
            var screen = phone.WaitFor("NoConnectionPage");
            phone.Net(true);
            Assert.Contains("No Internet Connection!", screen);
            Assert.Contains("tabs: *office | exercises | community", phone.WaitFor("(AppTabbedPage)"));
        }

        [Fact]
        public void OnlyTheTourTabItPointsAtAnswersATap()
        {
            var phone = TourOverlay("onboarding-tour-tabs");
            phone.OnUi(() => PopupNavigation.Instance.PopAsync()); // as a tap beside the overlay closes it
            phone.Settle();
            phone.Tap("exercises");
            Assert.Contains("tabs: *office | exercises", phone.Show());
        }
    }
}
