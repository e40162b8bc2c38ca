using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using QuataNia.Bluetooth.Interfaces;
using QuataNia.Common;
using QuataNia.Enums;
using QuataNia.Model;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using Xamarin.Forms;

namespace QuataNia.Services
{
    /// <summary>
    /// The clip's firmware over the air (OAD). CheckLatestFirmware asks the server for its newest firmware and
    /// whether the clip's version needs it (is_update_required); offline or without an answer, the firmware that
    /// comes with the app (LocalContentHelper) is the newest. DownloadFirmware fetches the image (kept in the file
    /// store) and checks it; UploadFirmware sends it to the clip over the OAD characteristic, one acknowledged
    /// block after the other (the protocol is in ClipService), then waits until the clip has restarted, the link
    /// is back and the clip reports the new version. The popups it asks for go to the updates page as "ShowPopup" messages.
    /// </summary>
    public class FirmwareUpdater : IFirmwareUpdater
    {
        public const string ShowPopupMessage = "ShowPopup";

        private const int HeaderSize = 20;
        private const int BlockSize = 16;
        private const int LastBlockAck = 0xFFFF;
        private const int UnexpectedBlockAck = 0xFFFE;
        private static readonly TimeSpan VersionWait = TimeSpan.FromSeconds(3);
        private static readonly TimeSpan AckWait = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan RestartWait = TimeSpan.FromSeconds(30);

        private readonly IClipService _clipService;
        private readonly IConnector _connector;
        private readonly INetworkService _networkService;
        private readonly IFileService _fileService;
        private readonly IConnectionMonitor _connectionMonitor;
        private FirmwareInfo _latest;
        private string _clipVersion;

        public FirmwareUpdater(IClipService clipService, IConnector connector, INetworkService networkService, IFileService fileService,
            IConnectionMonitor connectionMonitor)
        {
            _clipService = clipService;
            _connector = connector;
            _networkService = networkService;
            _fileService = fileService;
            _connectionMonitor = connectionMonitor;
        }

        public Subject<OADState> WhenUpdateFailed { get; set; } = new Subject<OADState>();

        public Subject<OADState> WhenStateChanged { get; set; } = new Subject<OADState>();

        public Subject<int> WhenInitializationProgressChanged { get; set; } = new Subject<int>();

        public Subject<int> WhenDownloadProgressChanged { get; set; } = new Subject<int>();

        public Subject<int> WhenUploadProgressChanged { get; set; } = new Subject<int>();

        public Subject<int> WhenTotalProgressChanged { get; set; } = new Subject<int>();

        public int InitializationProgress { get; set; }

        public int DownloadProgress { get; set; }

        public int UploadProgress { get; set; }

        public int TotalProgress { get; set; }

        public OADState State { get; private set; }

        public bool ClipIsRestarting { get; set; }

        public bool ClipReconnecting { get; set; }

        private bool IsUpdating => State >= OADState.Downloading && State <= OADState.ClipReconnecting;

        /// <summary>
        /// Back to the start (nothing checked yet), unless an update is under way.
        /// </summary>
        public void Initialize()
        {
            if (IsUpdating)
                return;
            SetProgress(0, 0, 0);
            SetState(OADState.Idle);
        }

        public async Task<bool> CheckLatestFirmware()
        {
            SetProgress(0, 0, 0);
            SetState(OADState.Checking);
            if (!_connector.IsDeviceConnected)
                return Fail(OADState.ClipNotConnected);

            _clipVersion = await ClipVersion();
            SetProgress(50, 0, 0);
            _latest = _connectionMonitor.Connectivity.IsConnected ? await _networkService.GetLatestFirmware() : null;
            bool required;
            if (_latest == null)
            {
                LoadLocalFirmwareVersion();
                required = _latest.FileBytes != null && string.CompareOrdinal(_clipVersion, _latest.Version) < 0;
            }
            else
            {
                required = await _networkService.CheckLatestFirmware(_connector.ConnectedDeviceId,
                    string.IsNullOrEmpty(_clipVersion) ? null : _clipVersion);
            }
            SetProgress(100, 0, 0);
            SetState(required ? OADState.UpdateAvailable : OADState.UpToDate);
            if (required)
                ShowPopup(UpdateClipPopupType.UpdateAvailable);
            return required;
        }

        /// <summary>
        /// The image of the firmware found by CheckLatestFirmware, from the file store when it is there already.
        /// </summary>
        public async Task DownloadFirmware()
        {
            SetState(OADState.Downloading);
            SetProgress(100, 0, 0);
            if (_latest?.FileBytes == null && _latest?.Url != null)
            {
                if (CheckFirmwareCached())
                    _latest.FileBytes = ReadCachedImage();
                if (ImageVersion(_latest.FileBytes) != _latest.Version)
                {
                    // The store keeps a file under the last segment of its address, which other images share.
                    _fileService.DeleteFile(_latest.Url);
                    _latest.FileBytes = await _networkService.DownloadFirmware(_latest.Url, WhenStateChanged) ? ReadCachedImage() : null;
                }
            }
            if (ImageVersion(_latest?.FileBytes) == null)
            {
                Fail(OADState.DownloadFailed);
                return;
            }
            SetProgress(100, 100, 0);
            SetState(OADState.Downloaded);
        }

        public async Task UploadFirmware()
        {
            var image = _latest?.FileBytes;
            var version = ImageVersion(image);
            var oad = _connector.ClipOADCharacteristic;
            if (version == null)
            {
                Fail(OADState.DownloadFailed);
                return;
            }
            if (!_connector.IsDeviceConnected || oad == null)
            {
                Fail(OADState.ClipNotConnected);
                return;
            }

            SetState(OADState.Uploading);
            // The clip is not asked for its state while the upload owns it; after the restart it is again, which
            // brings the new version.
            _clipService.IsNeedSendRequests = false;
            var linkDropped = _clipService.ClipConnectionStatusChanged.Where(connected => !connected).Take(1).Replay();
            using (linkDropped.Connect())
            {
                try
                {
                    var acks = new ReplaySubject<int>();
                    using (oad.WhenDataReceived.Where(a => a.Data?.Length >= 2).Select(a => a.Data[0] << 8 | a.Data[1]).Subscribe(acks))
                    {
                        var blocks = OadBlocks(image, version);
                        for (var k = 0; k < blocks.Count; k++)
                        {
                            oad.Write(blocks[k], acks.OnError);
                            if (await acks.FirstAsync(a => a == k || a == UnexpectedBlockAck).Timeout(AckWait) != k)
                                throw new InvalidOperationException($"The clip did not expect block {k}");
                            SetProgress(100, 100, k * 100 / (blocks.Count - 1));
                        }
                        if (await acks.FirstAsync(a => a == LastBlockAck || a == UnexpectedBlockAck).Timeout(AckWait) != LastBlockAck)
                            throw new InvalidOperationException("The clip refused the image");
                    }
                }
                catch (Exception ex)
                {
                    CrossFirebaseCrashlytics.Current.LogException(ex, nameof(UploadFirmware));
                    Fail(OADState.UploadFailed);
                    return;
                }
                finally
                {
                    _clipService.IsNeedSendRequests = true;
                }
                await WaitForRestart(linkDropped, version);
            }
        }

        public (string clip, string server) GetCurrentClipAndServerVersion() => (_clipVersion, _latest?.Version);

        /// <summary>
        /// Whether the image of the firmware found last is at hand (in the app or in the file store).
        /// </summary>
        public bool CheckFirmwareCached() =>
            _latest?.FileBytes != null || _latest?.Url != null && _fileService.FileExist(_latest.Url);

        public void LoadLocalFirmwareVersion() => _latest = LocalContentHelper.GetLocalFirmware();

        /// <summary>
        /// The version of a whole clip firmware image, null for anything else. The image: "QNFW", the version as
        /// eight ASCII characters ("01.16.12"), the payload length and the sum of the payload bytes (uint32,
        /// little-endian), then the payload.
        /// </summary>
        public static string ImageVersion(byte[] image)
        {
            if (image == null || image.Length < HeaderSize || Encoding.ASCII.GetString(image, 0, 4) != "QNFW")
                return null;
            uint sum = 0;
            for (var i = HeaderSize; i < image.Length; i++)
                sum += image[i];
            var length = BinaryPrimitives.ReadUInt32LittleEndian(image.AsSpan(12));
            return length == image.Length - HeaderSize && sum == BinaryPrimitives.ReadUInt32LittleEndian(image.AsSpan(16))
                ? Encoding.ASCII.GetString(image, 4, 8)
                : null;
        }

        /// <summary>
        /// What the OAD characteristic is sent for an image: the header 0000 MM mm pp nnnn (the new version, n
        /// blocks), then for k = 1..n the block kkkk and the next 16 bytes of the image (the last one may be shorter).
        /// </summary>
        public static List<byte[]> OadBlocks(byte[] image, string version)
        {
            var count = (image.Length + BlockSize - 1) / BlockSize;
            var blocks = new List<byte[]> { new byte[] { 0, 0 }.Concat(version.Split('.').Select(byte.Parse)).Concat(Word(count)).ToArray() };
            for (var k = 1; k <= count; k++)
            {
                var at = (k - 1) * BlockSize;
                blocks.Add(Word(k).Concat(image.AsSpan(at, Math.Min(BlockSize, image.Length - at)).ToArray()).ToArray());
            }
            return blocks;
        }

        private static byte[] Word(int value) => new[] { (byte)(value >> 8), (byte)value };

        /// <summary>
        /// The clip's answer to a fresh request; the last version it reported when it does not answer.
        /// </summary>
        private async Task<string> ClipVersion()
        {
            var answer = _clipService.CurrentClipFirmwareVersion.Skip(1).FirstAsync()
                .Timeout(VersionWait, Observable.Return(_clipService.CurrentClipFirmwareVersion.Value)).ToTask();
            _clipService.RequestFirmwareVersion();
            return await answer;
        }

        private byte[] ReadCachedImage()
        {
            var path = _fileService.ReturnFilePath(_fileService.GetFilePath(_latest.Url));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>
        /// The clip restarts after the last block: the link drops, the connector finds the clip again and
        /// reconnects, and ClipService asks it for its version.
        /// </summary>
        private async Task WaitForRestart(IObservable<bool> linkDropped, string version)
        {
            try
            {
                ClipIsRestarting = true;
                SetState(OADState.ClipRestarting);
                await linkDropped.Timeout(RestartWait);
                ClipIsRestarting = false;
                ClipReconnecting = true;
                SetState(OADState.ClipReconnecting);
                await _clipService.CurrentClipFirmwareVersion.FirstAsync(v => v == version).Timeout(RestartWait);
                _clipVersion = version;
                SetState(OADState.Finished);
                ShowPopup(UpdateClipPopupType.UpdateSuccess);
            }
            catch (TimeoutException ex)
            {
                CrossFirebaseCrashlytics.Current.LogException(ex, nameof(WaitForRestart));
                Fail(OADState.ReconnectFailed);
            }
            finally
            {
                ClipIsRestarting = ClipReconnecting = false;
            }
        }

        private bool Fail(OADState state)
        {
            SetState(state);
            WhenUpdateFailed.OnNext(state);
            if (state == OADState.ClipNotConnected)
                ShowPopup(UpdateClipPopupType.ClipNotConnected);
            return false;
        }

        private void SetState(OADState state)
        {
            State = state;
            WhenStateChanged.OnNext(state);
        }

        /// <summary>
        /// Sets the three phases' progress (percent) and the total, which weighs them 10 : 20 : 70.
        /// </summary>
        private void SetProgress(int initialization, int download, int upload)
        {
            Report(initialization, InitializationProgress, v => InitializationProgress = v, WhenInitializationProgressChanged);
            Report(download, DownloadProgress, v => DownloadProgress = v, WhenDownloadProgressChanged);
            Report(upload, UploadProgress, v => UploadProgress = v, WhenUploadProgressChanged);
            Report((initialization * 10 + download * 20 + upload * 70) / 100, TotalProgress, v => TotalProgress = v, WhenTotalProgressChanged);
        }

        private static void Report(int value, int old, Action<int> set, Subject<int> changed)
        {
            if (value == old)
                return;
            set(value);
            changed.OnNext(value);
        }

        private void ShowPopup(UpdateClipPopupType popup) =>
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => MessagingCenter.Send(this, ShowPopupMessage, popup));
    }
}
