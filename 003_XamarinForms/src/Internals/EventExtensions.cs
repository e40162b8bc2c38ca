/*
 * Exposes events of four internal Xamarin.Forms types as Rx observables. An Events() call wraps
 * the object in a class that keeps it in a readonly field. Each property on that class uses
 * Observable.FromEvent, which adds a handler to the wrapped event when someone subscribes and
 * removes it when that subscription is disposed. Observers receive only the event arguments; the
 * sender is dropped.
 */
namespace Xamarin.Forms.Internals
{
    /// <summary>
    /// Each overload builds a new wrapper on every call, so repeated Events() calls on one object
    /// give separate wrappers over the same source.
    /// </summary>
    public static class EventExtensions
    {
        public static RxDeviceInfoEvents Events(this Xamarin.Forms.Internals.DeviceInfo item) => new RxDeviceInfoEvents(item);
        public static RxIResourceDictionaryEvents Events(this Xamarin.Forms.Internals.IResourceDictionary item) => new RxIResourceDictionaryEvents(item);
        public static RxTableModelEvents Events(this Xamarin.Forms.Internals.TableModel item) => new RxTableModelEvents(item);
        public static RxToolbarTrackerEvents Events(this Xamarin.Forms.Internals.ToolbarTracker item) => new RxToolbarTrackerEvents(item);

    }

    public class RxDeviceInfoEvents
    {
        private readonly Xamarin.Forms.Internals.DeviceInfo _data;
        public RxDeviceInfoEvents(Xamarin.Forms.Internals.DeviceInfo data)
        {
            _data = data;
        }

        /// <summary>
        /// The conversion lambda turns Rx's Action of the args into a PropertyChangedEventHandler,
        /// the delegate type this event requires. The getter builds a fresh observable on each
        /// read, and nothing is attached to the DeviceInfo until Subscribe is called.
        /// </summary>
        public System.IObservable<System.ComponentModel.PropertyChangedEventArgs> PropertyChanged => System.Reactive.Linq.Observable.FromEvent<System.ComponentModel.PropertyChangedEventHandler, System.ComponentModel.PropertyChangedEventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.PropertyChanged += x,
    x => _data.PropertyChanged -= x);

    }

    public class RxIResourceDictionaryEvents
    {
        private readonly Xamarin.Forms.Internals.IResourceDictionary _data;
        public RxIResourceDictionaryEvents(Xamarin.Forms.Internals.IResourceDictionary data)
        {
            _data = data;
        }

        /// <summary>
        /// The dictionary that raised ValuesChanged is not forwarded, so observers that need it
        /// must capture it themselves.
        /// </summary>
        public System.IObservable<Xamarin.Forms.Internals.ResourcesChangedEventArgs> ValuesChanged => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<Xamarin.Forms.Internals.ResourcesChangedEventArgs>, Xamarin.Forms.Internals.ResourcesChangedEventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.ValuesChanged += x,
    x => _data.ValuesChanged -= x);

    }

    public class RxTableModelEvents
    {
        private readonly Xamarin.Forms.Internals.TableModel _data;
        public RxTableModelEvents(Xamarin.Forms.Internals.TableModel data)
        {
            _data = data;
        }

        /// <summary>
        /// ItemLongPressed and ItemSelected are separate streams. The payload is the
        /// EventArg&lt;object&gt; wrapper, not the item itself.
        /// </summary>
        public System.IObservable<Xamarin.Forms.Internals.EventArg<object>> ItemLongPressed => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<Xamarin.Forms.Internals.EventArg<object>>, Xamarin.Forms.Internals.EventArg<object>>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.ItemLongPressed += x,
    x => _data.ItemLongPressed -= x);

        public System.IObservable<Xamarin.Forms.Internals.EventArg<object>> ItemSelected => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<Xamarin.Forms.Internals.EventArg<object>>, Xamarin.Forms.Internals.EventArg<object>>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.ItemSelected += x,
    x => _data.ItemSelected -= x);

    }

    public class RxToolbarTrackerEvents
    {
        private readonly Xamarin.Forms.Internals.ToolbarTracker _data;
        public RxToolbarTrackerEvents(Xamarin.Forms.Internals.ToolbarTracker data)
        {
            _data = data;
        }

        /// <summary>
        /// Plain EventArgs only signal that a change happened; observers must read the tracker for
        /// its new state.
        /// </summary>
        public System.IObservable<System.EventArgs> CollectionChanged => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.CollectionChanged += x,
    x => _data.CollectionChanged -= x);

    }
}
