// Stand-in for the Xamarin.Google.Android.Material package (Google.Android.Material.BottomNavigation): the
// bottom navigation views as plain view groups.
using global::Android.Content;
using global::Android.Views;
using global::Android.Widget;
using AndroidX.AppCompat.View.Menu;

namespace Google.Android.Material.BottomNavigation
{
    public static class LabelVisibilityMode
    {
        public const int LabelVisibilityAuto = -1;
        public const int LabelVisibilityLabeled = 1;
    }

    public class BottomNavigationView : FrameLayout
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }

        public int LabelVisibilityMode { get; set; } = BottomNavigation.LabelVisibilityMode.LabelVisibilityAuto;

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        public interface IOnNavigationItemReselectedListener
        {
            void OnNavigationItemReselected(IMenuItem item);
        }
    }

    public class BottomNavigationMenuView : ViewGroup
    {
        public BottomNavigationMenuView(Context context) : base(context)
        {
        }

        public void UpdateMenuView()
        {
        }
    }

    public class BottomNavigationItemView : FrameLayout
    {
        public BottomNavigationItemView(Context context) : base(context)
        {
        }

        public MenuItemImpl ItemData { get; set; }
    }
}
