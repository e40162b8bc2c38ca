/*
 * Code-behind for a popup page; its layout and content come from the paired XAML, compiled at
 * build time.
 */
using QuataNia.Controls;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuataNia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceAlreadyRegisteredPopup : PopupPage
    {
        public DeviceAlreadyRegisteredPopup()
        {
            // Builds the XAML-defined content, so the popup stays empty if this call is removed.
            InitializeComponent();
        }
    }
}
