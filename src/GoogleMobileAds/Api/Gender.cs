/*
 * Gender values. Unknown is first, so it is the enum's default (0).
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
