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
    /// The clip connected or disconnected.
    /// </summary>
    public class ConnectDeviceStatusArgs : System.EventArgs
    {
        public bool IsConnected { get; set; }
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
    }

    /// <summary>
    /// One notification from a clip characteristic.
    /// </summary>
    public class RecievedDataArgs : System.EventArgs
    {
        public RecievedDataArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
