/*
 * Contract that wraps the plugin's IConnectivity. It opens and closes a connectivity popup
 * asynchronously, flags whether that popup is shown, and reports the connection type.
 */
using QuataNia.Enums;
using Plugin.Connectivity.Abstractions;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IConnectionMonitor
    {
        IConnectivity Connectivity { get; }

        bool IsConnectivityDialogShown { get; }

        Task OpenPopup();

        Task ClosePopup();

        Task OpenPopupWitoutCheck();

        InternetConnectionType GetInternetConnectionType();
    }
}
