namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition is an enumeration of the possible location values to display an ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
    }
}
