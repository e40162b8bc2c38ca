/*
 * Runs the clip jobs end to end through the phone, checking both the screen text and the state of
 * the simulated clip and the backend. Every test uses the same simulated clip, so the static
 * clipOwner remembers which account registered it last, and the next OfficeTab unregisters it
 * through the backend before it resets Bluetooth, the simulated devices, the remembered device and
 * the popups. StartPairing and Connect walk through the clip settings to a search or a connection.
 * Backend calls the backend API as a given account, to check registrations or to make them.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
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
    /// The clip jobs through the phone (pair, clip settings, calibrate, reconnect), with the backend in-process
    /// and the simulated clip.
    /// </summary>
    public class ClipJobTests
    {
        /// <summary>
        /// Backend authorises every request with this password, so every account used here must
        /// have been created with it.
        /// </summary>
        private const string Password = "secret1";
        /// <summary>
        /// This is static so it carries over from one test to the next; it is null before the first
        /// test, when there is nothing to unregister.
        /// </summary>
        private static string clipOwner;

        /// <summary>
        /// A new onboarded account, logged in, on the office tab; no clip connected or remembered, and the clip
        /// (the same one in every test) no longer registered to the account of an earlier test.
        /// </summary>
        private static Phone.Phone OfficeTab(string user)
        {
            if (clipOwner != null)
                Backend(clipOwner, HttpMethod.Post, $"user/me/device/{SimulatedBle.Clip.Id}/unregister");
            clipOwner = user;
            BluetoothConnector.Instance.Disconnect().Wait();
            SimulatedBle.Reset();
            // An empty last-device setting gives the app nothing to reconnect to when it starts,
            // so each test begins without a clip.
            CrossSettings.Current.AddOrUpdateValue(PreferencesKeys.LastBleDevice, string.Empty);
            PopupNavigation.Instance.PopAllAsync().Wait();
            var phone = TestApp.StartLoggedIn(user, onboarded: true);
            phone.WaitFor("tabs: *office");
            return phone;
        }

        /// <summary>
        /// Clip settings from the office header's clip picture, then Connect (granting Bluetooth when asked): the
        /// pairing popup shows while the app searches.
        /// </summary>
        private static string StartPairing(Phone.Phone phone)
        {
            phone.Tap("ClipPicture");
            phone.WaitFor("#ConnectClip");
            phone.Tap("ConnectClip");
            // Show reads the screen once without waiting, so the permissions popup is handled only
            // if it is already showing.
            if (phone.Show().Contains("BlePermissionsPopup"))
                phone.Tap("InfoPopupButton");
            return phone.WaitFor("(ClipSettingsPopup)");
        }

        /// <summary>
        /// The pairing through, until the popup has closed on the connected clip's settings.
        /// </summary>
        private static string Connect(Phone.Phone phone)
        {
            StartPairing(phone);
            // The 20-second timeout covers the search and the connection; the battery label
            // appears only for a connected clip.
            return phone.WaitFor("#ClipBattery", 20);
        }

        private static JsonElement Backend(string user, HttpMethod method, string path, object body = null)
        {
            // Each call gets its own authorised client, which is disposed when the call returns.
            using var http = TestApp.Authorised(user, Password);
            var request = new HttpRequestMessage(method, TestApp.BackendUrl + path) { Content = body == null ? null : JsonContent.Create(body) };
            // The calls block, and the body is read as JSON whatever the response status.
            return http.Send(request).Content.ReadFromJsonAsync<JsonElement>().Result;
        }


        [Fact]
        public void PairingRegistersTheClipUnlessItIsAnotherAccountsAndNeedsBluetooth()
        {
            // The Guid makes the user name unique, so repeated runs against the same backend do
            // not collide.
            var user = $"pair{Guid.NewGuid():N}";
            var phone = OfficeTab(user);
            // With Bluetooth off, Connect asks for it to be turned on instead of searching.
            phone.Run("bt off");
            phone.Tap("ClipPicture");
            phone.WaitFor("#ConnectClip");
            phone.Tap("ConnectClip");
            Assert.Contains("You should activate it using phone settings.", phone.Show());
            phone.Tap("OK");
            phone.Run("bt on");
            phone.Back();

            // The battery level is set before connecting, so the settings show 64%.
            phone.Run("clip battery 64");
            var screen = Connect(phone);
            Assert.Contains("label \"Connected\" #ClipStatus", screen);
            Assert.Contains("label \"Battery 64%\" #ClipBattery", screen);
            var clipId = SimulatedBle.Clip.Id.ToString();
            // The account's first registered device is named by the clip's id.
            Assert.Equal(clipId, Backend(user, HttpMethod.Get, "user/me/device")[0].GetProperty("name").GetString());
            phone.Back();
            Assert.Contains("label \"64%\"", phone.WaitFor("label \"64%\""));

            var colleague = $"colleague{Guid.NewGuid():N}";
            TestApp.CreateAccount(colleague, Password, true);
            var theirs = SimulatedBle.AddClip("Colleague clip");
            // The colleague registers a second clip; our clip is then disconnected and switched
            // off, so the next search can only find theirs.
            Backend(colleague, HttpMethod.Post, "user/me/device", new { device_id = theirs.Id.ToString(), firmware_version = "01.16.12" });
            phone.Tap("ClipPicture");
            phone.Tap("DisconnectClip");
            phone.Run("clip off");
            phone.Tap("ConnectClip");
            phone.WaitFor("DeviceAlreadyRegisteredPopup", 20);
            // After the already-registered popup, the app drops the link to the colleague's clip,
            // and our account still has only one device.
            Until(() => theirs.State == DeviceState.Disconnected);
            Assert.Single(Backend(user, HttpMethod.Get, "user/me/device").EnumerateArray());
        }

        [Fact]
        public void ThePairingPopupShowsWhileSearchingAndAbortStopsTheSearch_ASearchRunningOutUnderTheNoConnectionPopupClosesItToo()
        {
            var phone = OfficeTab($"abort{Guid.NewGuid():N}");
            phone.Run("clip off");
            Assert.Contains("label \"Abort\"", StartPairing(phone));
            phone.Tap("Abort");
            Assert.Contains("label \"Disconnected\" #ClipStatus", phone.WaitFor("(ClipSettingsPage)"));
            // Aborting returns to the settings page and stops the adapter scanning.
            Assert.False(CrossBluetoothLE.Current.Adapter.IsScanning);

            phone.Back();
            StartPairing(phone);
            // The network goes down during a new search; the search runs out within 30 seconds and
            // its message appears above the no-connection popup.
            phone.Net(false);
            phone.WaitFor("No Internet Connection!");
            phone.WaitFor("Please connect your 8Sense Clip.", 30);
            phone.Tap("OK");
            // Dismissing the search message leaves the no-connection popup in place.
            Assert.Contains("No Internet Connection!", phone.Show());
            phone.Net(true);
            // Once the network is back, the settings page shows without the pairing popup.
            Assert.DoesNotContain("(ClipSettingsPopup)", phone.WaitFor("(ClipSettingsPage)"));
        }

        [Fact]
        public void ClipSettingsReachTheClipAndReadBackResetAndDisconnect()
        {
            var phone = OfficeTab($"settings{Guid.NewGuid():N}");
            Connect(phone);
            var clip = SimulatedBle.Clip;

            phone.Tap("VibrationHigh");
            phone.WaitFor("label \"High\" #VibrationIntensity");
            phone.Tap("PatternShake");
            phone.WaitFor("label \"Activity\" #ActivationPattern");
            // The clip's own values for High and Activity are 2 and 1.
            Assert.Equal((2, 1), (clip.VibrationIntensity, clip.ActivationPattern));

            phone.Tap("ResetClip");
            phone.Tap("Reset");
            Assert.Contains("Reset Calibration performed", phone.Show());
            phone.Tap("OK");
            var screen = phone.WaitFor("label \"Medium\" #VibrationIntensity");
            Assert.Contains("label \"Keep\" #ActivationPattern", screen);
            // The reset returns both the screen and the clip to Medium and Keep, which the clip
            // holds as 1 and 0.
            Assert.Equal((1, 0), (clip.VibrationIntensity, clip.ActivationPattern));

            phone.Tap("DisconnectClip");
            Assert.Contains("label \"Disconnected\" #ClipStatus", phone.WaitFor("label \"Disconnected\""));
            Assert.Equal(DeviceState.Disconnected, clip.State);
        }

        [Fact]
        public void TheCalibrationPopupCalibratesTheClip()
        {
            var phone = OfficeTab($"calibrate{Guid.NewGuid():N}");
            Connect(phone);
            phone.Back();
            phone.WaitFor("tabs: *office");
            phone.Tap("CalibrationButton");
            phone.WaitFor("#StartCalibration");
            phone.Tap("StartCalibration");
            // The test waits for the clip to report that it is calibrated, then checks that the
            // calibration write was among the writes it received.
            Until(() => SimulatedBle.Clip.IsCalibrated);
            Assert.Contains(SimulatedBle.Clip.Received, w => w.Hex == "000A00");
        }

        [Fact]
        public void ARestartReconnectsTheLastClip()
        {
            var phone = OfficeTab($"restart{Guid.NewGuid():N}");
            Connect(phone);
            // The app's process ends: the link goes with it.
            BluetoothConnector.Instance.Disconnect().Wait();
            Assert.Equal(DeviceState.Disconnected, SimulatedBle.Clip.State);

            // Start takes no account, unlike StartLoggedIn; the clip remembered by the earlier
            // connection must connect again by itself.
            phone = TestApp.Start();
            phone.WaitFor("tabs: *office");
            Until(() => SimulatedBle.Clip.State == DeviceState.Connected);
            phone.Tap("ClipPicture");
            Assert.Contains("label \"Connected\" #ClipStatus", phone.WaitFor("label \"Connected\""));
        }
    }
}
