namespace GoogleMobileAds.Api
{
    // Constants that represents an user's gender.
    public enum Gender
    {
        // Unknown value
        Unknown,
        // Gender is male.
        Male,
        // Gender is female.
        Female
    }
}
