using System;
using QuataNia.Common.Enums;

namespace QuataNia
{
    /// <summary>
    /// Implemented by the running Application.
    /// </summary>
    public interface IAppState
    {
        /// <summary>
        /// Two-letter code of the user's language, e.g. "DE".
        /// </summary>
        string UserLanguage { get; }

        IObservable<AppState> WhenAppStateChanged { get; }
    }
}
