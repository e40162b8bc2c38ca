/*
 * Bridges the media player events of the Tizen platform configuration into Rx observables.
 * Events() on an IMediaPlayer or an IPlatformMediaPlayer returns a wrapper holding that object.
 * Each wrapper property hooks the matching event through Observable.FromEvent only while it is
 * subscribed and unhooks it on dispose. Observers get the event arguments but not the sender.
 */
namespace Xamarin.Forms.PlatformConfiguration.TizenSpecific
{
    public static class EventExtensions
    {
        /// <summary>
        /// The overload is chosen by the argument's static type. An expression whose type
        /// implements both interfaces is ambiguous and needs a cast to pick a wrapper and so its
        /// set of events.
        /// </summary>
        public static RxIMediaPlayerEvents Events(this IMediaPlayer item) => new RxIMediaPlayerEvents(item);
        public static RxIPlatformMediaPlayerEvents Events(this IPlatformMediaPlayer item) => new RxIPlatformMediaPlayerEvents(item);

    }

    public class RxIMediaPlayerEvents
    {
        private readonly IMediaPlayer _data;
        public RxIMediaPlayerEvents(IMediaPlayer data)
        {
            _data = data;
        }

        /// <summary>
        /// Paused, started and stopped each hook their own event, so watching all three states
        /// takes three subscriptions, each adding one handler to the player.
        /// </summary>
        public System.IObservable<System.EventArgs> PlaybackPaused => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackPaused += x,
    x => _data.PlaybackPaused -= x);

        public System.IObservable<System.EventArgs> PlaybackStarted => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackStarted += x,
    x => _data.PlaybackStarted -= x);

        public System.IObservable<System.EventArgs> PlaybackStopped => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackStopped += x,
    x => _data.PlaybackStopped -= x);

    }

    public class RxIPlatformMediaPlayerEvents
    {
        private readonly IPlatformMediaPlayer _data;
        public RxIPlatformMediaPlayerEvents(IPlatformMediaPlayer data)
        {
            _data = data;
        }

        /// <summary>
        /// This is the only stream here with typed arguments: BufferingProgressUpdatedEventArgs
        /// reaches observers unchanged, while the other events of this class carry bare EventArgs.
        /// </summary>
        public System.IObservable<BufferingProgressUpdatedEventArgs> BufferingProgressUpdated => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<BufferingProgressUpdatedEventArgs>, BufferingProgressUpdatedEventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.BufferingProgressUpdated += x,
    x => _data.BufferingProgressUpdated -= x);

        /// <summary>
        /// ErrorOccurred carries only EventArgs, so the notification itself gives observers no
        /// detail about the error.
        /// </summary>
        public System.IObservable<System.EventArgs> ErrorOccurred => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.ErrorOccurred += x,
    x => _data.ErrorOccurred -= x);

        public System.IObservable<System.EventArgs> PlaybackCompleted => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackCompleted += x,
    x => _data.PlaybackCompleted -= x);

        /// <summary>
        /// These names match the IMediaPlayer wrapper's observables but attach to this
        /// IPlatformMediaPlayer's own events, so subscribing through one wrapper does not observe
        /// the other object.
        /// </summary>
        public System.IObservable<System.EventArgs> PlaybackPaused => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackPaused += x,
    x => _data.PlaybackPaused -= x);

        public System.IObservable<System.EventArgs> PlaybackStarted => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackStarted += x,
    x => _data.PlaybackStarted -= x);

        public System.IObservable<System.EventArgs> PlaybackStopped => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PlaybackStopped += x,
    x => _data.PlaybackStopped -= x);

        /// <summary>
        /// UpdateStreamInfo works like the playback streams, forwarding a bare EventArgs on each
        /// raise while subscribed.
        /// </summary>
        public System.IObservable<System.EventArgs> UpdateStreamInfo => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.UpdateStreamInfo += x,
    x => _data.UpdateStreamInfo -= x);

    }
}
