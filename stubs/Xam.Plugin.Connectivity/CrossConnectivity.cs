// Stand-in for the Xam.Plugin.Connectivity package: this machine's network state, which the phone's console can
// switch off and on (SetConnected) to run the app offline, or on mobile data rather than WiFi.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public interface IConnectivity
    {
        bool IsConnected { get; }
        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        private static readonly MachineConnectivity Connectivity = new MachineConnectivity();

        public static IConnectivity Current => Connectivity;

        // Connected by mobile data rather than WiFi (the phone's net cellular).
        public static bool Cellular { get; private set; }

        // The phone's network switch; ConnectivityChanged is raised on the caller's thread when the state changes.
        public static void SetConnected(bool on, bool cellular = false)
        {
            var was = Connectivity.IsConnected;
            Connectivity.SwitchedOn = on;
            Cellular = on && cellular;
            if (was != Connectivity.IsConnected)
                Connectivity.Raise();
        }

        private class MachineConnectivity : IConnectivity
        {
            public volatile bool SwitchedOn = true;

            // The backend the app talks to runs on this machine, so an interface that is up or the loopback counts.
            public bool IsConnected => SwitchedOn && NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);

            public event ConnectivityChangedEventHandler ConnectivityChanged;

            public void Raise() => ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = IsConnected });
        }
    }
}
