/*
 * Sends analytics events and user data to Firebase Analytics. Every call fetches the
 * FirebaseAnalytics instance for the current activity through AnalyticsProvider. Both convenience
 * SendEvent overloads funnel into the dictionary overload, which copies the parameters into a
 * Bundle.
 */
using System.Collections.Generic;
using Android.OS;
using Firebase.Analytics;
using Plugin.CurrentActivity;
using QuataNia.Services.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.ProviderFirebaseAnalytics))]
namespace QuataNia.Droid.Services
{
    public static class AnalyticsProvider
    {
        public static FirebaseAnalytics GetAnalytics()
        {
            return FirebaseAnalytics.GetInstance(CrossCurrentActivity.Current.Activity);
        }
    }

    public class ProviderFirebaseAnalytics : IProviderFirebaseAnalytics
    {
        public void SendEvent(string eventId)
        {
            SendEvent(eventId, null);
        }

        /// <summary>
        /// Wraps one name and value in a dictionary; a null paramName makes the Dictionary
        /// initializer throw.
        /// </summary>
        public void SendEvent(string eventId, string paramName, string value)
        {
           
            var bundle = new Dictionary<string, string>{
                {paramName,value},
            };
            SendEvent(eventId, bundle);

        }

        public void SendEvent(string eventId, IDictionary<string, string> parameters)
        {
            var firebaseAnalytics = AnalyticsProvider.GetAnalytics();

            // With no parameters, the event is logged with a null bundle instead of an empty one.
            if (parameters == null)
            {
                firebaseAnalytics.LogEvent(eventId, null);
                return;
            }
           
            var paramsBundle = new Bundle();
            // Every value is stored as a string, so a number arrives in Firebase as text, for
            // example "3" instead of 3.
            foreach (var key in parameters)
                paramsBundle.PutString(key.Key, key.Value);

            firebaseAnalytics.LogEvent(eventId, paramsBundle);
        }

        public void SetCurrentScreen(string screenName, string screenClass)
        {
            var firebaseAnalytics = AnalyticsProvider.GetAnalytics();

            // The current activity is passed along with the screen name and class.
            firebaseAnalytics.SetCurrentScreen(CrossCurrentActivity.Current.Activity, screenName, screenClass);
        }

        public void SetUserId(string userId)
        {
            var firebaseAnalytics = AnalyticsProvider.GetAnalytics();

            firebaseAnalytics.SetUserId(userId);
        }

        public void SetUserProperty(string name, string value)
        {
            var firebaseAnalytics = AnalyticsProvider.GetAnalytics();

            firebaseAnalytics.SetUserProperty(name, value);
        }

        public void ResetAnalyticsData()
        {
            var firebaseAnalytics = AnalyticsProvider.GetAnalytics();

            firebaseAnalytics.ResetAnalyticsData();
        }
    }
}
