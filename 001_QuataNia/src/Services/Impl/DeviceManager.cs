/*
 * Keeps a local copy of the device catalogue (devices, their slides and slide hints) in the Realm
 * database, and downloads the media files those slides link to. DownloadAllDevices fetches the
 * list from the network service and replaces the stored records in one write, recording for each
 * slide the local paths of its thumbnail and videos. The download methods each fetch one file and
 * hand it to the file service under its link. ClearCache removes those files and records, and a
 * persisted settings flag tracks whether the data counts as cached.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using QuataNia.Common;
using QuataNia.Common.Constants;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using Plugin.Settings;
using System.Collections.Generic;
using System;

namespace QuataNia.Services.Impl
{
    public class DeviceManager : IDeviceManager
    {
        private readonly IDataService _dataService;
        private readonly INetworkService _networkService;
        private readonly IUserDialogs _userDialogs;
        private readonly IUserSecurityStore _userSecurityStore;
        private readonly ILogger _logger;
        private readonly IFileService _fileService;

        public DeviceManager(INetworkService networkService,
            IDataService dataService,
            IUserSecurityStore userSecurityStore,
            IUserDialogs userDialogs, ILogger logger, IFileService fileService)
        {
            _networkService = networkService;
            _dataService = dataService;
            _userSecurityStore = userSecurityStore;
            _userDialogs = userDialogs;
            _logger = logger;
            _fileService = fileService;
        }

        #region Interface members

        /// <inheritdoc />
        public async Task<bool> DownloadAllDevices()
        {
            try
            {
                var allDevices = await _networkService.GetAllDevices();
                // An empty list returns true and leaves the stored devices untouched. A null list
                // passes this check and then fails in the loop below, so it lands in the general
                // catch.
                if (allDevices?.Count == 0) return true;
                var instance = _dataService.GetInstance();
                // Old hints, slides and devices are removed and the new ones added inside the same
                // transaction. A failure partway commits nothing.
                instance.Write(() =>
                {
                    instance.RemoveAll<SlideHint>();
                    instance.RemoveAll<Slide>();
                    instance.RemoveAll<DeviceInfo>();

                    foreach (var deviceInfo in allDevices)
                    {
                        // Adding with update set to true overwrites an object with the same
                        // primary key instead of throwing on the duplicate.
                        instance.Add(deviceInfo, true);

                        foreach (var slide in deviceInfo.Slides)
                        {

                            // The back-link is set before the slide is added, so the stored slide
                            // points to its device. The hint's link to its slide is set the same
                            // way.
                            slide.Device = deviceInfo;
                            instance.Add(slide, true);
                            // The local file paths are set once for each slide, hints or none.
                            slide.ThumbnailFilePath = _fileService.GetFilePath(slide.Thumbnail);
                            slide.PortraitVideoFilePath = _fileService.GetFilePath(slide.PortraitVideoLink);
                            slide.LandscapeVideoFilePath = _fileService.GetFilePath(slide.LandscapeVideoLink);
                            foreach (var hint in slide.Hints)
                            {
                                hint.Slide = slide;
                                instance.Add(hint, true);
                            }
                        }
                    }
                });

                return true;
            }
            catch (ReachableException ex)
            {
                // Any failure clears the whole cache, including program and user data as well as
                // devices, and returns false. The two catches differ only in how the message is
                // logged.
                _dataService.DropCache();
                _logger.Error(@"Message: {0}", ex.Message);
                CrossFirebaseCrashlytics.Current.LogException(ex);
                return false;
            }
            catch (Exception e)
            {
                _dataService.DropCache();
                _logger.Error(e.Message);
                CrossFirebaseCrashlytics.Current.LogException(e);
                return false;
            }
        }

        public async Task<bool> DownloadPortraitVideo(Slide slide)
        {
            // Only links starting with "http" are downloaded, which includes https. An empty or
            // local link returns false without a network call.
            if (string.IsNullOrEmpty(slide.PortraitVideoLink) || !slide.PortraitVideoLink.StartsWith("http"))
            {
                return false;
            }
            var stream = await _networkService.DownloadVideo(slide.PortraitVideoLink);
            if (stream == null) return false;
            using (var fileStream = stream)
            {
                // The file is stored with the link as its key. This is the same string
                // DownloadAllDevices passes to GetFilePath for this slide.
                if (!_fileService.StoreFile(fileStream, slide.PortraitVideoLink)) return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the slide methods, this one passes any URL on without the http check.
        /// </summary>
        public async Task<bool> DownloadFileByUrl(string url)
        {
            var stream = await _networkService.DownloadVideo(url);
            if (stream == null) return false;
            using (var fileStream = stream)
            {
                if (!_fileService.StoreFile(fileStream, url)) return false;
            }
            return true;
        }

        public async Task<bool> DownloadLandscapeVideo(Slide slide)
        {

            if (string.IsNullOrEmpty(slide.LandscapeVideoLink) || !slide.LandscapeVideoLink.StartsWith("http"))
            {
                return false;
            }
            var stream = await _networkService.DownloadVideo(slide.LandscapeVideoLink);
            if (stream == null) return false;
            using (var fileStream = stream)
            {
                if (!_fileService.StoreFile(fileStream, slide.LandscapeVideoLink)) return false;
            }

            return true;
        }

        public async Task<bool> DownloadThumbnail(Slide slide)
        {
            if (string.IsNullOrEmpty(slide.Thumbnail) || !slide.Thumbnail.StartsWith("http"))
            {
                return false;
            }

            using (var stream = await _networkService.DownloadThumbnail(slide.Thumbnail))
            {
                if (!_fileService.StoreFile(stream, slide.Thumbnail)) return false;
            }

            return true;
        }

        /// <inheritdoc />
        public async Task ClearCache()
        {
            // Files are deleted first because their paths are read from the slide records that
            // DropDevicesCache removes next.
            foreach (var slide in _dataService.GetInstance().All<Slide>().ToList())
            {
                _fileService.DeleteFile(slide.ThumbnailFilePath);
                _fileService.DeleteFile(slide.LandscapeVideoFilePath);
                _fileService.DeleteFile(slide.PortraitVideoFilePath);
            }

            _dataService.DropDevicesCache();
            // The flag lives in app settings, not in Realm, so it is reset here separately.
            // DownloadAllDevices never sets it.
            SetIsDataCached(false);
        }

        /// <inheritdoc />
        public bool IsDataCached()
        {
            return CrossSettings.Current.GetValueOrDefault(DataKey.IsDevicesDataCached, false);
        }

        /// <inheritdoc />
        public void SetIsDataCached(bool state)
        {
            CrossSettings.Current.AddOrUpdateValue(DataKey.IsDevicesDataCached, state);
        }

        public List<Slide> GetAllSlides()
        {
            var list = _dataService.GetInstance().All<Slide>().ToList();
            return list;
        }

        /// <inheritdoc />
        public List<DeviceInfo> GetAllDevices(string type = null)
        {
            // A null or empty type returns every device. Otherwise only exact, case-sensitive
            // matches on Type are returned.
            if (string.IsNullOrEmpty(type))
            {
                var allDevices = _dataService.GetInstance().All<DeviceInfo>().ToList();
                return allDevices;
            }

            return _dataService.GetInstance().All<DeviceInfo>().Where(x => x.Type == type).ToList();
        }

        /// <inheritdoc />
        public DeviceInfo GetDeviceById(int id)
        {
            return _dataService.GetInstance().Find<DeviceInfo>(id);
        }

        /// <inheritdoc />
        public DeviceInfo GetDeviceByName(string name)
        {
            // Every device is loaded and both names are lowercased before comparing. The first
            // match found wins, and null is returned when none matches.
            var devices = _dataService.GetInstance().All<DeviceInfo>().ToList();
            foreach (var device in devices)
            {
                if (device.DeviceName.ToLower() == name.ToLower())
                {
                    return device;
                }
            }

            return null;
        }

        #endregion
    }
}
