// Stand-in for the Tizen media player types of Xamarin.Forms 4 (namespace
// Xamarin.Forms.PlatformConfiguration.TizenSpecific), which Xamarin.Forms 5 no longer has:
// only the events that 003's TizenSpecific/EventExtensions.cs wraps.
using System;

namespace Xamarin.Forms.PlatformConfiguration.TizenSpecific
{
    public interface IMediaPlayer
    {
        event EventHandler PlaybackPaused;
        event EventHandler PlaybackStarted;
        event EventHandler PlaybackStopped;
    }

    public interface IPlatformMediaPlayer
    {
        event EventHandler<BufferingProgressUpdatedEventArgs> BufferingProgressUpdated;
        event EventHandler ErrorOccurred;
        event EventHandler PlaybackCompleted;
        event EventHandler PlaybackPaused;
        event EventHandler PlaybackStarted;
        event EventHandler PlaybackStopped;
        event EventHandler UpdateStreamInfo;
    }

    public class BufferingProgressUpdatedEventArgs : EventArgs
    {
    }
}
