/*
 * Contract for cached start-up content. It sizes additional content for programs and devices,
 * checks free space against a needed size, records a cache timestamp, and reports for each
 * CachedDataType whether an update is needed.
 */
using QuataNia.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface ICachedDataManager
    {
        Task<long> GetAdditionalContentSize(bool isProgramDataRequired, bool isDeviceDataRequired);

        bool IsDeviceSpaceEnough(long neededSpace);

        bool IsNeedToDownload();

        bool IsStartAppDataCached();

        void SetIsStartAppDataCached(bool state);

        Task DownloadStartAppData();

        void SetDataCachedTimeStamp();

        Task<Dictionary<CachedDataType, bool>> IsSomeCachedDataNeedUpdate();
    }
}
