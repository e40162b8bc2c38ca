/*
 * Sends the app's crash-reporting calls to Firebase Crashlytics on Android. The assembly attribute
 * registers ProviderFirebaseCrashlytics with the Xamarin.Forms DependencyService as the
 * IProviderCrash implementation. Each method fetches the shared FirebaseCrashlytics.Instance
 * through CrashlyticsProvider and forwards a single call, so no state is held here. Keys, the user
 * id and log lines are kept by the Crashlytics SDK and go out with the reports it sends later.
 */
using System;
using System.IO;
using Firebase.Crashlytics;
using QuataNia.Services.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.ProviderFirebaseCrashlytics))]
namespace QuataNia.Droid.Services
{
    public static class CrashlyticsProvider
    {
        public static FirebaseCrashlytics GetCrashlytics()
        {
            return FirebaseCrashlytics.Instance;
        }
    }

    public class ProviderFirebaseCrashlytics : IProviderCrash
    {
        public void Crash()
        {
            // An unhandled exception, as Crashlytics' test crash throws.
            throw new InvalidOperationException("Crash forced through IProviderCrash");
        }

        /// <summary>
        /// Each typed setter maps to the SetCustomKey overload for its type, and setting the same
        /// key again replaces the value shown in later reports.
        /// </summary>
        public void SetBool(string key, bool value)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey(key, value);
        }

        public void SetInt(string key, int value)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey(key, value);
        }

        public void SetLong(string key, long value)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey(key, value);
        }

        public void SetFloat(string key, float value)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey(key, value);
        }

        public void SetDouble(string key, double value)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey(key, value);
        }

        public void SetString(string key, string value)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey(key, value);
        }

        public void SetUserIdentifier(string identifier)
        {
            CrashlyticsProvider.GetCrashlytics().SetUserId(identifier);
        }

        // Crashlytics has no user name or email of its own: they go in as custom keys.
        public void SetUserName(string name)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey("user_name", name);
        }

        public void SetUserEmail(string email)
        {
            CrashlyticsProvider.GetCrashlytics().SetCustomKey("user_email", email);
        }

        /// <summary>
        /// For example, caller "OnAppearing", path "/src/Views/Home.cs" and l 42 give the log line
        /// "OnAppearing (Home.cs:42)", while the default arguments give " (:0)".
        /// </summary>
        public void LogException(Exception exception, string caller = "", string path = "", int l = 0)
        {
            var crashlytics = CrashlyticsProvider.GetCrashlytics();

            // The place the exception was caught goes in the log just before the exception.
            crashlytics.Log(string.Format("{0} ({1}:{2})", caller, Path.GetFileName(path), l));
            // RecordException takes a Java Throwable, so the .NET exception is wrapped first; it
            // goes out as a non-fatal report that carries the log line written just above.
            crashlytics.RecordException(Java.Lang.Throwable.FromException(exception));
        }

        public void Log(string message)
        {
            CrashlyticsProvider.GetCrashlytics().Log(message);
        }
    }
}
