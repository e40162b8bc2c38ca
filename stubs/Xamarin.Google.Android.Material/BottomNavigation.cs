// Stand-in for the Xamarin.Google.Android.Material package (Google.Android.Material.BottomNavigation): the
// bottom navigation views as plain view groups. The bar holds its menu view, whose item views carry the menu
// items; selecting an item (a tap) asks the listener, which decides whether it becomes the selected one.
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
        private IOnNavigationItemSelectedListener _listener;
        private int _selectedItemId;

        public BottomNavigationView(Context context) : base(context) => AddView(new BottomNavigationMenuView(context));

        public int LabelVisibilityMode { get; set; } = BottomNavigation.LabelVisibilityMode.LabelVisibilityAuto;

        // Setting it is the same as tapping the item.
        public int SelectedItemId
        {
            get => _selectedItemId;
            set
            {
                var menu = (ViewGroup)GetChildAt(0);
                for (var i = 0; i < menu.ChildCount; i++)
                    if (menu.GetChildAt(i) is BottomNavigationItemView item && item.ItemData.ItemId == value
                        && _listener?.OnNavigationItemSelected(item.ItemData) != false)
                        _selectedItemId = value;
            }
        }

        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => _listener = listener;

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
