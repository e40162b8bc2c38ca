/*
 * Crash-reporting contract with typed key-value setters, user identity setters, a text log and a
 * Crash call.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuataNia.Services.Interfaces
{
    public interface IProviderCrash
    {
        void Crash();

        void SetBool(string key, bool value);

        void SetInt(string key, int value);

        void SetLong(string key, long value);

        void SetFloat(string key, float value);

        void SetDouble(string key, double value);

        void SetString(string key, string value);

        void SetUserIdentifier(string identifier);

        void SetUserName(string name);

        void SetUserEmail(string email);

        /// <summary>
        /// CallerMemberName, CallerFilePath and CallerLineNumber are filled in at each call site,
        /// so callers pass only the exception.
        /// </summary>
        void LogException(Exception exception, [CallerMemberName] string caller = "", [CallerFilePath] string path = "", [CallerLineNumber] int l = 0);

        void Log(string message);
    }
}
