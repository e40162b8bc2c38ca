using System;

namespace QuataNia.Bluetooth.Proxies
{
    /// <summary>
    /// Holds on to the clip characteristic for a view model. A reconnect after the proxy was made brings a new
    /// characteristic (the old one no longer reaches the clip), so writes go to the connector's current one
    /// and fall back to the one given.
    /// </summary>
    public class ClipCharacteristicProxy
    {
        private readonly ClipCharacteristic _characteristic;

        public ClipCharacteristicProxy(ClipCharacteristic characteristic)
        {
            _characteristic = characteristic;
        }

        public void Write(byte[] data, Action<Exception> onError)
        {
            (BluetoothConnector.Instance.ClipCharacteristic ?? _characteristic).Write(data, onError);
        }
    }
}
