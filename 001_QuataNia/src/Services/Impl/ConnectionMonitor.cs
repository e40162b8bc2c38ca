using System.Threading.Tasks;
using QuataNia.Enums;
using QuataNia.Services.Impl.Extensions;
using QuataNia.Services.Interfaces;
using QuataNia.Views;
using System.Linq;
using Plugin.Connectivity.Abstractions;
using Plugin.Connectivity;
using Xamarin;
using Xamarin.Essentials;
using Xamarin.Forms;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Rg.Plugins.Popup.Services;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Tracks whether the no-connection popup is up so that repeated connectivity changes push at
    /// most one popup.
    /// </summary>
    public class ConnectionMonitor : ReactiveObject, IConnectionMonitor
    {
        public IConnectivity Connectivity => CrossConnectivity.Current;

        private bool IsCellularAllowed => DependencyService.Get<IApplicationInfo>().IsCellularDataAllowed();

        [Reactive]
        public bool IsConnectivityDialogShown { get; private set; }

        public ConnectionMonitor()
        {
        }

        public async Task OpenPopup()
        {
            // A second call while the popup is already shown returns without pushing another page.
            if (IsConnectivityDialogShown)
            {
                return;
            }

            IsConnectivityDialogShown = true;
            await PopupNavigation.Instance.PushAsync(new NoConnectionPage(this, false));
        }

        public async Task ClosePopup()
        {
            // The flag is cleared before popping, so OpenPopup can show the popup again even if
            // nothing is on the stack. Only the no-connection popup is closed: not a popup above it,
            // nor one in its stead when it was closed already (two tabs view models, or back).
            IsConnectivityDialogShown = false;
            if (PopupNavigation.Instance.PopupStack.LastOrDefault(popup => popup is NoConnectionPage) is NoConnectionPage page)
                await PopupNavigation.Instance.RemovePageAsync(page);
        }

        /// <summary>
        /// Pushes the popup without checking or setting the flag; ClosePopup finds it on the stack all
        /// the same.
        /// </summary>
        public async Task OpenPopupWitoutCheck()
        {
            await PopupNavigation.Instance.PushAsync(new NoConnectionPage(this, false));
        }

        /// <inheritdoc />
        public InternetConnectionType GetInternetConnectionType()
        {
            var connectionProfiles = Xamarin.Essentials.Connectivity.ConnectionProfiles;
            // Wi-Fi is checked first, so a device with both Wi-Fi and cellular profiles reports
            // WiFi.
            if (connectionProfiles.Contains(Xamarin.Essentials.ConnectionProfile.WiFi))
            {
                return InternetConnectionType.WiFi;
            }

            // Cellular is reported as CellularDisabled when the platform says cellular data is not
            // allowed for the app.
            if (connectionProfiles.Contains(Xamarin.Essentials.ConnectionProfile.Cellular))
                return IsCellularAllowed ? InternetConnectionType.Cellular : InternetConnectionType.CellularDisabled;

            return InternetConnectionType.None;
        }
    }
}
