/*
 * Extends the badged tabbed page renderer so that the bottom navigation menu shows or hides
 * according to the current page's IsNeedToHideBar. On attach it finds the BottomNavigationMenuView
 * by searching the native view tree. It refreshes that menu when it has items and then applies the
 * visibility. Each CurrentPage change repeats the search and applies the visibility again.
 */
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Plugin.Badge.Droid;
using System.ComponentModel;
using Android.Views;
using QuataNia.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using QuataNia.ViewModels;
using QuataNia.Views;
using Android.Content;

[assembly: Xamarin.Forms.ExportRenderer(typeof(QuataNia.Views.AppTabbedPage), typeof(QuataNia.Droid.Renderers.TabbedPageRendererDroid))]
namespace QuataNia.Droid.Renderers
{
    public class TabbedPageRendererDroid : BadgedTabbedPageRenderer
    {
        public TabbedPageRendererDroid(Context context) : base(context)
        {

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // With no child views yet there is nothing to search, so the menu lookup is skipped.
            if (e.PropertyName == "CurrentPage" && ViewGroup is not null && ViewGroup.ChildCount > 0)
            {
                BottomNavigationMenuView bottomNavMenuView = this.FindChildOfType<BottomNavigationMenuView>(ViewGroup);

                // Class generics are invariant, so only pages whose type is
                // BaseTabPage<BaseViewModel> or derives from it match; any other page leaves the
                // bar as it was.
                if (this.Element.CurrentPage is BaseTabPage<BaseViewModel> mainTabbedPage && bottomNavMenuView is not null)
                {
                    var isNeedToHideBar = mainTabbedPage.IsNeedToHideBar;

                    bottomNavMenuView.Visibility = isNeedToHideBar ? ViewStates.Gone : ViewStates.Visible;
                }
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);

            if (ViewGroup is not null && ViewGroup.ChildCount > 0)
            {
                BottomNavigationMenuView bottomNavMenuView = this.FindChildOfType<BottomNavigationMenuView>(ViewGroup);

                if (bottomNavMenuView is not null)
                {
                    if (bottomNavMenuView.ChildCount > 0)
                    {
                        // Refreshes the menu items before their visibility is set, which only
                        // makes sense when items exist.
                        bottomNavMenuView.UpdateMenuView();
                    }

                    if (Element is not null && this.Element.CurrentPage is BaseTabPage<BaseViewModel> mainTabbedPage)
                    {
                        var isNeedToHideBar = mainTabbedPage.IsNeedToHideBar;

                        bottomNavMenuView.Visibility = isNeedToHideBar ? ViewStates.Gone : ViewStates.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Searches depth first, in child order, and returns the first match. A match nested inside
        /// child 0 wins over a direct child at index 2. Returns null for a null or empty group, or
        /// when nothing matches.
        /// </summary>
        private T FindChildOfType<T>(ViewGroup viewGroup) where T : Android.Views.View
        {
            if (viewGroup is null || viewGroup.ChildCount == 0) return null;

            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                Android.Views.View childView = viewGroup.GetChildAt(i);

                if (childView is T view)
                {
                    return view;
                }

                if (childView is ViewGroup groupView)
                {
                    T child = FindChildOfType<T>(groupView);

                    if (child is not null)
                    {
                        return child;
                    }
                }
            }

            return null;
        }
    }
}
