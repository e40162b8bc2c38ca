/*
 * Contract for clip firmware updates: check the latest version, download it, then upload it. The
 * progress of initialization, download and upload, plus a total, is each kept as an int property
 * and published on a matching subject. Failures and OADState changes have their own subjects.
 * Restart and reconnect flags, together with the current clip and server version pair, describe
 * the clip during an update.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using QuataNia.Enums;

namespace QuataNia.Services.Interfaces
{
    public interface IFirmwareUpdater : IInitializable
    {
        Task<bool> CheckLatestFirmware();

        Task DownloadFirmware();

        Task UploadFirmware();

        Subject<OADState> WhenUpdateFailed { get; set; }

        Subject<OADState> WhenStateChanged { get; set; }

        Subject<int> WhenInitializationProgressChanged { get; set; }

        Subject<int> WhenDownloadProgressChanged { get; set; }

        Subject<int> WhenUploadProgressChanged { get; set; }

        Subject<int> WhenTotalProgressChanged { get; set; }

        int InitializationProgress { get; set; }

        int DownloadProgress { get; set; }

        int UploadProgress { get; set; }

        int TotalProgress { get; set; }
        
        OADState State { get; }

        bool ClipIsRestarting { get; set; }

        bool ClipReconnecting { get; set; }
        
        (string clip, string server) GetCurrentClipAndServerVersion();

        bool CheckFirmwareCached();
        
        void LoadLocalFirmwareVersion();
    }
}
