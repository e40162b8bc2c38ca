// Stand-in for the Xamarin.AndroidX.AppCompat package: the activity and button bases and the menu item type.
using Android.Content;
using Android.Views;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatButton : Android.Widget.Button
    {
        public AppCompatButton(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    public class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }

        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
    }
}
