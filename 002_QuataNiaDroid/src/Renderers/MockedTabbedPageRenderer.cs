/*
 * Renders MockedAppTabbedPage through a badge-capable tabbed renderer and adjusts its bottom
 * navigation bar. FindChildOfType locates the BottomNavigationMenuView inside the renderer's view
 * tree. Element and CurrentPage changes show or hide that menu according to the current page's
 * IsNeedToHideBar, and a TintColor change looks up the item that matches ClickableTab. When called
 * as a navigation listener, it accepts only ClickableTab.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using QuataNia.Droid.Renderers;
using QuataNia.ViewModels;
using QuataNia.Views;
using Google.Android.Material.BottomNavigation;
using Plugin.Badge.Droid;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;
using Color = Xamarin.Forms.Color;
using View = Xamarin.Forms.View;
using Page = Xamarin.Forms.Page;
[assembly:ExportRenderer(typeof(MockedAppTabbedPage), typeof(MockedTabbedPageRenderer))]

namespace QuataNia.Droid.Renderers
{
    public class MockedTabbedPageRenderer : BadgedTabbedPageRenderer, BottomNavigationView.IOnNavigationItemSelectedListener, BottomNavigationView.IOnNavigationItemReselectedListener
    {
        public MockedTabbedPageRenderer(Context context) : base(context)
        {

        }

        /// <summary>
        /// Matches by trimmed title, not by page. Returning false for any other item tells
        /// BottomNavigationView not to mark it selected, so only ClickableTab can become current
        /// through this path.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            // Element must be a MockedAppTabbedPage with a non-null ClickableTab, or this
            // dereference throws.
            var clickableTab = (Element as MockedAppTabbedPage).ClickableTab;
            if (item.TitleFormatted.ToString().Trim() == clickableTab.Title.Trim())
            {
                if (Element.CurrentPage != clickableTab)
                {
                    Element.CurrentPage = clickableTab;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Reselecting an item has no effect.
        /// </summary>
        public void OnNavigationItemReselected(IMenuItem item)
        {
        }

        #region Events

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == "CurrentPage" && ViewGroup != null && ViewGroup.ChildCount > 0)
            {
                var context = this.FindChildOfType<BottomNavigationMenuView>(ViewGroup);
                if (context != null)
                {
                    // Each page must derive from BaseTabPage<BaseViewModel>. Otherwise the cast
                    // gives null and reading IsNeedToHideBar throws.
                    var selectedTab = (Element.CurrentPage as BaseTabPage<BaseViewModel>).IsNeedToHideBar;
                    // Uses Gone rather than Invisible, so the hidden bar gives up its layout
                    // space.
                    context.Visibility = selectedTab ? ViewStates.Gone : ViewStates.Visible;

                    BottomNavigationItemView centerItem = null;
                    var clickableTab = (Element as MockedAppTabbedPage).ClickableTab;

                    if (clickableTab == Element.CurrentPage)
                    {
                        for (int i = 0; i < context.ChildCount; i++)
                        {
                            var item = context.GetChildAt(i) as BottomNavigationItemView;
                            if (item.ItemData.Title.Trim() == clickableTab.Title)
                            {
                                centerItem = item;
                            }
                        }
                    }
                }
            }

            if (e.PropertyName == "TintColor" && ViewGroup != null && ViewGroup.ChildCount > 0)
            {
                var context = this.FindChildOfType<BottomNavigationMenuView>(ViewGroup);

                BottomNavigationItemView centerItem = null;
                var clickableTab = (Element as MockedAppTabbedPage).ClickableTab;
                for (int i = 0; i < context.ChildCount; i++)
                {
                    var item = context.GetChildAt(i) as BottomNavigationItemView;
                    // Only the item title is trimmed before comparing, so a ClickableTab title
                    // with surrounding spaces matches nothing and centerItem stays null.
                    if (item.ItemData.Title.Trim() == clickableTab.Title)
                    {
                        centerItem = item;
                    }
                }

                // TintColor is parsed as a hex string by Color.FromHex; UpdateMenuView then
                // refreshes the menu items.
                SetTabItemColors(centerItem, Color.FromHex(clickableTab.TintColor).ToAndroid());
                context.UpdateMenuView();
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);

            if (ViewGroup != null && ViewGroup.ChildCount > 0)
            {
                var context = this.FindChildOfType<BottomNavigationMenuView>(ViewGroup);
                if (context != null)
                {
                    // Refreshes the menu only when items already exist.
                    if (context.ChildCount > 0)
                    {
                        context.UpdateMenuView();
                    }

                    // Sets the bar's initial visibility for the page shown first, by the same rule
                    // the CurrentPage handler applies later.
                    if (Element != null && Element.CurrentPage != null)
                    {
                        var selectedTab = (Element.CurrentPage as BaseTabPage<BaseViewModel>).IsNeedToHideBar;
                        context.Visibility = selectedTab ? ViewStates.Gone : ViewStates.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first T found in a depth-first walk, which descends into a child group
        /// before checking later siblings. Returns null when viewGroup is null, is empty, or holds
        /// no T.
        /// </summary>
        private T FindChildOfType<T>(ViewGroup viewGroup) where T : Android.Views.View
        {
            if (viewGroup == null || viewGroup.ChildCount == 0)
            {
                return default(T);
            }

            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                var view = viewGroup.GetChildAt(i);

                if (view is T match)
                {
                    return match;
                }
                else if (view is ViewGroup)
                {
                    var result = FindChildOfType<T>(view as ViewGroup);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return default(T);
        }

        private void SetTabItemIconColor(BottomNavigationItemView bottomNavigationItemView, Android.Graphics.Color color)
        {
            //this is the ImageView
            Android.Views.View iconView = bottomNavigationItemView.GetChildAt(0);
            ((ImageView)iconView).SetColorFilter(color, PorterDuff.Mode.SrcIn);
        }

        private void SetTabItemColors(BottomNavigationItemView bottomNavigationItemView, Android.Graphics.Color color)
        {
        }

        #endregion
    }
}
