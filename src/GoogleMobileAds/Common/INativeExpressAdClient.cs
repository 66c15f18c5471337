using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Defines the client interface for native express ads.
    internal interface INativeExpressAdClient
    {
        // Occurs when an ad for the currently configured ad unit ID is received, and can be
        // retrieved by calling CreateNativeExpressAdView.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad for the currently configured ad unit ID could not be received.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad for the currently configured ad unit ID will cover the entire screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when the user subsequently closes the full-screen ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when an AdMob ad would cause the user to leave the current app to be shown.
        // This event is only intended for use in higher precision ad unit implementations.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view with a specific position on the screen.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a native express ad view with a specific ad size and (x,y) coordinates.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Causes the native express ad to be loaded into the created native express ad view.
        void LoadAd(AdRequest request);

        // Shows the current native express ad view.
        void ShowNativeExpressAdView();

        // Hides the current native express ad view.
        void HideNativeExpressAdView();

        // Destroys the current native express ad view.
        void DestroyNativeExpressAdView();
    }
}
