// Working replacement for Plugin.Connectivity (Xam.Plugin.Connectivity, which NuGet does not serve
// here): the phone's connection is the machine's real network state.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static bool IsSupported => true;

        public static ConnectivityState Current { get; } = new ConnectivityState();
    }

    public class ConnectivityState
    {
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}
