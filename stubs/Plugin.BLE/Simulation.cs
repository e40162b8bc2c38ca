// Stand-in for the phone's Bluetooth LE stack behind Plugin.BLE: one adapter, switched on or off, that finds
// the simulated clips that are switched on and connects to them. SimulatedBle is also the control surface
// for the phone's console and the tests (bluetooth on/off, the clips).
// Stand-in for the posture clip itself: a BLE device with one service and three characteristics (clip
// commands, event log, firmware upload) that answers the command bytes the app writes and notifies posture,
// counters, battery, settings, feedback pushes, event-log records and upload acknowledgements. It speaks the protocol
// written down in 001_QuataNia/src/Services/Impl/ClipService.cs. Its posture, battery and presence are set
// by the phone's console and the tests, which can also read what it received.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;

namespace Plugin.BLE.Simulation
{
    public static class SimulatedBle
    {
        private static readonly List<SimulatedClip> clips = new List<SimulatedClip>();

        internal static readonly BleStack Stack = new BleStack();

        static SimulatedBle() => AddClip("QuataNia Clip");

        internal static IReadOnlyList<SimulatedClip> Clips
        {
            get { lock (clips) return clips.ToArray(); }
        }

        /// <summary>The first clip, the one the console commands act on.</summary>
        public static SimulatedClip Clip => Clips[0];

        public static SimulatedClip AddClip(string name)
        {
            var clip = new SimulatedClip(name);
            lock (clips) clips.Add(clip);
            return clip;
        }

        public static bool BluetoothOn
        {
            get => Stack.IsOn;
            set => Stack.SetOn(value);
        }

        /// <summary>
        /// The phone console's commands: "bt on|off", "clip on|off", "clip posture upright|leanback|left|right|forward|
        /// backward", "clip battery N", "clip steps N", "clip firmware NN.NN.NN", "clip wear N" (minutes worn in the posture: counted, logged every ten), "clip" (state). Returns what to print, or
        /// null for another command.
        /// </summary>
        public static string Execute(string line)
        {
            var words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var clip = Clip;
            switch (words)
            {
                case ["bt", "on" or "off"]:
                    BluetoothOn = words[1] == "on";
                    break;
                case ["clip", "on" or "off"]:
                    clip.IsOn = words[1] == "on";
                    break;
                case ["clip", "posture", var name] when Enum.TryParse<ClipPosture>(name, true, out var posture):
                    clip.Posture = posture;
                    break;
                case ["clip", "battery", var n] when int.TryParse(n, out var percent):
                    clip.Battery = percent;
                    break;
                case ["clip", "steps", var n] when int.TryParse(n, out var steps):
                    clip.Walk(steps);
                    break;
                case ["clip", "firmware", var version] when System.Text.RegularExpressions.Regex.IsMatch(version, @"^\d\d\.\d\d\.\d\d$"):
                    clip.FirmwareVersion = version;
                    break;
                case ["clip", "wear", var n] when int.TryParse(n, out var minutes):
                    clip.Wear(minutes);
                    break;
                case ["clip"]:
                    break;
                default:
                    return null;
            }
            return $"bluetooth {(BluetoothOn ? "on" : "off")}; {clip.Name} {(clip.IsOn ? "on" : "off")}, {clip.State}, posture {clip.Posture}, " +
                   $"battery {clip.Battery}%, firmware {clip.FirmwareVersion}, calibrated {clip.IsCalibrated}";
        }

        /// <summary>Back to Bluetooth on and the first clip only, as from the factory, switched on and not connected.</summary>
        public static void Reset()
        {
            foreach (var clip in Clips) clip.IsOn = false;
            lock (clips) clips.RemoveRange(1, clips.Count - 1);
            Clip.Restore();
            BluetoothOn = true;
        }
    }

    internal sealed class BleStack : IBluetoothLE
    {
        public bool IsOn { get; private set; } = true;
        public IAdapter Adapter => BleAdapter;
        internal readonly SimAdapter BleAdapter = new SimAdapter();
        public event EventHandler<BluetoothStateChangedArgs> StateChanged;

        internal void SetOn(bool on)
        {
            if (IsOn == on) return;
            IsOn = on;
            if (!on) BleAdapter.DropAll();
            // The state goes straight between On and Off, with no TurningOn or TurningOff reported
            // first, as Plugin.BLE reports on Android.
            StateChanged?.Invoke(this, new BluetoothStateChangedArgs(on ? BluetoothState.On : BluetoothState.Off));
        }
    }

    internal sealed class SimAdapter : IAdapter
    {
        private CancellationTokenSource scan;

        private const int ScanTimeout = 10000;

        public bool IsScanning => scan != null;
        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public event EventHandler<DeviceEventArgs> DeviceDisconnected;
        public event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;

        /// <summary>Reports every clip in range at once and those switched on later, until the timeout.</summary>
        public async Task StartScanningForDevicesAsync(Guid[] serviceUuids)
        {
            if (!SimulatedBle.Stack.IsOn) return;
            var mine = scan = new CancellationTokenSource();
            var seen = new HashSet<Guid>();
            try
            {
                // The service UUIDs are ignored: every clip that is switched on and not connected
                // is reported, where Plugin.BLE passes the UUIDs to the platform as a scan filter.
                for (var waited = 0; waited < ScanTimeout && !mine.IsCancellationRequested && SimulatedBle.Stack.IsOn; waited += 100)
                {
                    foreach (var clip in SimulatedBle.Clips.Where(c => c.IsOn && c.State == DeviceState.Disconnected && seen.Add(c.Id)))
                        DeviceDiscovered?.Invoke(this, new DeviceEventArgs { Device = clip });
                    await Task.Delay(100).ConfigureAwait(false);
                }
            }
            finally
            {
                if (scan == mine) scan = null;
            }
        }

        public Task StopScanningForDevicesAsync()
        {
            scan?.Cancel();
            scan = null;
            return Task.CompletedTask;
        }

        public Task ConnectToDeviceAsync(IDevice device)
        {
            var clip = (SimulatedClip)device;
            if (!SimulatedBle.Stack.IsOn || !clip.IsOn)
                throw new DeviceConnectionException(SimulatedBle.Stack.IsOn ? "Device is not in range" : "Bluetooth is off");
            if (clip.State != DeviceState.Connected) clip.Connect();
            return Task.CompletedTask;
        }

        public async Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid)
        {
            var clip = SimulatedBle.Clips.FirstOrDefault(c => c.Id == deviceGuid)
                ?? throw new DeviceConnectionException("Unknown device");
            await ConnectToDeviceAsync(clip).ConfigureAwait(false);
            return clip;
        }

        public Task DisconnectDeviceAsync(IDevice device)
        {
            var clip = (SimulatedClip)device;
            if (clip.State == DeviceState.Connected)
            {
                clip.Disconnect();
                DeviceDisconnected?.Invoke(this, new DeviceEventArgs { Device = clip });
            }
            return Task.CompletedTask;
        }

        /// <summary>The link broke without the app asking (clip off or restarting, Bluetooth off).</summary>
        internal void Lost(SimulatedClip clip)
        {
            if (clip.State != DeviceState.Connected) return;
            clip.Disconnect();
            DeviceConnectionLost?.Invoke(this, new DeviceErrorEventArgs { Device = clip });
        }

        internal void DropAll()
        {
            StopScanningForDevicesAsync();
            foreach (var clip in SimulatedBle.Clips) Lost(clip);
        }
    }

    public enum ClipPosture { Upright, Leanback, Left, Right, Forward, Backward }

    /// <summary>One write the clip received: the characteristic ("clip", "eventlog", "oad") and the bytes in hex.</summary>
    public sealed record ClipWrite(string Characteristic, string Hex);

    public sealed class SimulatedClip : IDevice, IService
    {
        private static readonly Guid ServiceId = Guid.Parse("5175a7a0-c11b-4f00-8000-00805f9b34a0");
        private static readonly Guid ClipCharacteristicId = Guid.Parse("5175a7a1-c11b-4f00-8000-00805f9b34a0");
        private static readonly Guid EventLogCharacteristicId = Guid.Parse("5175a7a2-c11b-4f00-8000-00805f9b34a0");
        private static readonly Guid OadCharacteristicId = Guid.Parse("5175a7a3-c11b-4f00-8000-00805f9b34a0");

        // Tilt (sideways x, forwards y, degrees) the sensor measures for each posture.
        private static readonly (sbyte X, sbyte Y)[] Tilt = { (0, 0), (0, -20), (-30, 0), (30, 0), (0, 45), (0, -40) };

        private const int LowBattery = 20;

        private readonly object gate = new object();
        private readonly List<ClipWrite> received = new List<ClipWrite>();
        private readonly List<(ushort Id, uint Time, ushort Value)> log = new List<(ushort, uint, ushort)>();
        private readonly SimCharacteristic clip, eventLog, oad;
        private Timer ticker;
        private bool isOn;
        private ClipPosture posture;
        private int battery;
        private (sbyte X, sbyte Y) reference;
        private bool cardsSubscribed;
        private DateTime cardsUntil;
        private byte exercise;
        private int exerciseSecondsLeft, exerciseSecondsInPosition;
        private int ticks, summaryUpright, summaryLeanback, summaryMovements, summarySteps;
        private int oadExpected, oadBlocks, logRead;
        private string oadVersion;
        private readonly List<byte> oadImage = new List<byte>();

        internal SimulatedClip(string name)
        {
            Name = name;
            Id = new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(name)));
            clip = new SimCharacteristic(this, ClipCharacteristicId, "clip");
            eventLog = new SimCharacteristic(this, EventLogCharacteristicId, "eventlog");
            oad = new SimCharacteristic(this, OadCharacteristicId, "oad");
            Restore();
        }

        public Guid Id { get; }
        public string Name { get; }
        public DeviceState State { get; private set; }

        public string FirmwareVersion { get; set; }
        public byte VibrationIntensity { get; private set; }
        public byte ActivationPattern { get; private set; }
        public byte BiofeedbackMode { get; private set; }
        private int UprightMinutes { get; set; }
        public bool IsCalibrated { get; private set; }
        // Seconds worn upright and leaning back; the counters (02) carry the whole minutes.
        private int UprightSeconds { get; set; }
        private int LeanbackSeconds { get; set; }
        private int Steps { get; set; }
        private int Movements { get; set; }

        public IReadOnlyList<ClipWrite> Received
        {
            get { lock (gate) return received.ToArray(); }
        }

        /// <summary>Switched on (in range) or off; off breaks a connection.</summary>
        public bool IsOn
        {
            get => isOn;
            set
            {
                isOn = value;
                if (!value) SimulatedBle.Stack.BleAdapter.Lost(this);
            }
        }

        public ClipPosture Posture
        {
            get => posture;
            set
            {
                lock (gate)
                {
                    if (posture == value) return;
                    posture = value;
                    // Posture feedback: the clip vibrates when the wearer leans back, and pushes it (08 01).
                    if (BiofeedbackMode == 1 && value == ClipPosture.Leanback) clip.Notify(0x08, 0x01, 0x00, 0x01);
                    Movements++;
                    NotifyCounters();
                }
            }
        }

        public int Battery
        {
            get => battery;
            set
            {
                var wasLow = battery < LowBattery;
                battery = Math.Clamp(value, 0, 100);
                clip.Notify(0x06, (byte)battery);
                // Falling below the low mark, the clip pushes a battery warning (08 00) with the percentage.
                if (!wasLow && battery < LowBattery) clip.Notify(0x08, 0x00, 0x00, (byte)battery);
            }
        }

        public void Walk(int steps)
        {
            lock (gate)
            {
                Steps += steps;
                Movements++;
                NotifyCounters();
            }
        }

        /// <summary>
        /// Worn for the given minutes in the present posture, as if they had passed from `from` (default: that long
        /// before now): the counters count them, and each full ten minutes ends with the summary records, stamped at its end.
        /// </summary>
        public void Wear(int minutes, DateTime? from = null)
        {
            var start = from ?? DateTime.UtcNow.AddMinutes(-minutes);
            lock (gate)
            {
                for (var minute = 1; minute <= minutes; minute++)
                {
                    if (posture == ClipPosture.Upright) UprightSeconds += 60;
                    if (posture == ClipPosture.Leanback) LeanbackSeconds += 60;
                    if (minute % 10 == 0) RecordTenMinutes(start.AddMinutes(minute));
                }
                NotifyCounters();
            }
        }

        /// <summary>Stores the ten-minute summary records (as the clip does every ten minutes worn).</summary>
        private void RecordTenMinutes(DateTime at)
        {
            lock (gate)
            {
                AddLog(3010, Movements - summaryMovements, at);
                AddLog(3011, LeanbackSeconds - summaryLeanback, at);
                AddLog(3012, UprightSeconds - summaryUpright, at);
                AddLog(3013, Steps - summarySteps, at);
                (summaryMovements, summarySteps, summaryUpright, summaryLeanback) = (Movements, Steps, UprightSeconds, LeanbackSeconds);
            }
        }

        public Task<IService> GetServiceAsync(Guid id) =>
            Task.FromResult<IService>(id == ServiceId ? this : null);

        public Task<ICharacteristic> GetCharacteristicAsync(Guid id) =>
            Task.FromResult<ICharacteristic>(new[] { clip, eventLog, oad }.FirstOrDefault(c => c.Id == id));

        internal void Connect()
        {
            State = DeviceState.Connected;
            ticker = new Timer(_ => Tick(), null, 1000, 1000);
        }

        internal void Disconnect()
        {
            State = DeviceState.Disconnected;
            ticker?.Dispose();
            ticker = null;
            lock (gate)
            {
                cardsSubscribed = false;
                exercise = 0;
                foreach (var c in new[] { clip, eventLog, oad }) c.Notifying = false;
            }
        }

        internal void Restore()
        {
            lock (gate)
            {
                ResetSettings();
                posture = ClipPosture.Upright;
                battery = 80;
                FirmwareVersion = "01.16.12";
                received.Clear();
                log.Clear();
                logRead = 0;
                ticks = 0;
                oadVersion = null;
            }
            isOn = true;
        }

        private void ResetSettings()
        {
            VibrationIntensity = 1;
            ActivationPattern = 0;
            BiofeedbackMode = 0;
            UprightMinutes = 60;
            IsCalibrated = false;
            reference = (0, 0);
            UprightSeconds = LeanbackSeconds = Steps = Movements = summaryUpright = summaryLeanback = summaryMovements = summarySteps = 0;
        }

        private void Tick()
        {
            lock (gate)
            {
                var minutes = (UprightSeconds / 60, LeanbackSeconds / 60);
                if (posture == ClipPosture.Upright) UprightSeconds++;
                if (posture == ClipPosture.Leanback) LeanbackSeconds++;
                if (minutes != (UprightSeconds / 60, LeanbackSeconds / 60)) NotifyCounters();
                if (++ticks % 600 == 0) RecordTenMinutes(DateTime.UtcNow);
                if (exercise == 0) return;
                var now = Classify();
                // The side stretch counts either side.
                if (now == Target(exercise) || exercise == 3 && now == ClipPosture.Right) exerciseSecondsInPosition++;
                NotifyPosition();
                if (--exerciseSecondsLeft <= 0) EndExercise();
            }
        }

        private static ClipPosture Target(byte exercise) =>
            exercise switch { 2 => ClipPosture.Forward, 3 => ClipPosture.Left, 4 => ClipPosture.Backward, _ => ClipPosture.Upright };

        private (sbyte X, sbyte Y) Measured() =>
            ((sbyte)(Tilt[(int)posture].X - reference.X), (sbyte)(Tilt[(int)posture].Y - reference.Y));

        /// <summary>The posture the clip reports: the tilt against the calibrated upright one.</summary>
        private ClipPosture Classify()
        {
            var (x, y) = Measured();
            if (x <= -20) return ClipPosture.Left;
            if (x >= 20) return ClipPosture.Right;
            if (y >= 30) return ClipPosture.Forward;
            if (y <= -30) return ClipPosture.Backward;
            return y <= -10 ? ClipPosture.Leanback : ClipPosture.Upright;
        }

        /// <summary>Once a second while an exercise runs.</summary>
        private void NotifyPosition()
        {
            var (x, y) = Measured();
            clip.Notify(0x01, (byte)Classify(), (byte)x, (byte)y);
        }

        private void NotifyCounters()
        {
            if (!cardsSubscribed || DateTime.UtcNow > cardsUntil) return;
            clip.Notify(new byte[] { 0x02, (byte)Classify() }.Concat(Be(UprightSeconds / 60)).Concat(Be(LeanbackSeconds / 60))
                .Concat(Be(Steps)).Concat(Be(Movements)).ToArray());
        }

        private void EndExercise()
        {
            AddLog((ushort)(4000 + exercise - 1), exerciseSecondsInPosition);
            exercise = 0;
        }

        private void AddLog(ushort id, int value, DateTime? at = null) =>
            log.Add((id, (uint)new DateTimeOffset(at ?? DateTime.UtcNow).ToUnixTimeSeconds(), (ushort)Math.Min(value, ushort.MaxValue)));

        private static byte[] Be(int value) => new[] { (byte)(value >> 8), (byte)value };

        private static int Word(byte[] data, int at) => data.Length > at + 1 ? data[at] << 8 | data[at + 1] : 0;

        internal void Receive(SimCharacteristic target, byte[] data)
        {
            lock (gate)
            {
                received.Add(new ClipWrite(target.Name, Convert.ToHexString(data)));
                if (target == oad) ReceiveOad(data);
                else if (data.Length >= 3 && target == eventLog) ReceiveEventLog(data);
                else if (data.Length >= 3) ReceiveCommand(data);
            }
        }

        private void ReceiveCommand(byte[] c)
        {
            switch ((c[0], c[1]))
            {
                case (0x00, 0x0A):
                    reference = Tilt[(int)posture];
                    IsCalibrated = true;
                    clip.Notify(0x0A, 0x01);
                    break;
                case (0x00, 0x0B):
                    if (exercise != 0) EndExercise();
                    exercise = c[2];
                    exerciseSecondsLeft = Word(c, 3);
                    exerciseSecondsInPosition = 0;
                    break;
                case (0x10, 0x0C):
                    cardsUntil = c[2] == 1 ? DateTime.UtcNow.AddMinutes(5) : DateTime.MinValue;
                    break;
                case (0x10, 0x0D):
                    UprightSeconds = LeanbackSeconds = Steps = Movements = summaryUpright = summaryLeanback = summaryMovements = summarySteps = 0;
                    NotifyCounters();
                    break;
                case (0x10, 0x0E):
                    cardsSubscribed = c[2] == 1;
                    if (cardsSubscribed) cardsUntil = DateTime.UtcNow.AddMinutes(5);
                    NotifyCounters();
                    break;
                case (0x20, 0x01):
                    BiofeedbackMode = c[2];
                    clip.Notify(0x07, BiofeedbackMode, (byte)(UprightMinutes >> 8), (byte)UprightMinutes);
                    break;
                case (0x20, 0x02):
                    UprightMinutes = Word(c, 2);
                    clip.Notify(0x07, BiofeedbackMode, (byte)(UprightMinutes >> 8), (byte)UprightMinutes);
                    break;
                case (0x20, 0x03):
                    VibrationIntensity = c[2];
                    clip.Notify(0x03, VibrationIntensity);
                    break;
                case (0x20, 0x04):
                    ActivationPattern = c[2];
                    clip.Notify(0x04, ActivationPattern);
                    break;
                case (0x30, var what):
                    Answer(what);
                    break;
                case (0x40, 0x0F):
                    ResetSettings();
                    foreach (var what in new byte[] { 0x03, 0x04, 0x07 }) Answer(what);
                    NotifyCounters();
                    break;
            }
        }

        private void Answer(byte what)
        {
            switch (what)
            {
                case 0x03: clip.Notify(0x03, VibrationIntensity); break;
                case 0x04: clip.Notify(0x04, ActivationPattern); break;
                case 0x05: clip.Notify(new byte[] { 0x05 }.Concat(FirmwareVersion.Split('.').Select(byte.Parse)).ToArray()); break;
                case 0x06: clip.Notify(0x06, (byte)battery); break;
                case 0x07: clip.Notify(0x07, BiofeedbackMode, (byte)(UprightMinutes >> 8), (byte)UprightMinutes); break;
            }
        }

        private void ReceiveEventLog(byte[] c)
        {
            if ((c[0], c[1]) == (0x50, 0x01))
            {
                logRead = log.Count;
                foreach (var (id, time, value) in log)
                    eventLog.Notify(Be(id).Concat(new[] { (byte)(time >> 24), (byte)(time >> 16), (byte)(time >> 8), (byte)time }).Concat(Be(value)).ToArray());
                eventLog.Notify(0xFF, 0xFF);
            }
            else if ((c[0], c[1]) == (0x50, 0x02))
            {
                // Only what was read: records logged since stay for the next read.
                log.RemoveRange(0, Math.Min(logRead, log.Count));
                logRead = 0;
            }
        }

        private void ReceiveOad(byte[] block)
        {
            var index = Word(block, 0);
            if (index == 0 && block.Length >= 7)
            {
                oadVersion = string.Join(".", block.Skip(2).Take(3).Select(b => b.ToString("00")));
                oadBlocks = Word(block, 5);
                oadExpected = 1;
                oadImage.Clear();
                oad.Notify(0x00, 0x00);
                return;
            }
            if (oadVersion == null || index != oadExpected)
            {
                oad.Notify(0xFF, 0xFE);
                return;
            }
            oad.Notify(Be(index));
            oadImage.AddRange(block.Skip(2));
            if (oadExpected++ < oadBlocks) return;
            // A whole image of the announced version: "QNFW", the version, the payload length, ..., the payload.
            var image = oadImage.ToArray();
            var version = oadVersion;
            oadVersion = null;
            if (image.Length < 20 || System.Text.Encoding.ASCII.GetString(image, 0, 12) != "QNFW" + version ||
                BitConverter.ToUInt32(image, 12) != image.Length - 20)
            {
                oad.Notify(0xFF, 0xFE);
                return;
            }
            oad.Notify(0xFF, 0xFF);
            FirmwareVersion = version;
            // The clip restarts with the new image: the link drops, the clip stays on.
            Task.Delay(200).ContinueWith(_ => SimulatedBle.Stack.BleAdapter.Lost(this));
        }
    }

    internal sealed class SimCharacteristic : ICharacteristic
    {
        private readonly SimulatedClip owner;
        private Task queue = Task.CompletedTask;

        internal SimCharacteristic(SimulatedClip owner, Guid id, string name)
        {
            this.owner = owner;
            Id = id;
            Name = name;
        }

        internal string Name { get; }
        internal bool Notifying { get; set; }
        public Guid Id { get; }
        public byte[] Value { get; private set; } = Array.Empty<byte>();
        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        public Task<bool> WriteAsync(byte[] data)
        {
            if (owner.State != DeviceState.Connected) throw new InvalidOperationException("Device is not connected");
            owner.Receive(this, data);
            return Task.FromResult(true);
        }

        /// <summary>
        /// This only sets a flag for Notify, where Plugin.BLE enables notifications on the device
        /// itself by writing the characteristic's client configuration descriptor.
        /// </summary>
        public Task StartUpdatesAsync()
        {
            Notifying = true;
            return Task.CompletedTask;
        }

        /// <summary>Sends a notification, in order, off the caller's thread (as the radio does).</summary>
        internal void Notify(params byte[] data)
        {
            if (!Notifying || owner.State != DeviceState.Connected) return;
            lock (this)
                queue = queue.ContinueWith(_ =>
                {
                    Value = data;
                    ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs(this));
                }, TaskScheduler.Default);
        }
    }
}
