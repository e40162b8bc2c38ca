/*
 * Android renderer for ExtendedListView that colours the pull-to-refresh spinner #049caf. When the
 * renderer is attached to a new list, it looks for a SwipeRefreshLayout parent around the native
 * list and sets its colour scheme.
 */
using Android.Graphics;
using Mobile.Droid;
using System;
using XamarinApp;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedListView), typeof(ExtendedListViewRenderer))]

namespace Mobile.Droid
{
    public class ExtendedListViewRenderer : Xamarin.Forms.Platform.Android.ListViewRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);

            // Runs only when attaching, not when detaching. If the parent is not a
            // SwipeRefreshLayout, the cast yields null and nothing is set, and any exception is
            // ignored.
            if (e.NewElement != null)
            {
                try
                {
                    ((Control.Parent as AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout) as AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout)?.SetColorSchemeColors(Color.ParseColor("#" + "049caf"));
                }
                catch (Exception)
                {
                    //ignored
                }
            }
        }
    }
}
