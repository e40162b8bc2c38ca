/*
 * Adds WebView-specific observables on top of those inherited from RxVisualElementEvents, whose
 * constructor receives the same WebView. Each property wraps one WebView event with
 * Observable.FromEvent, attaching on subscribe and detaching on dispose, and forwards only the
 * arguments.
 */
namespace Xamarin.Forms
{
    public class RxWebViewEvents : RxVisualElementEvents
    {
        /// <summary>
        /// Stored with its WebView type so these events can be reached; the base class is given the
        /// same object.
        /// </summary>
        private readonly WebView _data;
        public RxWebViewEvents(WebView data) : base(data)
        {
            _data = data;
        }

        public System.IObservable<Xamarin.Forms.Internals.EvalRequested> EvalRequested => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<Xamarin.Forms.Internals.EvalRequested>, Xamarin.Forms.Internals.EvalRequested>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.EvalRequested += x,
    x => _data.EvalRequested -= x);

        /// <summary>
        /// Go-back, go-forward and reload requests all carry plain EventArgs, so these streams only
        /// signal that a request occurred.
        /// </summary>
        public System.IObservable<System.EventArgs> GoBackRequested => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.GoBackRequested += x,
    x => _data.GoBackRequested -= x);

        public System.IObservable<System.EventArgs> GoForwardRequested => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.GoForwardRequested += x,
    x => _data.GoForwardRequested -= x);

        public System.IObservable<WebNavigatedEventArgs> Navigated => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<WebNavigatedEventArgs>, WebNavigatedEventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.Navigated += x,
    x => _data.Navigated -= x);

        /// <summary>
        /// The args object is passed on as raised, so observers get the same WebNavigatingEventArgs
        /// instance that the WebView's other handlers receive.
        /// </summary>
        public System.IObservable<WebNavigatingEventArgs> Navigating => System.Reactive.Linq.Observable.FromEvent<System.EventHandler<WebNavigatingEventArgs>, WebNavigatingEventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.Navigating += x,
    x => _data.Navigating -= x);

        public System.IObservable<System.EventArgs> ReloadRequested => System.Reactive.Linq.Observable.FromEvent<System.EventHandler, System.EventArgs>(
    eventHandler =>
        (sender, e) => eventHandler(e),
    x => _data.ReloadRequested += x,
    x => _data.ReloadRequested -= x);

    }
}
