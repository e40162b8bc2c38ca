using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuataNia.Bluetooth;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Enums;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The statistics sync: reads the clip's event log (see ClipService: 50 01 00 reads, one record a notification,
    /// FF FF ends, 50 02 00 erases), keeps its entries, uploads those the backend lacks (SendBleEventLog). With no
    /// entries kept yet (a fresh install) it first restores the last week from the backend. It runs when the
    /// clip's event log becomes reachable, when asked (ReadLogs) and every ten minutes (SimpleJobNames.SyncStatistic);
    /// one sync at a time (a sync asked for meanwhile runs after it), WhenDataSynchronizing true while it runs.
    /// </summary>
    public class BackgroundService : IBackgroundService
    {
        private const int RestoredDays = 7;
        private static readonly byte[] ReadLogCommand = { 0x50, 0x01, 0x00 };
        private static readonly byte[] EraseLogCommand = { 0x50, 0x02, 0x00 };
        private static readonly TimeSpan LogTimeout = TimeSpan.FromSeconds(5);
        // The clip answers one log read at a time: one sync at a time, whoever asks.
        private static readonly SemaphoreSlim Syncing = new SemaphoreSlim(1, 1);

        private readonly IConnector _connector;
        private readonly IDataService _dataService;
        private readonly INetworkService _networkService;
        private readonly ILogger _logger;
        private readonly ISimpleJobService _jobs;
        private IDisposable _eventLogSubscription;

        public BackgroundService(IConnector connector, IDataService dataService, INetworkService networkService, ILogger logger)
        {
            _connector = connector;
            _dataService = dataService;
            _networkService = networkService;
            _logger = logger;
            _jobs = new SimpleJobService(new ISimpleJob[] { new SimpleJob(SimpleJobNames.SyncStatistic, 10, Synchronize) });
        }

        public Subject<bool> WhenDataSynchronizing { get; set; } = new Subject<bool>();

        public Action<BleLogsReadingStatus> ReadingBleLogsStatusChanging { get; set; }

        public void Initialize()
        {
            ReInitConnector();
            StartAll();
        }

        public void ReadLogs() => Task.Run(Synchronize);

        public void ReInitConnector()
        {
            UnsubscribeEvents();
            _eventLogSubscription = _connector.WhenCharacteristicDiscovered
                .Where(args => args.Characteristic.Id == BluetoothConnector.ClipEventLogCharacteristicId)
                .Subscribe(_ => ReadLogs());
        }

        public void UnsubscribeEvents() => _eventLogSubscription?.Dispose();

        public void Start(SimpleJobNames simpleJobName) => _jobs.Start(simpleJobName);

        public void Stop(SimpleJobNames simpleJobName) => _jobs.Stop(simpleJobName);

        public void StartAll() => _jobs.StartAll();

        public void StopAll() => _jobs.StopAll();

        private async Task Synchronize()
        {
            await Syncing.WaitAsync();
            Synchronizing(true);
            try
            {
                if (!_dataService.GetInstance().All<StatisticItemTenMinuteRawEntry>().Any())
                    Keep(await Restore(), sent: true);
                await ReadClipLog();
                await _networkService.SendBleEventLog();
            }
            catch (Exception ex)
            {
                _logger?.Error("Statistics sync: {0}", ex.Message);
            }
            finally
            {
                Syncing.Release();
                Synchronizing(false);
            }
        }

        /// <summary>On the main thread: the statistics page follows it without changing threads.</summary>
        private void Synchronizing(bool inSync) => Xamarin.Forms.Device.BeginInvokeOnMainThread(() => WhenDataSynchronizing.OnNext(inSync));

        private async Task<List<StatisticItemTenMinuteRawEntry>> Restore()
        {
            var text = await _networkService.GetEventLogs(DateTime.Today, RestoredDays);
            return text == null ? null : JsonConvert.DeserializeObject<List<StatisticItemTenMinuteRawEntry>>(text);
        }

        /// <summary>
        /// Keeps the clip's records and then erases them on the clip; nothing without a clip or when the next record or
        /// the log's end does not come in time.
        /// </summary>
        private async Task ReadClipLog()
        {
            var characteristic = _connector.ClipEventLogCharacteristic;
            if (characteristic == null || !_connector.IsDeviceConnected)
            {
                ReadingBleLogsStatusChanging?.Invoke(BleLogsReadingStatus.Failed);
                return;
            }

            ReadingBleLogsStatusChanging?.Invoke(BleLogsReadingStatus.Started);
            // The limit is the wait for each record: a long log takes as long as it takes.
            var records = characteristic.WhenDataReceived
                .Select(args => args.Data)
                .Timeout(LogTimeout)
                .TakeWhile(data => !(data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFF))
                .Where(data => data.Length >= 8)
                .Select(Record)
                .ToList()
                .ToTask();
            characteristic.Write(ReadLogCommand);
            try
            {
                Keep((await records).ToList(), sent: false);
                characteristic.Write(EraseLogCommand);
                ReadingBleLogsStatusChanging?.Invoke(BleLogsReadingStatus.Finished);
            }
            catch (TimeoutException)
            {
                ReadingBleLogsStatusChanging?.Invoke(BleLogsReadingStatus.Failed);
            }
        }

        /// <summary>iiii tttttttt vvvv: id, Unix time, value, big-endian.</summary>
        private static StatisticItemTenMinuteRawEntry Record(byte[] data) => new StatisticItemTenMinuteRawEntry
        {
            StatisticId = data[0] << 8 | data[1],
            Date = DateTimeOffset.FromUnixTimeSeconds((uint)(data[2] << 24 | data[3] << 16 | data[4] << 8 | data[5])).ToLocalTime(),
            Value = data[6] << 8 | data[7],
        };

        private void Keep(List<StatisticItemTenMinuteRawEntry> entries, bool sent)
        {
            if (entries == null || entries.Count == 0)
                return;
            var realm = _dataService.GetInstance();
            realm.Write(() =>
            {
                foreach (var entry in entries)
                {
                    entry.Key = StatisticItemTenMinuteRawEntry.KeyOf(entry.StatisticId, entry.Date);
                    entry.IsSent = sent;
                    realm.Add(entry, update: true);
                }
            });
        }
    }
}
