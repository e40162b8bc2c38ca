using System;
using System.Threading.Tasks;

namespace QuataNia.Cells
{
    public static class SettingsService
    {
        /// <summary>
        /// Taps that follow an accepted tap more closely than this are repeats.
        /// </summary>
        private static readonly TimeSpan DoubleTapInterval = TimeSpan.FromMilliseconds(500);

        private static readonly object Gate = new object();
        private static DateTime _lastAcceptedTap = DateTime.MinValue;

        /// <summary>
        /// True when a tap was already accepted within DoubleTapInterval, on any view, so the
        /// caller should ignore this one; otherwise the tap is accepted and false is returned.
        /// </summary>
        public static Task<bool> PreventDoubleTapOnViewModels(object sender)
        {
            lock (Gate)
            {
                var now = DateTime.UtcNow;
                if (now - _lastAcceptedTap < DoubleTapInterval)
                    return Task.FromResult(true);

                _lastAcceptedTap = now;
                return Task.FromResult(false);
            }
        }
    }
}
