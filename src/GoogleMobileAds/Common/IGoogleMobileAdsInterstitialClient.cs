using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Checks if the interstitial has loaded.
        bool IsLoaded();

        // Presents the interstitial on the screen at a natural transition point.
        void ShowInterstitial();

        // Destroy the interstitial view.
        void DestroyInterstitial();
    }
}
