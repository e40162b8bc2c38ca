/*
 * Runs the app on a simulated phone to check the start-up content download popup: its size text,
 * the free-space and mobile-data cases, and that slide media lands in the file store. It also
 * checks how FileService overwrites or drops a stored file, that an exercise reminder fires inside
 * a scheduled window, and that posture notifications follow the push-notification switch. Most
 * scenarios set the cached-content flags and then log in a fresh account, so SetContentCached
 * decides whether the popup appears. State such as settings, the simulated clip and
 * StatFs.FreeSpace is process-wide, and the free-space and mobile-data tests put back what they
 * change.
 */
using System;
using System.IO;
using System.Linq;
using Android.OS;
using Plugin.BLE.Simulation;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Common.Enums;
using QuataNia.Droid.Services;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone: the start-up content download, the daily exercise reminder and the
    /// clip's feedback pushes.
    /// </summary>
    public class ContentJobTests
    {
        internal static void SetContentCached(bool cached)
        {
            // All three cached flags move together, so the app sees content as either wholly
            // cached or not at all.
            foreach (var key in new[] { DataKey.IsStartAppDataCached, DataKey.IsDevicesDataCached, DataKey.IsDataCached })
                CrossSettings.Current.AddOrUpdateValue(key, cached);
            // True writes the current time as a round-trip timestamp; false writes an empty one.
            CrossSettings.Current.AddOrUpdateValue(DataKey.DataCachedTimeStamp, cached ? DateTimeOffset.UtcNow.ToString("o") : string.Empty);
        }

        private static Phone.Phone LogIn(bool contentCached)
        {
            SetContentCached(contentCached);
            // A unique address per call keeps accounts from clashing across tests and runs.
            var user = $"content{Guid.NewGuid():N}@example.org";
            TestApp.CreateAccount(user, "secret1", onboarded: true);
            return SetupJobTests.LogIn(user);
        }

        [Fact]
        public void OnFirstStartThePopupTellsTheSizeAndDownloadsTheDevicesAndMedia_WithTooLittleSpaceItSaysSoAndCannot()
        {
            // Reports too little free space for the download to fit.
            StatFs.FreeSpace = 100;
            var screen = LogIn(contentCached: false).WaitFor("we need space", 20);
            // The size must be digits with at most one decimal, followed by B or KB.
            Assert.Matches("label \"Download size \\d+(\\.\\d)? K?B\" #DownloadSize", screen);
            Assert.Contains("For this download, we need space.", screen);
            Assert.Contains("button \"Download now\" #DownloadButton (disabled)", screen);

            // Null lifts the free-space override; after a restart the popup shows again because
            // the content is still not cached.
            StatFs.FreeSpace = null;
            var phone = TestApp.Start();
            screen = phone.WaitFor("\"Download size ", 20);
            Assert.DoesNotContain("we need space", screen);
            phone.Tap("DownloadButton");
            phone.WaitFor("Continue", 20);
            // Slides are read on the UI thread through OnUi.
            var slides = phone.OnUi(() => Locator.Current.GetService<IDeviceManager>().GetAllSlides());
            Assert.Contains("Wear the clip", slides.Select(s => s.Title));
            var files = Locator.Current.GetService<IFileService>();
            // Every slide's video and thumbnail must be in the file store, keyed by their URLs.
            Assert.All(slides, slide => Assert.True(files.FileExist(slide.PortraitVideoLink) && files.FileExist(slide.Thumbnail)));

            phone.Tap("Continue");
            Assert.Contains("tabs: *office", phone.WaitFor("tabs: *office"));
            // After Continue, a restart must not bring the popup back; Settle gives it time to
            // appear if it were going to.
            phone = TestApp.Start();
            phone.WaitFor("tabs: *office");
            phone.Settle(1000);
            Assert.DoesNotContain("#DownloadSize", phone.Show());
        }

        [Fact]
        public void AFileDownloadedAgainHoldsExactlyTheNewBytes_OneBrokenOffIsNotKeptAndFails()
        {
            var files = new FileService();
            // A fresh URL with a query string on each run, so a file from an earlier run cannot
            // satisfy the asserts.
            var url = $"http://example.org/media/{Guid.NewGuid():N}.mp4?v=1";
            files.StoreFile(new MemoryStream(new byte[] { 1, 2, 3, 4, 5 }), url);
            files.StoreFile(new MemoryStream(new byte[] { 9, 8, 7 }), url);
            // Storing 3 bytes over 5 must leave exactly the 3, with no tail of the first file.
            Assert.Equal(new byte[] { 9, 8, 7 }, File.ReadAllBytes(files.ReturnFilePath(files.GetFilePath(url))));

            // The stream throws after its 2 bytes, so StoreFile must return false and leave no
            // file under the URL.
            Assert.False(files.StoreFile(new BrokenOffStream(new byte[] { 6, 5 }), url));
            Assert.False(files.FileExist(url));
        }

        // A download whose connection breaks after its first bytes.
        private class BrokenOffStream : MemoryStream
        {
            public BrokenOffStream(byte[] bytes) : base(bytes) { }

            /// <summary>
            /// Reads succeed until the data runs out, then throw instead of returning 0, so a
            /// reader never sees a normal end of stream.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) =>
                Position < Length ? base.Read(buffer, offset, count) : throw new IOException("Connection reset");
        }

        [Fact]
        public void OnMobileDataThePopupAdvisesWiFi()
        {
            SetContentCached(false);
            var user = $"content{Guid.NewGuid():N}@example.org";
            TestApp.CreateAccount(user, "secret1", onboarded: true);
            // Deleting the stored token makes the next start ask for a login instead of logging in
            // by itself.
            new QuataNia.Services.Impl.UserSecurityStore().DeleteAccountData();
            var phone = TestApp.Start();
            // The network is switched to cellular before the login, so the popup appears on mobile
            // data.
            phone.Run("net cellular");
            try
            {
                var screen = TestApp.LogIn(phone, user, "secret1").WaitFor("\"Download size ", 20);
                Assert.Contains("label \"Wi-fi inactive\" #DownloadTitle", screen);
                // On mobile data the download only gets advice; the button stays enabled.
                Assert.DoesNotContain("(disabled)", screen);
            }
            finally
            {
                // Wi-Fi is restored even when an assert fails, so later tests are not left on
                // mobile data.
                phone.Net(true);
            }
        }

        [Fact]
        public void InsideAnExerciseWindowTheReminderReachesTheCoachCardAndANotification()
        {
            var phone = LogIn(contentCached: true);
            phone.WaitFor("tabs: *office", 20);
            // Today's window opens at the start of this minute and ends within today (a window is a time of day).
            phone.OnUi(() =>
            {
                var realm = Locator.Current.GetService<IDataService>().GetInstance();
                var window = realm.All<ExerciseScheduler>().Single().SchedulerEvents.First();
                var start = DateTime.Now.TimeOfDay;
                // The end is capped one tick before midnight: started at 23:50, the 30 minutes
                // would pass midnight, so the window ends at 23:59:59.9999999 instead.
                var end = Math.Min(start.Add(TimeSpan.FromMinutes(30)).Ticks, TimeSpan.FromDays(1).Ticks - 1);
                realm.Write(() => (window.TimeToStart, window.TimeToEnd) = (start.Ticks, end));
                return true;
            });

            CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipCalibrationFirstTime, false);
            phone = TestApp.Start();
            // The reminder comes after the pairing message: the clip is connected.
            Assert.True(BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString()).GetAwaiter().GetResult());
            Assert.Contains("Motivates you to practise your daily goal.", phone.WaitFor("Motivates you to practise", 20));
            Assert.Contains("notification \"Coach\": Feedback regarding daily goals.", phone.Notifications());
        }

        [Fact]
        public void APosturePushFromTheClipPostsANotificationOnlyWhilePushNotificationsAreOn()
        {
            // Resets the simulated clip, so that state from earlier tests, such as its biofeedback
            // mode, does not carry over.
            SimulatedBle.Reset();
            var phone = LogIn(contentCached: true);
            phone.WaitFor("#SetupWheelButton", 20);
            Assert.True(BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString()).GetAwaiter().GetResult());
            phone.Toggle("BiofeedbackSwitch");
            // Waits until the clip itself reports biofeedback mode 1 after the switch.
            TestApp.Until(() => SimulatedBle.Clip.BiofeedbackMode == 1);
            phone.Tap("SetupWheelButton");
            phone.WaitFor("(ProfilePage)");
            // The first tap turns push notifications off, so the next posture push must not post a
            // notification.
            phone.Tap("PushNotifications");
            phone.Back();

            phone.Run("clip posture leanback");
            phone.WaitFor("Correction in the sitting posture required!");
            // While the switch is off, the correction shows in the app but no notification is
            // posted.
            Assert.DoesNotContain("Feedback for your health.", phone.Notifications());

            phone.Tap("SetupWheelButton");
            phone.WaitFor("(ProfilePage)");
            phone.Tap("PushNotifications");
            phone.Back();
            // Going upright first makes the second leanback a fresh posture change for the clip to
            // push.
            phone.Run("clip posture upright");
            phone.Run("clip posture leanback");
            // The notification can arrive later, so the test polls until it appears.
            TestApp.Until(() => phone.Notifications().Contains("notification \"Coach\": Feedback for your health."));
        }
    }
}
