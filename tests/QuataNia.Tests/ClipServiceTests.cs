using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Simulation;
using QuataNia.Bluetooth;
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl;
using Xunit;
using static QuataNia.Tests.TestApp;

namespace QuataNia.Tests
{
    /// <summary>
    /// The simulated clip and the Bluetooth connector are one per process: tests that use them share this collection.
    /// </summary>
    [Collection("Clip")]
    public class ClipServiceTests
    {

        [Fact]
        public async Task ClipNotificationsBecomeCardValuesAndSettings()
        {
            SimulatedBle.Reset();
            var store = new TempStore();
            var clipService = new ClipService(BluetoothConnector.Instance, store, new BleDataService(store));
            clipService.Initialize();
            var clip = SimulatedBle.Clip;
            clip.Battery = 64;
            Assert.True(await BluetoothConnector.Instance.ConnectToDevice(clip.Id.ToString()));

            clipService.SubscribeCards(false);
            clip.Posture = ClipPosture.Leanback;
            clip.Walk(12);
            clipService.SetVibrationIntensity(VibrationIntensity.High);

            var card = store.GetInstance().All<OfficeCoachCard>().Single(c => c.CardName == "allKpiCard");
            Until(() => card.StepCount == 12 && clipService.CurrentVibrationIntensity.Value == VibrationIntensity.High);
            Assert.True(card.LeanbackIsInPosition);
            Assert.Equal((1, 2), (card.LeanbackCount, card.MovementCount));
            Assert.Equal(64, clipService.BatteryStatusState.Value);
            Assert.Equal("01.16.12", clipService.CurrentClipFirmwareVersion.Value);
            Assert.Contains(clip.Received, w => w.Hex == "200302");
            await BluetoothConnector.Instance.Disconnect();
        }
    }
}
