/*
 * Ad placement on screen and the targeting gender for ad requests.
 */
namespace GoogleMobileAds.Api {
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
