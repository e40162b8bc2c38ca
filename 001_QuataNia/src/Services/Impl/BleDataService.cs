/*
 * Saves each clip notification, as a hex string with its receive time, through the Realm instance
 * from IDataService, and returns the newest saved one that matches a predicate. The clip's last
 * connection state is kept as a boolean in the settings store and reads false until it is first
 * set.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Keeps the clip's notifications (in hex) in Realm and whether the clip was connected when last seen.
    /// </summary>
    public class BleDataService : IBleDataService
    {
        private readonly IDataService _dataService;

        public BleDataService(IDataService dataService)
        {
            _dataService = dataService;
        }

        public bool IsCharacteristicNull { get; set; } = true;

        public Task WriteRecievedDataAsync(string recieciedData)
        {
            var realm = _dataService.GetInstance();
            realm.Write(() => realm.Add(new ClipData { Data = recieciedData, RecievedAt = DateTimeOffset.Now }));
            // The write above runs synchronously, so the returned task is already complete.
            return Task.CompletedTask;
        }

        /// <summary>
        /// A Func predicate filters and sorts every stored ClipData in memory; the result is null
        /// when none matches.
        /// </summary>
        public ClipData GetLastRecievedData(Func<ClipData, bool> withPredicate) =>
            _dataService.GetInstance().All<ClipData>().Where(withPredicate).OrderBy(d => d.RecievedAt).LastOrDefault();

        public bool IsClipLastStatusConnected() => CrossSettings.Current.GetValueOrDefault(DataKey.IsClipLastStatusConnected, false);

        public void SetIsClipLastStatusConnected(bool state) => CrossSettings.Current.AddOrUpdateValue(DataKey.IsClipLastStatusConnected, state);
    }
}
