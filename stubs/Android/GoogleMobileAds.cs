// Stand-in for Google Mobile Ads (Xamarin.GooglePlayServices.Ads), an ad service that is not
// rebuilt: an ad loads when the phone has a network, and what loads or shows goes to its events.
using System.Net.NetworkInformation;
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        internal static bool Fill(string ad, string adUnitId)
        {
            bool filled = NetworkInterface.GetIsNetworkAvailable();
            Device.Log(ad + (filled ? " loaded: " : " failed to load: ") + adUnitId);
            return filled;
        }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : View
    {
        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest request) => AdRequest.Fill("banner", AdUnitId);
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request) => IsLoaded = AdRequest.Fill("full-screen ad", AdUnitId);

        public void Show() => Device.Log("full-screen ad shown: " + AdUnitId);
    }
}
