using System;
using System.Threading.Tasks;
using QuataNia.Bluetooth.EventArgs;

namespace QuataNia.Bluetooth.Interfaces
{
    /// <summary>
    /// The Bluetooth link to the clip: the phone's adapter, scanning, connecting and the clip's characteristics.
    /// </summary>
    public interface IConnector
    {
        bool IsDeviceConnected { get; }

        bool IsBluetoothOn { get; }

        /// <summary>
        /// Id of the connected clip, null when none is.
        /// </summary>
        string ConnectedDeviceId { get; }

        ClipCharacteristic ClipCharacteristic { get; }

        ClipCharacteristic ClipEventLogCharacteristic { get; }

        ClipCharacteristic ClipOADCharacteristic { get; }

        /// <summary>
        /// Each characteristic found after connecting (its Id tells which); the clip characteristic comes last.
        /// </summary>
        IObservable<CharacteristicDiscoveredArgs> WhenCharacteristicDiscovered { get; }

        IObservable<ConnectDeviceStatusArgs> WhenConnectionChanged { get; }

        IObservable<AdapterStatusChangedArgs> WhenAdapterChanged { get; }

        IObservable<DeviceScanArgs> WhenDeviceFound { get; }

        /// <summary>
        /// Looks for clips; each one found comes on WhenDeviceLocated. Nothing happens while Bluetooth is off.
        /// </summary>
        Task StartScan();

        Task StopScan();

        /// <summary>
        /// Connects to a clip found by a scan (or known by id), finds its characteristics and remembers it as the
        /// last clip. False when it could not connect.
        /// </summary>
        Task<bool> ConnectToDevice(string deviceId);

        /// <summary>
        /// Connects to the last clip again, now or as soon as it is found. False when there is no last clip.
        /// </summary>
        Task<bool> ReconnectToLastDevice();

        /// <summary>
        /// Disconnects on the user's request: no reconnect follows.
        /// </summary>
        Task Disconnect();
    }
}
