// Stand-in for the Xam.Plugin.Badge package, its Plugin.Badge.Abstractions assembly (the Android renderer part is
// stubs/Xam.Plugin.Badge): the badge text a tab page carries, which the tab bar draws on its tab.
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), null);

        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);

        public static void SetBadgeText(BindableObject view, string value) => view.SetValue(BadgeTextProperty, value);
    }
}
