using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Results of LoadAd arrive through the two events, not as a return value.
    /// </summary>
    internal interface IAdLoaderClient
    {
        // Raised when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a native custom template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Create an AdLoader to load ads.
        void LoadAd(AdRequest request);
    }
}
