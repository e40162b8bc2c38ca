/*
 * Wraps the Plugin.BLE adapter as one shared instance. It scans for clips that advertise the clip
 * service, connects to one, reads its three characteristics, and republishes adapter and
 * connection events as observables. Connection state lives in _device and the three characteristic
 * properties: ConnectToDevice sets them and OnDeviceGone clears them. _keepLastDevice and
 * _isSearchingLastDevice drive reconnecting: a lost link or Bluetooth coming back on starts
 * SearchLastDevice. Its repeated scans feed OnDeviceDiscovered, which connects when the stored
 * last id appears.
 */
using System;
using System.Collections.Concurrent;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.Settings;
using QuataNia.Bluetooth.EventArgs;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common.Enums;
using QuataNia.Services.Impl.Firebase;

namespace QuataNia.Bluetooth
{
    /// <summary>
    /// The one Bluetooth link of the app. After a connection it keeps the clip: when the link breaks (clip out
    /// of range or restarting, Bluetooth off) it scans until the last clip is seen again and reconnects, until
    /// the user disconnects.
    /// </summary>
    public class BluetoothConnector : IConnector
    {
        /// <summary>
        /// StartScan only reports devices that advertise ClipServiceId. DiscoverCharacteristics
        /// looks the three characteristic ids up under that service, so a device without it cannot
        /// finish connecting.
        /// </summary>
        public static readonly Guid ClipServiceId = Guid.Parse("5175a7a0-c11b-4f00-8000-00805f9b34a0");
        public static readonly Guid ClipCharacteristicId = Guid.Parse("5175a7a1-c11b-4f00-8000-00805f9b34a0");
        public static readonly Guid ClipEventLogCharacteristicId = Guid.Parse("5175a7a2-c11b-4f00-8000-00805f9b34a0");
        public static readonly Guid ClipOADCharacteristicId = Guid.Parse("5175a7a3-c11b-4f00-8000-00805f9b34a0");

        /// <summary>
        /// Lazy builds the single instance on first use, and the private constructor subscribes to
        /// the adapter events exactly once.
        /// </summary>
        private static readonly Lazy<BluetoothConnector> LazyInstance = new Lazy<BluetoothConnector>(() => new BluetoothConnector());

        private readonly IBluetoothLE _bluetooth;
        private readonly IAdapter _adapter;
        /// <summary>
        /// Every device seen by any scan, keyed by its Guid string. Entries are overwritten and
        /// never removed, so ConnectToDevice can reuse a device found by an earlier scan instead of
        /// connecting by id.
        /// </summary>
        private readonly ConcurrentDictionary<string, IDevice> _locatedDevices = new ConcurrentDictionary<string, IDevice>();
        /// <summary>
        /// Plain subjects with no replay: a subscriber gets only events raised after it subscribes.
        /// </summary>
        private readonly Subject<CharacteristicDiscoveredArgs> _characteristicDiscovered = new Subject<CharacteristicDiscoveredArgs>();
        private readonly Subject<ConnectDeviceStatusArgs> _connectedStatusChanged = new Subject<ConnectDeviceStatusArgs>();
        private readonly Subject<AdapterStatusChangedArgs> _bluetoothStatusChanged = new Subject<AdapterStatusChangedArgs>();
        private readonly Subject<DeviceScanArgs> _deviceLocated = new Subject<DeviceScanArgs>();

        /// <summary>
        /// The device being connected or connected now, and null after OnDeviceGone. OnDeviceGone
        /// compares against it by reference.
        /// </summary>
        private IDevice _device;
        /// <summary>
        /// Set by a successful connect or by ReconnectToLastDevice, and cleared only by Disconnect.
        /// While it is true, a lost link or Bluetooth turning on starts SearchLastDevice.
        /// </summary>
        private bool _keepLastDevice;
        /// <summary>
        /// Keeps a second search loop from starting, and tells OnDeviceDiscovered to connect when
        /// the last clip shows up.
        /// </summary>
        private bool _isSearchingLastDevice;

        public static BluetoothConnector Instance => LazyInstance.Value;

        private BluetoothConnector()
        {
            _bluetooth = CrossBluetoothLE.Current;
            _adapter = _bluetooth.Adapter;
            _bluetooth.StateChanged += OnBluetoothStateChanged;
            _adapter.DeviceDiscovered += OnDeviceDiscovered;
            // Only an unexpected drop (DeviceConnectionLost) passes isLost true, so an ordinary
            // disconnect never starts a search.
            _adapter.DeviceConnectionLost += (s, e) => OnDeviceGone(e.Device, true);
            _adapter.DeviceDisconnected += (s, e) => OnDeviceGone(e.Device, false);
        }

        /// <summary>
        /// A device can report Connected before DiscoverCharacteristics has set ClipCharacteristic.
        /// Requiring both means "connected" holds only once writes can reach the clip.
        /// </summary>
        public bool IsDeviceConnected => _device?.State == DeviceState.Connected && ClipCharacteristic != null;

        public bool IsBluetoothOn => _bluetooth.IsOn;

        /// <summary>
        /// The same Guid string form is stored in preferences and used as the key of
        /// _locatedDevices.
        /// </summary>
        public string ConnectedDeviceId => IsDeviceConnected ? _device.Id.ToString() : null;

        public ClipCharacteristic ClipCharacteristic { get; private set; }

        public ClipCharacteristic ClipEventLogCharacteristic { get; private set; }

        public ClipCharacteristic ClipOADCharacteristic { get; private set; }

        public IObservable<CharacteristicDiscoveredArgs> WhenCharacteristicDiscovered => _characteristicDiscovered;

        public IObservable<ConnectDeviceStatusArgs> WhenConnectionChanged => _connectedStatusChanged;

        public IObservable<AdapterStatusChangedArgs> WhenAdapterChanged => _bluetoothStatusChanged;

        public IObservable<DeviceScanArgs> WhenDeviceFound => _deviceLocated;

        public Task StartScan()
        {
            // Returns at once when Bluetooth is off or a scan is running, so the search loop can
            // call this every pass without stacking scans.
            if (!IsBluetoothOn || _adapter.IsScanning)
                return Task.CompletedTask;
            return _adapter.StartScanningForDevicesAsync(new[] { ClipServiceId });
        }

        public Task StopScan() => _adapter.StopScanningForDevicesAsync();

        public async Task<bool> ConnectToDevice(string deviceId)
        {
            try
            {
                await StopScan();
                // Any other clip is disconnected first, so _device holds at most one device.
                if (_device != null && _device.Id.ToString() != deviceId)
                    await _adapter.DisconnectDeviceAsync(_device);
                // A device seen by a scan is connected through its IDevice. Otherwise the id must
                // parse as a Guid, and a malformed id throws FormatException, which the catch
                // turns into false.
                if (_locatedDevices.TryGetValue(deviceId, out var device))
                    await _adapter.ConnectToDeviceAsync(device);
                else
                    device = await _adapter.ConnectToKnownDeviceAsync(Guid.Parse(deviceId));

                // Set before discovery so that OnDeviceGone recognises this device if it drops
                // while its characteristics load.
                _device = device;
                await DiscoverCharacteristics(device);
                // The link may have dropped again while the characteristics were read.
                if (!IsDeviceConnected)
                    return false;
                // Only on success are reconnecting enabled and the id saved as the target for
                // ReconnectToLastDevice and the search.
                _keepLastDevice = true;
                CrossSettings.Current.AddOrUpdateValue(PreferencesKeys.LastBleDevice, deviceId);
                _connectedStatusChanged.OnNext(new ConnectDeviceStatusArgs { IsConnected = true });
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a device without the clip service, is logged and
                // published as IsConnected false.
                CrossFirebaseCrashlytics.Current.LogException(ex);
                _connectedStatusChanged.OnNext(new ConnectDeviceStatusArgs { IsConnected = false });
                return false;
            }
        }

        public async Task<bool> ReconnectToLastDevice()
        {
            var lastDeviceId = CrossSettings.Current.GetValueOrDefault(PreferencesKeys.LastBleDevice, string.Empty);
            if (string.IsNullOrEmpty(lastDeviceId))
                return false;
            if (IsDeviceConnected)
                return true;

            // Set before trying, so a failed attempt still leaves a pending reconnect. With
            // Bluetooth off the search ends at once, and OnBluetoothStateChanged starts it again
            // later; true means a reconnect is under way.
            _keepLastDevice = true;
            if (IsBluetoothOn && await ConnectToDevice(lastDeviceId))
                return true;

            SearchLastDevice();
            return true;
        }

        public async Task Disconnect()
        {
            // Cleared first, so a running search stops at its next check and no later event starts
            // a new one. The stored last id remains.
            _keepLastDevice = false;
            await StopScan();
            if (_device != null)
                await _adapter.DisconnectDeviceAsync(_device);
        }

        private async Task DiscoverCharacteristics(IDevice device)
        {
            // A null service means the device is not a clip. The exception ends ConnectToDevice
            // with false.
            var service = await device.GetServiceAsync(ClipServiceId)
                ?? throw new InvalidOperationException($"{device.Name} is not a clip");
            ClipEventLogCharacteristic = await Discover(service, ClipEventLogCharacteristicId);
            ClipOADCharacteristic = await Discover(service, ClipOADCharacteristicId);
            // The clip characteristic comes last: it tells the app the clip is ready.
            ClipCharacteristic = await Discover(service, ClipCharacteristicId);
            // Published only after all three are set, so a subscriber to the first can already
            // read the other two from the connector.
            _characteristicDiscovered.OnNext(new CharacteristicDiscoveredArgs(ClipEventLogCharacteristic));
            _characteristicDiscovered.OnNext(new CharacteristicDiscoveredArgs(ClipOADCharacteristic));
            _characteristicDiscovered.OnNext(new CharacteristicDiscoveredArgs(ClipCharacteristic));
        }

        private static async Task<ClipCharacteristic> Discover(IService service, Guid id)
        {
            var characteristic = new ClipCharacteristic(await service.GetCharacteristicAsync(id));
            // Notifications start before the wrapper is returned, so values flow as soon as the
            // characteristic is published.
            await characteristic.StartNotifications();
            return characteristic;
        }

        private void OnDeviceDiscovered(object sender, DeviceEventArgs e)
        {
            var id = e.Device.Id.ToString();
            // Every advertisement refreshes the entry and is published again, so WhenDeviceFound
            // can repeat an id.
            _locatedDevices[id] = e.Device;
            _deviceLocated.OnNext(new DeviceScanArgs { DeviceId = id });

            // Task.Run keeps the connect off the adapter's event thread; ConnectToDevice stops the
            // scan before connecting.
            if (_isSearchingLastDevice && id == CrossSettings.Current.GetValueOrDefault(PreferencesKeys.LastBleDevice, string.Empty))
                Task.Run(() => ConnectToDevice(id));
        }

        private void OnDeviceGone(IDevice device, bool isLost)
        {
            // Drops events for devices other than the current one.
            if (device != _device)
                return;

            _device = null;
            // Clearing these makes IsDeviceConnected false and ConnectedDeviceId null.
            ClipCharacteristic = ClipEventLogCharacteristic = ClipOADCharacteristic = null;
            _connectedStatusChanged.OnNext(new ConnectDeviceStatusArgs { IsConnected = false });

            if (isLost && _keepLastDevice)
                SearchLastDevice();
        }

        private void OnBluetoothStateChanged(object sender, BluetoothStateChangedArgs e)
        {
            // Every state other than On, including the transitional ones, is published as IsOn
            // false.
            _bluetoothStatusChanged.OnNext(new AdapterStatusChangedArgs { IsOn = e.NewState == BluetoothState.On });
            if (e.NewState == BluetoothState.On && _keepLastDevice && !IsDeviceConnected)
                SearchLastDevice();
        }

        /// <summary>
        /// Scans again and again while Bluetooth is on until the last clip is found (OnDeviceDiscovered connects).
        /// </summary>
        private async void SearchLastDevice()
        {
            if (_isSearchingLastDevice)
                return;
            _isSearchingLastDevice = true;
            try
            {
                // The loop ends on Disconnect, on a successful connect, or when Bluetooth goes
                // off. For example, if the clip is found but ConnectToDevice fails after stopping
                // the scan, the next pass restarts scanning within 500 ms.
                while (_keepLastDevice && !IsDeviceConnected && IsBluetoothOn)
                {
                    await StartScan();
                    await Task.Delay(500);
                }
            }
            finally
            {
                // Reset even if StartScan throws, so a later link loss can start a new loop.
                _isSearchingLastDevice = false;
            }
        }
    }
}
