// Stand-in for the Xamarin.Firebase.Crashlytics package (Firebase.Crashlytics): writes log lines and recorded
// exceptions to the log. The user id and custom keys go with crash reports, which do not leave this machine.
namespace Firebase.Crashlytics
{
    public sealed class FirebaseCrashlytics : Java.Lang.Object
    {
        private const string Tag = "FirebaseCrashlytics";

        private FirebaseCrashlytics()
        {
        }

        public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();

        public void Log(string message) => Android.Util.Log.Info(Tag, message);

        public void RecordException(Java.Lang.Throwable throwable) => Android.Util.Log.Error(Tag, "Non-fatal exception: " + throwable);

        public void SetUserId(string identifier)
        {
        }

        public void SetCustomKey(string key, object value)
        {
        }
    }
}
