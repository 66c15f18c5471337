namespace GoogleMobileAds.Api
{
    // Ad types to specify when building an AdLoader.
    public enum NativeAdType
    {
        // Custom template type native ads.
        CustomTemplate
    }
}
