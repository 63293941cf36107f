/*
 * Holds the dialog strings that the main activity fills in at startup and reports connectivity
 * through the Connectivity plugin, treating platforms the plugin doesn't support as connected.
 */
using System.Net.NetworkInformation;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
namespace SalCalcEG
{
    public class CheckInternet
    {
        public  static string title;
        public static string message;
        public static string retry;
        public static string cancel;
        public static bool DoIHaveInternet()
        {
            if (!Plugin.Connectivity.CrossConnectivity.IsSupported)
                return true;

            return Plugin.Connectivity.CrossConnectivity.Current.IsConnected;


        }
    }
}
