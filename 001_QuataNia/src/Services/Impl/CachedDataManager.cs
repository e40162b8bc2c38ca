using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The start-up content (devices with their slides, the exercises' media): whether it is here and current, how big
    /// the download is (the backend's size routes, in bytes) and whether the phone has room for it. The time of the
    /// last complete download is kept in settings; the backend tells from it which kind of data changed since.
    /// </summary>
    public class CachedDataManager : ICachedDataManager
    {
        private readonly INetworkService _networkService;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly IDeviceManager _deviceManager;
        private readonly IProgramManager _programManager;
        private readonly IUserSecurityStore _userSecurityStore;

        public CachedDataManager(INetworkService networkService, IDeviceInfoService deviceInfoService, IDeviceManager deviceManager,
            IProgramManager programManager, IUserSecurityStore userSecurityStore)
        {
            _networkService = networkService;
            _deviceInfoService = deviceInfoService;
            _deviceManager = deviceManager;
            _programManager = programManager;
            _userSecurityStore = userSecurityStore;
        }

        public async Task<long> GetAdditionalContentSize(bool isProgramDataRequired, bool isDeviceDataRequired)
        {
            long size = 0;
            if (isProgramDataRequired)
                size += Parse(await _networkService.GetExercisesDataSize(_userSecurityStore.Token));
            if (isDeviceDataRequired)
                size += Parse(await _networkService.GetDevicesDataSize(_userSecurityStore.Token));
            return size;
        }

        public bool IsDeviceSpaceEnough(long neededSpace) => _deviceInfoService.GetAvailableDeviceSpace() > neededSpace;

        public bool IsNeedToDownload() => !IsStartAppDataCached() || !_deviceManager.IsDataCached() || !_programManager.IsDataCached();

        public bool IsStartAppDataCached() => CrossSettings.Current.GetValueOrDefault(DataKey.IsStartAppDataCached, false);

        public void SetIsStartAppDataCached(bool state) => CrossSettings.Current.AddOrUpdateValue(DataKey.IsStartAppDataCached, state);

        /// <summary>
        /// The data without its media, without asking (the popup downloads both and tells the progress).
        /// </summary>
        public async Task DownloadStartAppData()
        {
            if (await _deviceManager.DownloadAllDevices() & await _programManager.DownloadAllExercises())
            {
                SetIsStartAppDataCached(true);
                SetDataCachedTimeStamp();
            }
        }

        public void SetDataCachedTimeStamp() =>
            CrossSettings.Current.AddOrUpdateValue(DataKey.DataCachedTimeStamp, DateTimeOffset.UtcNow.ToString("o"));

        /// <summary>
        /// Nothing needs an update when the backend cannot be asked.
        /// </summary>
        public async Task<Dictionary<CachedDataType, bool>> IsSomeCachedDataNeedUpdate() =>
            await _networkService.IsCachedDataUpdateRequired(CrossSettings.Current.GetValueOrDefault(DataKey.DataCachedTimeStamp, string.Empty))
            ?? new Dictionary<CachedDataType, bool>();

        private static long Parse(string size) => long.TryParse(size?.Trim(), out var bytes) ? bytes : 0;
    }
}
