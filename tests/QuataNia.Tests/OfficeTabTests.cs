/*
 * Tests the office tab on the phone with the simulated clip connected. They cover the counts shown
 * as the clip reports them, the coach's messages and buttons, the biofeedback choice sent to the
 * clip, and Back. OfficeTab resets the clip, sets the calibration flag, starts the app and
 * connects, then builds the tabbed page on the UI thread. The clip is driven with Run commands
 * such as clip steps or clip posture, and results are awaited on screen with WaitFor.
 */
using System.Reactive.Threading.Tasks;
using Plugin.BLE.Simulation;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels;
using Sextant;
using Splat;
using Xunit;
using static QuataNia.Tests.TestApp;

namespace QuataNia.Tests
{
    /// <summary>
    /// The office tab through the phone, with the simulated clip connected.
    /// </summary>
    public class OfficeTabTests
    {
        /// <summary>
        /// The app started with the clip connected, and the main tabs opened on the office tab as the app opens
        /// them for a logged-in user (App.ShowFirstPage, LoginPageViewModel).
        /// </summary>
        private static Phone.Phone OfficeTab(bool calibrated = true)
        {
            SimulatedBle.Reset();
            // The first-time flag is the inverse of calibrated, so passing false makes the coach
            // ask for calibration.
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipCalibrationFirstTime, !calibrated);
            var phone = TestApp.Start();
            // The connection must succeed before navigation so that the tab opens on the clip's
            // data.
            Assert.True(BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString()).GetAwaiter().GetResult());
            // Navigation runs on the UI thread; OnUi returns an observable, which is awaited here
            // as a task.
            phone.OnUi(() =>
            {
                var parameters = new NavigationParameters();
                // Two tabs, office and exercises, with office selected and the tabbed page made
                // the root, so there is no page beneath it.
                parameters.CreateTabs(typeof(OfficeCoachCardsPageViewModel), typeof(ExerciseOverviewPageViewModel));
                parameters.SelectTab(typeof(OfficeCoachCardsPageViewModel));
                return Locator.Current.GetService<INavigationService>().Navigate<AppTabbedPageViewModel>(parameters, setAsRootViewModel: true);
            }).ToTask().GetAwaiter().GetResult();
            // The asterisk marks the selected tab in the screen text.
            Assert.Contains("tabs: *office", phone.WaitFor("tabs: *office"));
            return phone;
        }


        [Fact]
        public void TheOfficeTabShowsTheClipsCountsAsTheyChange()
        {
            var phone = OfficeTab();
            phone.Run("clip posture left");
            phone.Run("clip posture upright");
            // Steps show at once, while a posture change alone adds no minute.
            phone.Run("clip steps 1234");
            var screen = phone.WaitFor("label \"1234\"");
            // Upright and lean-back are minutes worn so, not changes into the posture.
            Assert.DoesNotContain("label \"1 min\"", screen);
            Assert.Contains("80%", screen);

            // Sixty minutes worn while upright make the coach report 100 percent.
            phone.Run("clip wear 60");
            phone.WaitFor("label \"60 min\"");
            Assert.Contains("you sat through 100 percent of your workday upright", phone.WaitFor("100 percent of your workday"));
            // A second steps report adds to the count, 1234 + 100 = 1334, and leaning back leaves
            // the 60 minutes unchanged.
            phone.Run("clip steps 100");
            phone.Run("clip posture leanback");
            screen = phone.WaitFor("label \"1334\"");
            Assert.Contains("label \"60 min\"", screen);
        }

        [Fact]
        public void TheCoachSpeaksOfTheClipsLastUpdate()
        {
            var phone = OfficeTab();
            // The coach's text quotes the latest steps report.
            phone.Run("clip steps 1900");
            Assert.Contains("you moved 1900 steps", phone.WaitFor("you moved 1900 steps"));
        }

        [Fact]
        public void TheCoachAsksForCalibrationAndItsButtonOpensIt()
        {
            var phone = OfficeTab(calibrated: false);
            var screen = phone.WaitFor("recalibrate your");
            Assert.Contains("#CoachButton", screen);

            phone.Tap("CoachButton");
            phone.WaitFor("#StartCalibration");
            phone.Tap("StartCalibration");
            // Waits on the simulated clip itself, so the calibration command must really have
            // reached it.
            Until(() => SimulatedBle.Clip.IsCalibrated);
            // The popup closes by itself; the coach then says calibration is done.
            Assert.Contains("simply wear the Clip tomorrow.\" #CoachMessage", phone.WaitFor("tabs: *office"));

            // A daily-exercise push's button opens the upright challenge; without a clip it opens the clip settings.
            var coach = Locator.Current.GetService<IInfrastructureMessageService>();
            // The current message is expired first, so the push shows at once.
            phone.OnUi(() => { coach.ForceMessageExpiration(); coach.SetBlePushMessage(coach.BuildBlePushMessage(BlePushType.DailyExercise, 0), 60); return true; });
            phone.WaitFor("Open Trainer");
            phone.Tap("CoachButton");
            // The upright challenge opens with its countdown at 0:03.
            Assert.Contains("\"0:03\" #CountdownTimeValueLabel", phone.WaitFor("\"0:03\""));
            phone.Back();
            // With the clip off, the coach asks for pairing.
            phone.Run("clip off");
            phone.WaitFor("Please pair");
            // A push comes after the pairing message (CoachMessagesType's order).
            phone.OnUi(() => { coach.SetBlePushMessage(coach.BuildBlePushMessage(BlePushType.DailyExercise, 0), 60); return true; });
            // Settle lets pending screen updates land, so the missing Open Trainer text shows the
            // push really stayed hidden.
            phone.Settle();
            Assert.DoesNotContain("Open Trainer", phone.Show());
            phone.Tap("CoachButton");
            Assert.Contains("#ConnectClip", phone.WaitFor("(ClipSettingsPage)"));
        }

        [Fact]
        public void TheBiofeedbackChoiceReachesTheClipAndWaitsForIt()
        {
            var phone = OfficeTab();
            // Each choice is checked on the clip: the switch turned on gives mode 1, motion
            // feedback 2, and the switch turned off 0.
            phone.Toggle("BiofeedbackSwitch");
            Until(() => SimulatedBle.Clip.BiofeedbackMode == 1);
            phone.WaitFor("label \"Posture feedback\" #BiofeedbackMode");
            phone.Tap("MotionFeedback");
            Until(() => SimulatedBle.Clip.BiofeedbackMode == 2);
            Assert.Contains("label \"Motion feedback\" #BiofeedbackMode", phone.WaitFor("label \"Motion feedback\" #BiofeedbackMode"));

            phone.Toggle("BiofeedbackSwitch");
            Until(() => SimulatedBle.Clip.BiofeedbackMode == 0);

            // Without the clip the switch is disabled, as the calibration button is.
            phone.Run("clip off");
            // Without the clip the switch shows off and disabled.
            Assert.Contains("switch #BiofeedbackSwitch off (disabled)", phone.WaitFor("#BiofeedbackSwitch off (disabled)"));
        }

        [Fact]
        public void AKpiCardOpensItsDetailsAndBackReturnsToTheOfficeTab()
        {
            var phone = OfficeTab();
            // Tapping a KPI card opens its details page.
            phone.Tap("Effects");
            Assert.Contains("monitors your movements", phone.WaitFor("monitors your movements"));

            // Back from the details lands on office. From exercises, Back returns to office rather
            // than leaving the app, and from office it stays, since the tabbed page is the root.
            phone.Back();
            phone.WaitFor("tabs: *office");
            phone.Tap("exercises");
            phone.WaitFor("tabs: office | *exercises");
            phone.Back();
            Assert.Contains("tabs: *office", phone.WaitFor("tabs: *office"));
            phone.Back();
            Assert.Contains("tabs: *office", phone.Show());
        }
    }
}
