/*
 * Contract for device and slide data. Downloads of all devices, per-slide videos, thumbnails or
 * any url are asynchronous and report success as a bool. Lookups by id, by name or by an optional
 * type are synchronous, and a cached flag can be read and set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuataNia.Model;

namespace QuataNia.Services.Interfaces
{
    public interface IDeviceManager
    {
        Task<bool> DownloadAllDevices();

        Task<bool> DownloadPortraitVideo(Slide slide);

        Task<bool> DownloadLandscapeVideo(Slide slide);

        Task<bool> DownloadThumbnail(Slide slide);

        Task<bool> DownloadFileByUrl(string url);

        bool IsDataCached();

        void SetIsDataCached(bool state);

        List<Slide> GetAllSlides();

        List<DeviceInfo> GetAllDevices(string type = null);

        DeviceInfo GetDeviceById(int id);

        DeviceInfo GetDeviceByName(string name);
    }
}
