using System.Collections.Generic;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl.Firebase
{
    /// <summary>
    /// The analytics provider the platform head registers; until there is one, events go nowhere.
    /// </summary>
    public static class CrossFirebaseAnalytics
    {
        private static IProviderFirebaseAnalytics _registered;

        /// <summary>
        /// A null lookup leaves the field unset, so each read asks the locator again until a
        /// provider appears; after that the found one is kept.
        /// </summary>
        public static IProviderFirebaseAnalytics Current =>
            (_registered ??= PlatformServiceLocator.Get<IProviderFirebaseAnalytics>()) ?? NoAnalytics.Instance;

        /// <summary>
        /// Every member is empty, so events sent before registration are dropped.
        /// </summary>
        private sealed class NoAnalytics : IProviderFirebaseAnalytics
        {
            public static readonly NoAnalytics Instance = new NoAnalytics();

            public void SendEvent(string eventId) { }
            public void SendEvent(string eventId, string paramName, string value) { }
            public void SendEvent(string eventId, IDictionary<string, string> parameters) { }
            public void SetCurrentScreen(string screenName, string screenClass) { }
            public void SetUserId(string userId) { }
            public void SetUserProperty(string name, string value) { }
            public void ResetAnalyticsData() { }
        }
    }
}
