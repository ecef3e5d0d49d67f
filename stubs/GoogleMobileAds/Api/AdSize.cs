// Stand-in for the ad plugin's API: the ad sizes that the scripts ask for.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        // 320x50.
        public static readonly AdSize Banner = new AdSize(320, 50);

        private AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
