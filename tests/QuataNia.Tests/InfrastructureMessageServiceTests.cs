/*
 * Builds the clip and coach message services over a TempStore and the simulated clip, then follows
 * the coach message through the clip's states. These run from no clip and calibration to a BLE
 * push, nothing to say and praise for steps. Each step relies on the state the previous one left,
 * so the order matters.
 */
using System.Threading.Tasks;
using Plugin.BLE.Simulation;
using Plugin.Settings;
using QuataNia.Bluetooth;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Services.Impl;
using Xunit;
using static QuataNia.Tests.TestApp;

namespace QuataNia.Tests
{
    public class InfrastructureMessageServiceTests
    {

        [Fact]
        public async Task TheMessageFollowsTheClipsStateAndASetMessageWinsUntilItEnds()
        {
            SimulatedBle.Reset();
            // Marks calibration as never done, so a connected clip first asks for it.
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipCalibrationFirstTime, true);
            var store = new TempStore();
            var clipService = new ClipService(BluetoothConnector.Instance, store, new BleDataService(store));
            clipService.Initialize();
            // The commands get null arguments; the test only uses GetCommandForMessage.
            var commands = new InfrastructureMessageCommands(null, null);
            var service = new InfrastructureMessageService(clipService, BluetoothConnector.Instance, store, commands);
            CoachMessagesId Current() => service.GetCurrentCoachMessage().Id;

            Assert.Equal(CoachMessagesId.NoClipPaired, Current());
            Assert.True(await BluetoothConnector.Instance.ConnectToDevice(SimulatedBle.Clip.Id.ToString()));
            Until(() => Current() == CoachMessagesId.CalibrationRequired);
            Assert.Same(commands.OpenCalibrationPopupCommand, commands.GetCommandForMessage(service.GetCurrentCoachMessage()));

            clipService.CalibrateClip();
            // Calibrating also clears the first-time flag in the settings.
            Until(() => Current() == CoachMessagesId.CalibrationDone && !CrossSettings.Current.GetValueOrDefault(DataKey.IsClipCalibrationFirstTime, true));
            // A push waits behind the calibration message, and shows once that is forced to end.
            service.SetBlePushMessage(service.BuildBlePushMessage(BlePushType.Posture, 1), 60);
            Assert.Equal(CoachMessagesId.CalibrationDone, Current());
            // Expiring the calibration message lets the update bring up the waiting push, and
            // expiring that leaves nothing to say.
            service.ForceMessageExpiration();
            await service.UpdateInfrastuctureMessage();
            Assert.Equal(CoachMessagesId.BlePush, Current());
            service.ForceMessageExpiration();
            Assert.Equal(CoachMessagesId.NothingToSay, Current());

            // Subscribing to the cards lets the clip's steps reach the service, and walking
            // StepsGoal steps earns the steps praise.
            clipService.SubscribeCards(false);
            SimulatedBle.Clip.Walk(InfrastructureMessageService.StepsGoal);
            Until(() => Current() == CoachMessagesId.PraiseSteps);
            // DoUpright set with 0 does not displace the current praise.
            service.SetMessage(CoachMessagesId.DoUpright, 0);
            Assert.Equal(CoachMessagesId.PraiseSteps, Current());
            // Disconnects so that later tests start without a connected clip.
            await BluetoothConnector.Instance.Disconnect();
        }
    }
}
