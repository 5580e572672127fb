/*
 * Lists the gender values a caller can pick: unknown, male or female.
 */
namespace GoogleMobileAds.Api
{
    // Gender attribute.
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
