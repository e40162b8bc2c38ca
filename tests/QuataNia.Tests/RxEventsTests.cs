/*
 * Checks that a WebView's Navigated event reaches subscribers of the Events() observable and that
 * disposing the subscription stops delivery.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xunit;

namespace QuataNia.Tests
{
    public class RxEventsTests
    {
        [Fact]
        public void NavigatedArrivesThroughEventsAndStopsAfterDispose()
        {
            var webView = new WebView();
            var seen = new List<string>();
            var subscription = webView.Events().Navigated.Subscribe(e => seen.Add(e.Url));

            // Raises the event as a completed navigation to a new page.
            webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, null, "https://example.org/a", WebNavigationResult.Success));
            subscription.Dispose();
            webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, null, "https://example.org/b", WebNavigationResult.Success));

            // The event sent after Dispose is not recorded.
            Assert.Equal(new[] { "https://example.org/a" }, seen);
        }
    }
}
