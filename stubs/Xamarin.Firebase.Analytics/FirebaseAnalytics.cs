// Stand-in for the Xamarin.Firebase.Analytics package (Firebase.Analytics): one analytics instance per app that
// writes each call (events with their parameters, user id and properties, current screen) to the log.
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private const string Tag = "FA";
        private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context) => Instance;

        public void LogEvent(string name, Bundle parameters)
        {
            Log.Info(Tag, $"Logging event: {name} {{{string.Join(", ", parameters?.KeySet().Select(k => k + "=" + parameters.GetString(k)) ?? Enumerable.Empty<string>())}}}");
        }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) =>
            Log.Info(Tag, $"Setting current screen to {screenName} ({screenClassOverride})");

        public void SetUserId(string id) => Log.Info(Tag, "Setting user id: " + id);

        public void SetUserProperty(string name, string value) => Log.Info(Tag, $"Setting user property: {name}={value}");

        public void ResetAnalyticsData() => Log.Info(Tag, "Analytics data reset");
    }
}
