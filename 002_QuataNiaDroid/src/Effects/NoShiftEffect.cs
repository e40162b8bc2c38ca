/*
 * Effect, exported as QuataNia.NoShiftEffect, that makes a bottom navigation bar show the label of
 * every item. Detaching does not undo the change.
 */
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ResolutionGroupName("QuataNia")]
[assembly: Xamarin.Forms.ExportEffect(typeof(QuataNia.Droid.Effects.NoShiftEffect), nameof(QuataNia.Droid.Effects.NoShiftEffect))]
namespace QuataNia.Droid.Effects
{
    public class NoShiftEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            // Expects the container's first child to be a view group that holds the bottom
            // navigation bar at child index 1; if either lookup fails, the effect returns without
            // doing anything.
            var viewGroup = Container.GetChildAt(0) as ViewGroup;
            if (viewGroup == null)
            {
                return;
            }
            var bottomNavigation = viewGroup.GetChildAt(1) as BottomNavigationView;
            if (bottomNavigation == null)
            {
                return;
            }
            bottomNavigation.LabelVisibilityMode = LabelVisibilityMode.LabelVisibilityLabeled;
        }

        protected override void OnDetached()
        {
        }
    }
}
