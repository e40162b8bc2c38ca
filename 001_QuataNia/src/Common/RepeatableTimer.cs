/*
 * Runs an action repeatedly on a System.Threading.Timer, logging any exception it throws to
 * Crashlytics, until StopTimer disposes the timer.
 */
using System;
using System.Threading;
using QuataNia.Services.Impl.Firebase;

namespace QuataNia.Common
{
    public class RepeatableTimer
    {
        /// <summary>
        /// Holding the timer in a field keeps it from being garbage-collected, which would stop the
        /// ticks.
        /// </summary>
        private Timer currentTimer;

        public RepeatableTimer(TimeSpan period, TimeSpan startDelay, Action tickAction)
        {
            currentTimer = new Timer(Callback, tickAction, startDelay, period);
        }

        private void Callback(object state)
        {
            try
            {
                if (state is Action callback)
                {
                    callback();
                }
            }
            catch (Exception e)
            {
                CrossFirebaseCrashlytics.Current.LogException(e);
            }
        }

        public void StopTimer()
        {
            currentTimer?.Dispose();
        }
    }
}
