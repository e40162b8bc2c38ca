/*
 * Drives the app on a simulated phone with a simulated clip: wearing the clip fills its log,
 * opening Statistics syncs it, and the tests read the day and week labels, count the entries the
 * backend stored, and check what a new login restores. Each test starts with LoggedInWithClip,
 * which leaves a new onboarded account logged in with an emptied user store and the clip
 * connected. The clip is worn before Statistics is tapped so that the sync finds the records.
 */
using System;
using System.Text.Json.Nodes;
using Plugin.BLE.Simulation;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Common.Enums;
using QuataNia.Services.Interfaces;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone: the clip's event log synced into the office fitness statistics, uploaded
    /// and restored.
    /// </summary>
    public class StatisticsJobTests
    {
        private const string Password = "secret1";

        [Fact]
        public void AMorningOnTheClipShowsAsTheDaysStatistics_DaysAndWeekSwitch_TheInfoPopupOnlyOnce()
        {
            // firstOpening true makes this the first visit, so the info popup must come before the
            // statistics.
            var (phone, _) = LoggedInWithClip(firstOpening: true);
            // Thirty minutes upright from 8:00, then twenty leaning back: five ten-minute records.
            SimulatedBle.Clip.Wear(30, DateTime.Today.AddHours(8));
            SimulatedBle.Clip.Posture = ClipPosture.Leanback;
            SimulatedBle.Clip.Wear(20, DateTime.Today.AddHours(8.5));

            phone.Tap("Statistics");
            Assert.Contains("Statistics shows the CLIP usage time.", phone.WaitFor("#InfoPopupButton"));
            phone.Tap("InfoPopupButton");
            // Three upright records at 100% and two leaning back at 0% give 50 minutes and 300 / 5
            // = 60%.
            var screen = phone.WaitFor("label \"00:50\" #WearingTimeDaily", 20);
            Assert.Contains("label \"60%\" #OverallAverageOfficeFitnessDaily", screen);
            Assert.Contains("label \"100%\" #HighestOfficeFitnessDaily", screen);
            Assert.Contains("label \"at 08:10\" #HighestOfficeFitnessTimeDaily", screen);

            // Yesterday has nothing, and Next returns to today's 50 minutes.
            phone.Tap("PreviousStatistic");
            screen = phone.WaitFor("label \"00:00\" #WearingTimeDaily");
            Assert.Contains($"label \"{DateTime.Today.AddDays(-1):dd.MM.yyyy}\" #CurrentDayTitle", screen);
            phone.Tap("NextStatistic");
            phone.WaitFor("label \"00:50\" #WearingTimeDaily");

            phone.Tap("WeekMode");
            screen = phone.WaitFor("#WearingTimeWeekly");
            Assert.Contains("label \"00:50\" #WearingTimeWeekly", screen);
            Assert.Contains("label \"1 / 7\" #WearingDaysOfWeek", screen);
            // Week mode replaces the daily labels rather than adding to them.
            Assert.DoesNotContain("#WearingTimeDaily", screen);

            phone.Back();
            phone.WaitFor("tabs: *office");
            phone.Tap("Statistics");
            // The first visit cleared the flag, so the second visit comes without the popup.
            Assert.DoesNotContain("#InfoPopupButton", phone.WaitFor("#WearingTimeDaily"));
        }

        [Fact]
        public void AnEmptyDayShowsTheLowestBandWhileConnected_AnUnwornWeekShowsNoDaysWorn()
        {
            var (phone, _) = LoggedInWithClip(firstOpening: false);
            // Worn only a week ago: today is empty, the week before last unworn.
            SimulatedBle.Clip.Wear(30, DateTime.Today.AddDays(-7).AddHours(8));

            phone.Tap("Statistics");
            // While the clip is connected, an empty day shows the lowest band slide, not the
            // not-connected message.
            var screen = phone.WaitFor("label \"Points range from 0 to 240\" #OfficeFitnessSlide1NotConnectedTitle");
            Assert.DoesNotContain("Clip is not connected!", screen);
            phone.Tap("WeekMode");
            phone.Tap("PreviousStatistic");
            var worn = DateTime.Today.AddDays(-7).ToString("dd.MM.yyyy");
            Assert.Contains($"{worn}\" #HighestOfficeFitnessDateWeekly", phone.WaitFor("label \"1 / 7\" #WearingDaysOfWeek", 20));
            phone.Tap("PreviousStatistic");
            // The week before last, titled by its Monday, has no worn day and so no date of one.
            screen = phone.WaitFor($"label \"{DateTime.Today.AddDays(-14).StartOfWeek(DayOfWeek.Monday):dd.MM.yyyy}");
            Assert.Contains("label \"0 / 7\" #WearingDaysOfWeek", screen);
            Assert.DoesNotContain(worn, screen);
        }

        [Fact]
        public void SyncedEntriesReachTheBackendAndAFreshInstallRestoresThem()
        {
            var (phone, user) = LoggedInWithClip(firstOpening: false);
            SimulatedBle.Clip.Wear(20, DateTime.Today.AddHours(9));
            phone.Tap("Statistics");
            phone.WaitFor("label \"00:20\" #WearingTimeDaily", 20);
            // Two ten-minute summaries of four records each, in the account's statistics of the last week on the backend.
            using (var http = TestApp.Authorised(user, Password))
                Assert.Equal(8, JsonNode.Parse(http.GetStringAsync($"{TestApp.BackendUrl}statistic/GetDataForLastWeek/{DateTime.Today:yyyy-MM-dd}/7")
                    .GetAwaiter().GetResult()).AsArray().Count);

            // A fresh install: an empty store, logged out (the clip's log was erased once read).
            phone.OnUi(() => { Locator.Current.GetService<IDataService>().DropUserCache(); return true; });
            // Logging in again on the emptied store must bring the entries back from the backend.
            phone = LogIn(user);
            phone.WaitFor("tabs: *office", 20);
            phone.Tap("Statistics");
            // Both restored records are fully upright, so the day averages 100%.
            Assert.Contains("label \"100%\" #OverallAverageOfficeFitnessDaily", phone.WaitFor("label \"00:20\" #WearingTimeDaily", 20));
        }

        [Fact]
        public void ALongLogIsReadWholeAtEverySync()
        {
            var (phone, user) = LoggedInWithClip(firstOpening: false);
            using var http = TestApp.Authorised(user, Password);
            int Stored() => JsonNode.Parse(http.GetStringAsync($"{TestApp.BackendUrl}statistic/GetDataForLastWeek/{DateTime.Today:yyyy-MM-dd}/7")
                .GetAwaiter().GetResult()).AsArray().Count;
            // Starting two days apart, each 25-hour wear ends before the next begins.
            for (var sync = 1; sync <= 3; sync++)
            {
                // 1500 minutes worn: 150 ten-minute summaries of four records each, on days of their own.
                SimulatedBle.Clip.Wear(1500, DateTime.Today.AddDays(-2 * sync));
                phone.Tap("Statistics");
                // Each sync adds 600 entries, so the backend must reach 600, 1200 and 1800; a
                // partly read log stays below the target and fails after 30 seconds.
                TestApp.Until(() => Stored() == 600 * sync, 30);
                // Going back to the tabs lets the next tap open Statistics anew for the next sync.
                phone.Back();
                phone.WaitFor("tabs: *office");
            }
        }

        private static (Phone.Phone, string) LoggedInWithClip(bool firstOpening)
        {
            SimulatedBle.Reset();
            // Decides whether the next opening of Statistics counts as the first, and so whether
            // the info popup shows.
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsStatisticsOpenedFirstTime, firstOpening);
            // A new account per test keeps other tests' backend entries out of the counts.
            var user = $"stats{Guid.NewGuid():N}@example.org";
            TestApp.CreateAccount(user, Password, onboarded: true);
            var phone = LogIn(user);
            phone.WaitFor("tabs: *office", 20);
            // The phone's earlier user logged out, which drops the user's tables.
            phone.OnUi(() => { Locator.Current.GetService<IDataService>().DropUserCache(); return true; });
            // On the UI thread, as the clip settings connect it.
            Assert.True(phone.OnUi(() => BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString())).GetAwaiter().GetResult());
            return (phone, user);
        }

        private static Phone.Phone LogIn(string user) => TestApp.LogIn(user, Password);
    }
}
