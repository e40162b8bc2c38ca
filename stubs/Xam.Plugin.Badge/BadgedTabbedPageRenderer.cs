// Stand-in for the Xam.Plugin.Badge package (Plugin.Badge.Droid): the tabbed page renderer base that draws tab
// badges on Android.
using Android.Content;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace Plugin.Badge.Droid
{
    public class BadgedTabbedPageRenderer : TabbedPageRenderer
    {
        public BadgedTabbedPageRenderer(Context context) : base(context)
        {
        }
    }
}
