// Stand-in for the platform services of Xamarin.Forms.Platform.Android: the UI thread is Android's main
// Looper (BeginInvokeOnMainThread, StartTimer and the animation ticker post to its queue), named font sizes are
// Android's, opened URIs are recorded for the phone's screen, and the app's store is its files folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;
using AApplication = Android.App.Application;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly Handler Main = new Handler(Looper.MainLooper);
        private static readonly HttpClient Http = new HttpClient();
        private static readonly List<Uri> Opened = new List<Uri>();

        // Every URI the app asked the system to open, in order.
        public static IReadOnlyList<Uri> OpenedUris { get { lock (Opened) return Opened.ToArray(); } }

        public bool IsInvokeRequired => Looper.MyLooper() != Looper.MainLooper;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here; Xamarin.Forms reads the theme from Android's night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Main.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var delay = (long)interval.TotalMilliseconds;
            void Tick()
            {
                if (callback())
                    Main.PostDelayed(Tick, delay);
            }
            Main.PostDelayed(Tick, delay);
        }

        public Ticker CreateTicker() => new LooperTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        /// <summary>
        /// Every name gives Color.Default here, while Xamarin.Forms resolves a few Android platform
        /// color names.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Default => 14,
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => throw new ArgumentOutOfRangeException(nameof(size)),
        };

        // Without native views, text is measured at half its font size per character, in lines of 1.2 font sizes.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var (text, fontSize) = view switch
            {
                Label label => (label.Text ?? label.FormattedText?.ToString(), label.FontSize),
                Button button => (button.Text, button.FontSize),
                Entry entry => (entry.Text ?? entry.Placeholder, entry.FontSize),
                _ => (null, 0d),
            };
            var full = (text?.Length ?? 0) * fontSize * 0.5;
            var width = Math.Min(full, widthConstraint);
            var lines = width > 0 ? Math.Ceiling(full / width) : (text == null ? 0 : 1);
            return new SizeRequest(new Size(width, lines * fontSize * 1.2));
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false) : null;
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(AApplication.Context.FilesDir.Path);

        /// <summary>
        /// The URI is only recorded for OpenedUris and nothing is started, unlike Xamarin.Forms,
        /// which opens the URI with an Android view intent.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            lock (Opened)
                Opened.Add(uri);
        }

        public void QuitApplication() => (Forms.Context as global::Android.App.Activity)?.Finish();

        private sealed class LooperTicker : Ticker
        {
            private int _generation;

            protected override void EnableTimer()
            {
                var generation = ++_generation;
                // Ticks on a fixed 16 ms timer rather than the frame-driven Android animator of
                // Xamarin.Forms; the generation check ends a timer left from an earlier enable, so
                // re-enabling never leaves two timers sending signals.
                Device.StartTimer(TimeSpan.FromMilliseconds(16), () =>
                {
                    if (generation != _generation)
                        return false;
                    SendSignals(-1);
                    return true;
                });
            }

            protected override void DisableTimer() => _generation++;
        }

        private sealed class FolderStore : IIsolatedStorageFile
        {
            private readonly string _root;

            public FolderStore(string root) => _root = root;

            private string Full(string path) => Path.Combine(_root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    // One phone screen of 360 x 640 at density 1 (Resources.DisplayMetrics).
    public sealed class AndroidDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed here, unlike Xamarin.Forms, which reads both sizes from the display metrics; they
        /// agree with ScalingFactor only at density 1.
        /// </summary>
        public override Size PixelScreenSize => new Size(360, 640);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => AApplication.Context.Resources.DisplayMetrics.Density;
    }

    // The device styles (Device.Styles keys) at Android's named sizes.
    public sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            void Add(string key, NamedSize size) => resources[key] = new Style(typeof(Label))
            {
                Setters = { new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) } },
            };
            Add(Device.Styles.TitleStyleKey, NamedSize.Title);
            Add(Device.Styles.SubtitleStyleKey, NamedSize.Subtitle);
            Add(Device.Styles.BodyStyleKey, NamedSize.Body);
            Add(Device.Styles.CaptionStyleKey, NamedSize.Caption);
            Add(Device.Styles.ListItemTextStyleKey, NamedSize.Default);
            Add(Device.Styles.ListItemDetailTextStyleKey, NamedSize.Small);
            return resources;
        }
    }
}
