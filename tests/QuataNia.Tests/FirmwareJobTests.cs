/*
 * Two tests of the clip's firmware update. One drives the whole update on the phone, from the
 * Setup menu through to the simulated clip. The other calls FirmwareUpdater's image parsing and
 * block splitting directly.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Plugin.BLE.Simulation;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Common;
using QuataNia.Common.Enums;
using QuataNia.Services;
using QuataNia.Services.Interfaces;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Through the phone: the clip's firmware update over the air (Setup, Updates), with the backend
    /// in-process and the simulated clip.
    /// </summary>
    public class FirmwareJobTests
    {
        [Fact]
        public void UpdatesAsksForTheClip_ThenSendsTheNewerFirmwareToItWithProgressAndTheClipComesBackOnIt()
        {
            // Starts with no connection, a reset clip on an older version and no remembered
            // device, so Updates first asks for a clip.
            BluetoothConnector.Instance.Disconnect().Wait();
            SimulatedBle.Reset();
            SimulatedBle.Clip.FirmwareVersion = "01.15.00";
            CrossSettings.Current.AddOrUpdateValue(PreferencesKeys.LastBleDevice, string.Empty);
            var user = $"firmware{Guid.NewGuid():N}";
            var phone = TestApp.StartLoggedIn(user, onboarded: true);
            phone.WaitFor("#SetupWheelButton", 20);
            phone.Tap("SetupWheelButton");
            phone.Tap("UpdatesMenuItem");
            phone.WaitFor("OADClipNotConnectedPopup");
            phone.Tap("InfoPopupButton");
            phone.WaitFor("#ConnectClip");
            phone.Tap("ConnectClip");
            // The permissions popup shows only sometimes, so it is dismissed only when present.
            if (phone.Show().Contains("BlePermissionsPopup"))
                phone.Tap("InfoPopupButton");
            phone.WaitFor("#ClipBattery", 20);
            // Leaving clip settings goes back to Updates, which now offers the newer firmware.
            phone.Back();

            var screen = phone.WaitFor("FirmwareUpdatePopup", 20);
            Assert.Contains("Update available", screen);
            var progress = new ConcurrentQueue<int>();
            // Subscribes before the next tap starts the upload, so no progress value is missed;
            // the values arrive off the test thread, hence the concurrent queue.
            phone.OnUi(() => Locator.Current.GetService<IFirmwareUpdater>()).WhenUploadProgressChanged.Subscribe(progress.Enqueue);
            phone.Tap("InfoPopupButton");
            Assert.Contains("Upload complete!", phone.WaitFor("FirmwareUpdateSuccessPopup", 30));
            // The clip now reports the new version after one header write plus one write per
            // 16-byte block of a 4096-byte image, 257 writes in all, and progress rose in more
            // than 50 steps to 100.
            Assert.Equal("01.17.00", SimulatedBle.Clip.FirmwareVersion);
            Assert.Equal(1 + 4096 / 16, SimulatedBle.Clip.Received.Count(w => w.Characteristic == "oad"));
            Assert.True(progress.Count > 50 && progress.Last() == 100);
            phone.Tap("InfoPopupButton");
            Assert.Contains("01.17.00\" #ClipFirmware", phone.WaitFor("#FinishedIcon"));
        }

        [Fact]
        public void AWholeImageGoesToTheClipAsAHeaderAndNumberedBlocksOf16Bytes()
        {
            // The bundled firmware's version is read from the image bytes themselves.
            var image = LocalContentHelper.GetLocalFirmware().FileBytes;
            Assert.Equal("01.16.12", FirmwareUpdater.ImageVersion(image));
            // 4090 bytes make 256 blocks of 16, the last holding only the final ten bytes.
            // blocks[0] is the header, where 01.16.12 appears as the hex bytes 01, 10 and 0C.
            var blocks = FirmwareUpdater.OadBlocks(image[..4090], "01.16.12");
            Assert.Equal("0000" + "01100C" + "0100", Convert.ToHexString(blocks[0]));
            Assert.Equal("0100" + Convert.ToHexString(image[4080..4090]), Convert.ToHexString(blocks[256]));
            // One changed byte is enough for ImageVersion to give no version instead of a wrong
            // one.
            image[100]++;
            Assert.Null(FirmwareUpdater.ImageVersion(image));
        }
    }
}
