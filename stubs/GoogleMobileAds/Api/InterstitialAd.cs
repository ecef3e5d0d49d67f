// Stand-in for the ad plugin's API: a full-screen ad, through the plugin's interstitial client.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly IGoogleMobileAdsInterstitialClient client = new StandInAdClient();

        public InterstitialAd(string adUnitId)
        {
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }
    }
}
