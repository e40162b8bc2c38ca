/*
 * Drives the app through a simulated phone and the simulated Bluetooth clip, running each sensor
 * exercise from the exercises tab to its result. Every test starts from ExercisesTab, which clears
 * the Bluetooth link, the simulated devices and any popups left by an earlier test, then logs in
 * an onboarded account with the clip connected. Start counts the writes the clip already holds, so
 * that ClipGot only matches writes sent after an exercise opens. Tests move the clip with "clip
 * posture" commands, wait on screen text with explicit timeouts, and close each result with
 * LeaveFromResult.
 */
using System.Linq;
using Plugin.BLE.Simulation;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Common.Enums;
using Rg.Plugins.Popup.Services;
using Xunit;
using static QuataNia.Tests.TestApp;

namespace QuataNia.Tests
{
    /// <summary>
    /// The sensor exercises through the phone with the simulated clip: opened from the exercises tab of an
    /// onboarded account with the clip connected, each calibrates the clip, follows the posture the console
    /// gives the clip and ends with its result.
    /// </summary>
    public class ChallengeJobTests
    {
        private static Phone.Phone ExercisesTab(string user)
        {
            // The connector, the simulated devices and the popup stack are static and shared by
            // every test in the process, so they are reset before a new account starts.
            BluetoothConnector.Instance.Disconnect().Wait();
            SimulatedBle.Reset();
            PopupNavigation.Instance.PopAllAsync().Wait();
            // The stand-up popup before the backward stretching is a test of its own.
            CrossSettings.Current.AddOrUpdateValue(DataKey.DontShowStandUpPopupAgain, true);
            // The account starts as already onboarded, so the tabbed page can be awaited directly.
            var phone = TestApp.StartLoggedIn(user, onboarded: true);
            phone.WaitFor("(AppTabbedPage)");
            // Result blocks until the connection attempt ends; a false result fails the test
            // before any exercise is opened.
            Assert.True(BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString()).Result);
            phone.Tap("exercises");
            // Waiting for an exercise name makes sure the list has rendered before a caller taps
            // one by name.
            phone.WaitFor("Backward stretching");
            return phone;
        }


        /// <summary>
        /// since skips the writes the clip had already received, so only later writes can match;
        /// with the default 0 the whole history counts. For example, if the clip held 5 writes when
        /// an exercise opened, Skip(5) checks from the sixth write on.
        /// </summary>
        private static bool ClipGot(string hex, int since = 0) => SimulatedBle.Clip.Received.Skip(since).Any(w => w.Hex == hex);

        /// <summary>
        /// Opens the exercise: the clip is told at once to keep its notifications quiet (100C01) and, after the
        /// calibration countdown, is calibrated (000A00) before the coach names the first position.
        /// </summary>
        private static string Start(Phone.Phone phone, string exercise, string page, string firstStep)
        {
            // The count is taken before the tap, so writes sent by an earlier exercise in the same
            // test cannot satisfy the checks below.
            var since = SimulatedBle.Clip.Received.Count;
            phone.Tap(exercise);
            Assert.Contains("Countdown for the calibration", phone.WaitFor(page));
            // The quiet-notifications write is waited for rather than asserted at once.
            Until(() => ClipGot("100C01", since));
            // The 12-second timeout covers the calibration countdown, which ends before the first
            // step is named; by then the calibration write has been sent, so the next line asserts
            // it without waiting.
            var screen = phone.WaitFor($"\"{firstStep}\" #InstructionTextLabel", 12);
            Assert.True(ClipGot("000A00", since));
            return screen;
        }

        private static void LeaveFromResult(Phone.Phone phone)
        {
            phone.Tap("CheckMarkIcon");
            // The page name is matched on its suffix, so no exercise page of any kind may remain
            // under the tabs.
            Assert.DoesNotContain("ChallengePage)", phone.WaitFor("(AppTabbedPage)"));
        }

        [Fact]
        public void UprightChallengeFollowsThePostureToItsResultAndStopsWhenTheClipIsGone()
        {
            var phone = ExercisesTab("challenge-upright");
            phone.Tap("Upright challenge");
            // "0:03" is part of the countdown on screen, and it confirms that the upright page
            // opened.
            Assert.Contains("(UprightChallengePage)", phone.WaitFor("0:03"));
            var screen = phone.WaitFor("#UprightLabel", 12);
            Assert.Contains("Keep straight", screen);
            // This exercise checks the clip's whole write history, not the writes after a recorded
            // count.
            Assert.True(ClipGot("100C01") && ClipGot("000A00"));

            phone.Run("clip posture leanback");
            // The upright label must disappear before the posture is set back, so the lean is
            // known to have been seen.
            Until(() => !phone.Show().Contains("#UprightLabel"));
            phone.Run("clip posture upright");
            // The 70-second timeout lets the feedback sequence run to its end.
            screen = phone.WaitFor("#TrophyIcon", 70);
            Assert.Contains("Feedback sequence completed", screen);
            // The pattern needs a positive whole number of seconds, so a result of 0 s fails.
            Assert.Matches(@"Upright: [1-9]\d* s", screen);
            LeaveFromResult(phone);

            phone.Tap("Upright challenge");
            phone.WaitFor("(UprightChallengePage)");
            // The clip goes away while the exercise runs; the app must return to the tabs with no
            // upright page left.
            phone.Run("clip off");
            Assert.DoesNotContain("(UprightChallengePage)", phone.WaitFor("(AppTabbedPage)"));
        }

        [Fact]
        public void AnExerciseLeftDuringItsCountdownCalibratesNothingAndLeavesNoPageWhenTheClipGoes()
        {
            var phone = ExercisesTab("challenge-left");
            var since = SimulatedBle.Clip.Received.Count;
            // Each exercise is opened and left with Back while its countdown is still running.
            foreach (var (exercise, page) in new[] { ("Upright challenge", "(UprightChallengePage)"), ("Back mobilisation", "(StretchingChallengePage)"), ("Backward stretching", "(BackwardStretchingChallengePage)") })
            {
                phone.Tap(exercise);
                phone.WaitFor(page);
                phone.Back();
                phone.WaitFor("(AppTabbedPage)");
            }
            // The wait outlasts the countdowns, so any calibration that had still been scheduled
            // would have been sent by now.
            phone.Settle(7000);
            Assert.False(ClipGot("000A00", since));

            phone.Tap("office");
            SetupJobTests.OpenSetup(phone).Tap("ProfileMenuItem");
            phone.WaitFor("(UserProfilePage)");
            phone.Run("clip off");
            // Losing the clip must leave the open profile page where it is, even a second later.
            phone.Settle(1000);
            Assert.Contains("(UserProfilePage)", phone.Show());
        }

        [Fact]
        public void LateralStretchMarksBothSidesDone()
        {
            var phone = ExercisesTab("challenge-stretch");
            // Start returns the screen at the first step, where the left side is not done yet.
            Assert.Contains("#LeftSideNotFinishedIcon", Start(phone, "Back mobilisation", "(StretchingChallengePage)", "Lean to the right"));
            phone.Run("clip posture right");
            var screen = phone.WaitFor("Lean to the left");
            Assert.Contains("#LeftSideNotFinishedIcon", screen);
            phone.Run("clip posture left");
            screen = phone.WaitFor("#TrophyIcon");
            Assert.Contains("Challenge complete!", screen);
            // With both sides done, the count reads "3 * 2"; the one-way bends below read "3 * 1".
            Assert.Contains("Done: 3 * 2", screen);
            LeaveFromResult(phone);
        }

        [Fact]
        public void BackwardStretchingAsksToStandUpFirstUntilToldNotTo()
        {
            var phone = ExercisesTab("challenge-standup");
            // ExercisesTab has just set this flag, so it is cleared again after that call to bring
            // the popup back.
            CrossSettings.Current.AddOrUpdateValue(DataKey.DontShowStandUpPopupAgain, false);
            phone.Tap("Backward stretching");
            Assert.Contains("(ChallengeStandUpPopup)", phone.WaitFor("checkbox #DontShowAgainCheckBox off"));
            phone.Toggle("DontShowAgainCheckBox");
            phone.Tap("OK");
            // Ticking the box and confirming opens the exercise page without the popup; the page
            // is then reopened to check that the choice is kept.
            Assert.DoesNotContain("(ChallengeStandUpPopup)", phone.WaitFor("(BackwardStretchingChallengePage)"));
            phone.Back();
            phone.WaitFor("(AppTabbedPage)");
            phone.Tap("Backward stretching");
            Assert.DoesNotContain("(ChallengeStandUpPopup)", phone.WaitFor("(BackwardStretchingChallengePage)"));
        }

        [Theory]
        [InlineData("Forward bend", "(LeaningForwardChallengePage)", "Bend over forward", "forward", "Challenge complete!")]
        [InlineData("Backward stretching", "(BackwardStretchingChallengePage)", "Lean back", "backward", "Challenge completed.")]
        public void BendReachesItsResultOnceHeld(string exercise, string page, string firstStep, string posture, string result)
        {
            // The posture word is also part of the user name, so each case gets an account of its
            // own.
            var phone = ExercisesTab("challenge-" + posture);
            Start(phone, exercise, page, firstStep);
            phone.Run("clip posture " + posture);
            Assert.Contains("Hold that position", phone.WaitFor("Hold that position"));
            var screen = phone.WaitFor("#TrophyIcon");
            Assert.Contains(result, screen);
            Assert.Contains("Done: 3 * 1", screen);
            LeaveFromResult(phone);
        }
    }
}
