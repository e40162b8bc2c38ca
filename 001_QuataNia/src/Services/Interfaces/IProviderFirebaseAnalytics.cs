/*
 * Analytics contract for events with no, one or many string parameters, screen tracking, user id
 * and properties, and a data reset.
 */
using System.Collections.Generic;

namespace QuataNia.Services.Interfaces
{
    public interface IProviderFirebaseAnalytics
    {
        void SendEvent(string eventId);

        void SendEvent(string eventId, string paramName, string value);

        void SendEvent(string eventId, IDictionary<string, string> parameters);

        void SetCurrentScreen(string screenName, string screenClass);

        void SetUserId(string userId);

        void SetUserProperty(string name, string value);

        void ResetAnalyticsData();
    }
}
