using System;

namespace QuataNia.Bluetooth.EventArgs
{
    /// <summary>
    /// A characteristic of the clip was found after connecting, ready for writes and notifications.
    /// </summary>
    public class CharacteristicDiscoveredArgs : System.EventArgs
    {
        public CharacteristicDiscoveredArgs(ClipCharacteristic characteristic) => Characteristic = characteristic;

        public ClipCharacteristic Characteristic { get; }
    }

    /// <summary>
    /// The clip connected or disconnected; IsLost is true when the link broke without the app asking.
    /// </summary>
    public class ConnectDeviceStatusArgs : System.EventArgs
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public bool IsConnected { get; set; }

        public bool IsLost { get; set; }

        public string Error { get; set; }
    }

    /// <summary>
    /// The phone's Bluetooth was switched on or off.
    /// </summary>
    public class AdapterStatusChangedArgs : System.EventArgs
    {
        public bool IsOn { get; set; }
    }

    /// <summary>
    /// A clip was found by a scan.
    /// </summary>
    public class DeviceScanArgs : System.EventArgs
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public int Rssi { get; set; }
    }

    /// <summary>
    /// One notification from a clip characteristic (Source names which one).
    /// </summary>
    public class RecievedDataArgs : System.EventArgs
    {
        public RecievedDataArgs(Guid source, byte[] data)
        {
            Source = source;
            Data = data;
        }

        public Guid Source { get; }

        public byte[] Data { get; }
    }
}
