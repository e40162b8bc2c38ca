// Stand-in for Android.Content (Context, Intent, PackageManager, Resources) of Mono.Android. A context's file
// and cache folders are folders of the app under this user's data folder ($QUATANIA_DATA overrides it); the
// package is the app's assembly (name, version, launcher activity); resources are looked up by name in the
// app's Resource class and read from the Resources/values/*.xml shipped beside the app.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";

        private static Assembly _app;
        private static Resources _resources;
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>
        {
            [NotificationService] = new NotificationManager(),
            [TelephonyService] = new Android.Telephony.TelephonyManager(),
        };

        protected Context()
        {
            if (this is Activity)
                _app ??= GetType().Assembly;
        }

        internal static Assembly AppAssembly => _app ?? Assembly.GetEntryAssembly();

        public static string DataRoot => Environment.GetEnvironmentVariable("QUATANIA_DATA") is { Length: > 0 } root
            ? root : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

        public virtual string PackageName => AppAssembly.GetName().Name;
        public Context ApplicationContext => Application.Context;
        public AssetManager Assets { get; } = new AssetManager();
        public PackageManager PackageManager { get; } = new PackageManager();
        public Resources Resources => _resources ??= new Resources(AppAssembly);

        public Java.IO.File FilesDir => Folder("files");
        public Java.IO.File ExternalCacheDir => Folder(Path.Combine("external", "cache"));

        private Java.IO.File Folder(string name)
        {
            var path = Path.Combine(DataRoot, PackageName, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public Java.Lang.Object GetSystemService(string name) => Services.TryGetValue(name, out var service) ? service : null;

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Starting an activity does nothing in this stub: no activity is created and its OnCreate
        /// is never called, unlike Android, which launches the activity the intent names.
        /// </summary>
        public void StartActivity(Intent intent)
        {
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type) => Component = type;

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Type Component { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public override string ToString() => $"Intent {{ act={Action} dat={Data} cmp={Component?.FullName} }}";
    }

    public class ContentResolver : Java.Lang.Object
    {
        public const string SchemeAndroidResource = "android.resource";
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenLayout = 256,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
    }

    public enum LaunchMode
    {
        SingleTask = 2,
    }

    public enum Permission
    {
    }

    [Flags]
    public enum PackageInfoFlags
    {
        None = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
        UserLandscape = 11,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureCameraFlash = "android.hardware.camera.flash";

        // This machine has no phone hardware: no camera, no flash.
        public bool HasSystemFeature(string name) => false;

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var version = Context.AppAssembly.GetName().Version ?? new Version(1, 0, 0, 0);
            // The version name is the first three parts of the app assembly's version and the code
            // is its revision (0 when unset), with packageName and flags ignored; Android reads
            // both from the installed package's manifest and throws NameNotFoundException for an
            // unknown package.
            return new PackageInfo { VersionName = version.ToString(3), VersionCode = Math.Max(0, version.Revision) };
        }

        // The activity the app declares as its main launcher.
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            var launcher = Context.AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            // packageName is ignored here: the launcher is searched only in the app's assembly,
            // and unlike Android no launcher category is added to the intent.
            return launcher == null ? null : new Intent(null, launcher).SetAction(Intent.ActionMain);
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
    }

    public class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// The color is dropped and the list holds nothing, unlike Android, where the list gives
        /// that one color for every state.
        /// </summary>
        public static ColorStateList ValueOf(int color) => new ColorStateList();
    }

    public class Configuration : Java.Lang.Object
    {
        public float FontScale { get; set; } = 1f;
    }

    public class Resources : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> Tables = new Dictionary<string, string>
        {
            ["anim"] = "Animation", ["attr"] = "Attribute", ["dimen"] = "Dimension",
        };
        private readonly Assembly _app;
        private Type _resource;

        public Resources(Assembly app) => _app = app;

        // The system's own resources: this machine has none (no status bar, no system styles).
        public static Resources System { get; } = new Resources(null);

        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // Any name asked of the "android" package gives 0 in this stub, while Android returns
            // the id of its own system resource when one exists.
            var field = defPackage == "android" ? null : Table(defType)?.GetField(name ?? "", BindingFlags.Public | BindingFlags.Static);
            return field == null ? 0 : Convert.ToInt32(field.GetValue(null), CultureInfo.InvariantCulture);
        }

        public string GetString(int id) => Value("string", id);

        public int GetColor(int id) => Android.Graphics.Color.ParseColor(Value("color", id));

        /// <summary>
        /// Only the number is read, and it is always scaled by density, so "16sp", "16px" and
        /// "16dp" all give 16 × Density; Android leaves px unscaled and scales sp by the
        /// font-scaled density.
        /// </summary>
        public float GetDimension(int id) =>
            float.Parse(Regex.Match(Value("dimen", id), @"[\d.]+").Value, CultureInfo.InvariantCulture) * DisplayMetrics.Density;

        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        private Type Table(string type)
        {
            if (_app == null || string.IsNullOrEmpty(type))
                return null;
            _resource ??= _app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            return _resource?.GetNestedType(Tables.TryGetValue(type, out var table) ? table : char.ToUpperInvariant(type[0]) + type.Substring(1));
        }

        // The value of <kind name="..."> in the app's Resources/values/*.xml, for the name the id has in Resource.
        private string Value(string kind, int id)
        {
            var name = Table(kind)?.GetFields().FirstOrDefault(f => f.IsStatic && Equals(f.GetValue(null), id))?.Name;
            var folder = Path.Combine(Path.GetDirectoryName(_app?.Location ?? "") ?? "", "Resources", "values");
            var value = name == null || !Directory.Exists(folder) ? null : Directory.GetFiles(folder, "*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements(kind))
                .FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
            return value ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
