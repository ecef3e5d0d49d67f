using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view of the given size at the given position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a banner ad and loads it with an ad request.
        void LoadAd(AdRequest request);

        // Shows the banner on the screen.
        void ShowBannerView();

        // Hides the banner from the screen.
        void HideBannerView();

        // Destroy the banner view.
        void DestroyBannerView();
    }
}
