namespace Xamarin.Forms
{
    /// <summary>
    /// Extension entry points for the Xamarin.Forms types; each call allocates a fresh wrapper
    /// over the given instance.
    /// </summary>
    public static class EventExtensions
    {
        public static RxWebViewEvents Events(this WebView item) => new RxWebViewEvents(item);

    }
}
