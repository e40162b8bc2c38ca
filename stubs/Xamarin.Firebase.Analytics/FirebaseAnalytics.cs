// Stand-in for the Xamarin.Firebase.Analytics package (Firebase.Analytics): one analytics instance per app that
// keeps what was logged (events with their parameters, user id and properties, current screen) and writes each
// call to the log.
using System.Collections.Generic;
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
        private readonly List<(string Name, Bundle Parameters)> _events = new List<(string, Bundle)>();
        private readonly Dictionary<string, string> _userProperties = new Dictionary<string, string>();

        private FirebaseAnalytics()
        {
        }

        public IReadOnlyList<(string Name, Bundle Parameters)> Events { get { lock (_events) return _events.ToArray(); } }
        public IReadOnlyDictionary<string, string> UserProperties => _userProperties;
        public string UserId { get; private set; }
        public string CurrentScreen { get; private set; }

        public static FirebaseAnalytics GetInstance(Context context) => Instance;

        public void LogEvent(string name, Bundle parameters)
        {
            lock (_events)
                _events.Add((name, parameters));
            Log.Info(Tag, $"Logging event: {name} {{{string.Join(", ", parameters?.KeySet().Select(k => k + "=" + parameters.GetString(k)) ?? Enumerable.Empty<string>())}}}");
        }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
            CurrentScreen = screenName;
            Log.Info(Tag, $"Setting current screen to {screenName} ({screenClassOverride})");
        }

        public void SetUserId(string id)
        {
            UserId = id;
            Log.Info(Tag, "Setting user id: " + id);
        }

        public void SetUserProperty(string name, string value)
        {
            _userProperties[name] = value;
            Log.Info(Tag, $"Setting user property: {name}={value}");
        }

        public void ResetAnalyticsData()
        {
            lock (_events)
                _events.Clear();
            _userProperties.Clear();
            UserId = null;
            Log.Info(Tag, "Analytics data reset");
        }
    }
}
