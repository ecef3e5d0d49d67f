// Stand-in for the ad plugin's API: a banner, through the plugin's banner client.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        /// <summary>
        /// Its client prints a line where the plugin would display an ad.
        /// </summary>
        private readonly IGoogleMobileAdsBannerClient client = new StandInAdClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Show()
        {
            client.ShowBannerView();
        }

        public void Hide()
        {
            client.HideBannerView();
        }

        public void Destroy()
        {
            client.DestroyBannerView();
        }
    }
}
