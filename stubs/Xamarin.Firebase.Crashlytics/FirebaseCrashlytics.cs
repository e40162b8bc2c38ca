// Stand-in for the Xamarin.Firebase.Crashlytics package (Firebase.Crashlytics): keeps the custom keys and the
// user id, and writes log lines and recorded exceptions to the log.
using System.Collections.Generic;

namespace Firebase.Crashlytics
{
    public sealed class FirebaseCrashlytics : Java.Lang.Object
    {
        private const string Tag = "FirebaseCrashlytics";
        private readonly Dictionary<string, object> _keys = new Dictionary<string, object>();

        private FirebaseCrashlytics()
        {
        }

        public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();

        public IReadOnlyDictionary<string, object> CustomKeys => _keys;
        public string UserId { get; private set; }

        public void Log(string message) => Android.Util.Log.Info(Tag, message);

        public void RecordException(Java.Lang.Throwable throwable) => Android.Util.Log.Error(Tag, "Non-fatal exception: " + throwable);

        public void SetUserId(string identifier) => UserId = identifier;

        public void SetCustomKey(string key, bool value) => _keys[key] = value;
        public void SetCustomKey(string key, int value) => _keys[key] = value;
        public void SetCustomKey(string key, long value) => _keys[key] = value;
        public void SetCustomKey(string key, float value) => _keys[key] = value;
        public void SetCustomKey(string key, double value) => _keys[key] = value;
        public void SetCustomKey(string key, string value) => _keys[key] = value;
    }
}
