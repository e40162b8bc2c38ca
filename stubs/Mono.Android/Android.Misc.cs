// Stand-in for the smaller parts of Mono.Android: Manifest, Android.Resource, Android.Runtime, Android.Media
// (a MediaPlayer that keeps its state, without sound), Android.Net.Uri, Android.Telephony (a SIM with its data
// connected only while the phone is on mobile data), Android.Util (Log writes to the console; one display of
// density 1), Android.Webkit, Android.Provider.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
        }
    }

    public static class Resource
    {
        public static class Attribute
        {
            public const int StateChecked = 16842912;
        }

        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // The app's ids are constants of its Resource class here; there is nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
    }
}

namespace Android.Media
{
    public enum MediaError
    {
        Unknown = 1,
    }

    public enum MediaInfo
    {
        VideoRenderingStart = 3,
        BufferingStart = 701,
        BufferingEnd = 702,
    }

    public class MediaPlayer : Java.Lang.Object
    {
        private bool _playing;
        private bool _looping;

        private MediaPlayer(string source) => Source = source;

        public string Source { get; private set; }
        public bool IsPrepared { get; private set; }

        public bool IsPlaying => Check(_playing);

        public bool Looping
        {
            get => Check(_looping);
            set => _looping = Check(value);
        }

        // Null when the raw resource does not exist, as on Android.
        public static MediaPlayer Create(Context context, int resid) =>
            resid == 0 ? null : new MediaPlayer(ContentResolver.SchemeAndroidResource + "://" + context.PackageName + "/" + resid) { IsPrepared = true };

        public static MediaPlayer Create(Context context, Android.Net.Uri uri) =>
            uri == null ? null : new MediaPlayer(uri.ToString()) { IsPrepared = true };

        public void SetDataSource(Context context, Android.Net.Uri uri)
        {
            if (Check(Source) != null && IsPrepared)
                throw new InvalidOperationException("setDataSource called in state Prepared");
            Source = uri.ToString();
        }

        public void Prepare() => IsPrepared = Check(Source) != null;

        public void Start()
        {
            if (!Check(IsPrepared))
                throw new InvalidOperationException("start called in an unprepared state");
            _playing = true;
        }

        public void Pause() => _playing = Check(false);

        public void Stop() => _playing = Check(false);

        public void Reset()
        {
            _playing = IsPrepared = Check(false);
            Source = null;
        }

        public void SetDisplay(ISurfaceHolder holder) => Check(holder);

        public void SetOnInfoListener(IOnInfoListener listener) => Check(listener);

        private T Check<T>(T value) => IsDisposed ? throw new ObjectDisposedException(nameof(MediaPlayer)) : value;

        public interface IOnPreparedListener
        {
            void OnPrepared(MediaPlayer mp);
        }

        public interface IOnErrorListener
        {
            bool OnError(MediaPlayer mp, MediaError what, int extra);
        }

        public interface IOnInfoListener
        {
            bool OnInfo(MediaPlayer mp, MediaInfo what, int extra);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _uri;

        private Uri(string uri) => _uri = uri;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new Uri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public ICollection<string> QueryParameterNames
        {
            get
            {
                var query = _uri.Split('#')[0].Split('?').Skip(1).FirstOrDefault() ?? "";
                return query.Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => System.Uri.UnescapeDataString(p.Split('=')[0])).Distinct().ToList();
            }
        }

        public override string ToString() => _uri;
    }
}

namespace Android.Telephony
{
    public enum DataConnectionStatus
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
    }

    public enum SimState
    {
        Absent = 1,
        Ready = 5,
    }

    public class TelephonyManager : Java.Lang.Object
    {
        // The phone on mobile data (its console's net cellular).
        public static bool MobileData { get; set; }

        public SimState SimState => MobileData ? SimState.Ready : SimState.Absent;
        public DataConnectionStatus DataState => MobileData ? DataConnectionStatus.Connected : DataConnectionStatus.Disconnected;
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public enum DisplayMetricsDensity
    {
        Medium = 160,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density => 1f;
        public DisplayMetricsDensity DensityDpi => DisplayMetricsDensity.Medium;
    }

    public static class Log
    {
        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        private static int Write(string level, string tag, string msg)
        {
            var line = $"{DateTime.Now:MM-dd HH:mm:ss.fff} {level} {tag}: {msg}";
            Console.WriteLine(line);
            return line.Length;
        }
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; } = true;

        public void SetAppCacheEnabled(bool flag)
        {
        }

        public void SetEnableSmoothTransition(bool enable)
        {
        }

        public void SetPluginState(PluginState state)
        {
        }

        public enum PluginState
        {
            On = 0,
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    // The page asks for full screen (a video) with OnShowCustomView and leaves it with OnHideCustomView.
    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnShowCustomView(View view, ICustomViewCallback callback)
        {
        }

        public virtual void OnHideCustomView()
        {
        }

        public interface ICustomViewCallback
        {
            void OnCustomViewHidden();
        }
    }

    // The page itself is not drawn: the web view keeps the address it loaded, and its client hears of each load
    // (OnPageFinished, on the UI thread after the call) and of each link the page follows.
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();

        public void LoadUrl(string url)
        {
            Url = url;
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => WebViewClient.OnPageFinished(this, url));
        }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void SetWebChromeClient(WebChromeClient client)
        {
        }

        // Not Android's API: the page follows a link (a tap, a form's redirect). As Android does, the client may
        // take the address (ShouldOverrideUrlLoading); otherwise the web view loads it.
        public void FollowLink(string url)
        {
            if (!WebViewClient.ShouldOverrideUrlLoading(this, new Request(Android.Net.Uri.Parse(url))))
                LoadUrl(url);
        }

        private sealed class Request : IWebResourceRequest
        {
            public Request(Android.Net.Uri url) => Url = url;

            public Android.Net.Uri Url { get; }
        }
    }
}
