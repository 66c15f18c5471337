// Stand-in for the Google Mobile Ads (AdMob) SDK; it is not the SDK. Nothing leaves the machine: an
// ad unit id that is not empty always has an ad.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        /// <summary>How many interstitials were shown.</summary>
        public static int shown;

        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded)
            {
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            }
            else if (OnAdFailedToLoad != null)
            {
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            }
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>Shows the ad; the player closes it at once, and it is used up.</summary>
        public void Show()
        {
            Console.WriteLine("[AdMob interstitial shown]");
            shown++;
            loaded = false;
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdSize { }

    public class CustomNativeEventArgs : EventArgs { }
}
