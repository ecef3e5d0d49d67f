// Stand-in for the ad network: no network; a loaded ad is a blank placeholder, and each show, hide or
// destroy is one console line.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private string ad;
        private bool loaded;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            ad = "banner " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " at " + position;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            ad = "interstitial " + adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Ignores the request and is loaded at once; the plugin first fetches an ad over the
            // network.
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowBannerView()
        {
            Console.WriteLine("ad: " + ad + " shown");
        }

        public void ShowInterstitial()
        {
            Console.WriteLine("ad: " + ad + " shown");
        }

        public void HideBannerView()
        {
            Console.WriteLine("ad: " + ad + " hidden");
        }

        public void DestroyBannerView()
        {
            loaded = false;
            Console.WriteLine("ad: " + ad + " destroyed");
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }
}
