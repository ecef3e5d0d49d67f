namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender is an enumeration of the possible gender values that may be specified for an
    /// AdRequest.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
