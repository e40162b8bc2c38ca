using System;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl.Firebase
{
    /// <summary>
    /// The crash reporting provider the platform head registers; until there is one, reports go
    /// nowhere.
    /// </summary>
    public static class CrossFirebaseCrashlytics
    {
        private static IProviderCrash _registered;

        /// <summary>
        /// A null lookup is not cached, so the locator is asked on every read until it returns a
        /// provider, which is then kept for later reads.
        /// </summary>
        public static IProviderCrash Current =>
            (_registered ??= PlatformServiceLocator.Get<IProviderCrash>()) ?? NoCrashReports.Instance;

        private sealed class NoCrashReports : IProviderCrash
        {
            public static readonly NoCrashReports Instance = new NoCrashReports();

            public void Crash() { }
            public void SetBool(string key, bool value) { }
            public void SetInt(string key, int value) { }
            public void SetLong(string key, long value) { }
            public void SetFloat(string key, float value) { }
            public void SetDouble(string key, double value) { }
            public void SetString(string key, string value) { }
            public void SetUserIdentifier(string identifier) { }
            public void SetUserName(string name) { }
            public void SetUserEmail(string email) { }
            public void LogException(Exception exception, string caller = "", string path = "", int l = 0) { }
            public void Log(string message) { }
        }
    }
}
