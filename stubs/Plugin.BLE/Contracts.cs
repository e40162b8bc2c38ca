// Stand-in for the Plugin.BLE package: the contracts of the Bluetooth LE stack (adapter, device, service,
// characteristic) and its event args, in the package's namespaces. The phone's stack is SimulatedBle.
using System;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE.Abstractions
{
    /// <summary>
    /// Only On and Off, where Plugin.BLE's BluetoothState also has Unknown, Unavailable,
    /// Unauthorized, TurningOn and TurningOff, so the numeric values differ too.
    /// </summary>
    public enum BluetoothState { On, Off }

    /// <summary>
    /// Plugin.BLE's DeviceState also has Connecting and Limited.
    /// </summary>
    public enum DeviceState { Disconnected, Connected }
}

namespace Plugin.BLE.Abstractions.Exceptions
{
    public class DeviceConnectionException : Exception
    {
        public DeviceConnectionException(string message) : base(message) { }
    }
}

namespace Plugin.BLE.Abstractions.EventArgs
{
    using Plugin.BLE.Abstractions.Contracts;

    public class BluetoothStateChangedArgs : System.EventArgs
    {
        public BluetoothStateChangedArgs(BluetoothState newState) => NewState = newState;

        public BluetoothState NewState { get; }
    }

    public class DeviceEventArgs : System.EventArgs
    {
        public IDevice Device { get; set; }
    }

    public class DeviceErrorEventArgs : DeviceEventArgs
    {
    }

    public class CharacteristicUpdatedEventArgs : System.EventArgs
    {
        public CharacteristicUpdatedEventArgs(ICharacteristic characteristic) => Characteristic = characteristic;

        public ICharacteristic Characteristic { get; }
    }
}

namespace Plugin.BLE.Abstractions.Contracts
{
    public interface IBluetoothLE
    {
        bool IsOn { get; }
        IAdapter Adapter { get; }
        event EventHandler<BluetoothStateChangedArgs> StateChanged;
    }

    public interface IAdapter
    {
        bool IsScanning { get; }
        event EventHandler<DeviceEventArgs> DeviceDiscovered;
        event EventHandler<DeviceEventArgs> DeviceDisconnected;
        event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;
        Task StartScanningForDevicesAsync(Guid[] serviceUuids);
        Task StopScanningForDevicesAsync();
        Task ConnectToDeviceAsync(IDevice device);
        Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid);
        Task DisconnectDeviceAsync(IDevice device);
    }

    public interface IDevice
    {
        Guid Id { get; }
        string Name { get; }
        DeviceState State { get; }
        Task<IService> GetServiceAsync(Guid id);
    }

    public interface IService
    {
        Task<ICharacteristic> GetCharacteristicAsync(Guid id);
    }

    public interface ICharacteristic
    {
        Guid Id { get; }
        byte[] Value { get; }
        event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;
        Task<bool> WriteAsync(byte[] data);
        Task StartUpdatesAsync();
    }
}

namespace Plugin.BLE
{
    using Plugin.BLE.Abstractions.Contracts;
    using Plugin.BLE.Simulation;

    public static class CrossBluetoothLE
    {
        /// <summary>
        /// This is always the simulated stack, where Plugin.BLE gives the platform's Bluetooth LE
        /// implementation.
        /// </summary>
        public static IBluetoothLE Current => SimulatedBle.Stack;
    }
}
