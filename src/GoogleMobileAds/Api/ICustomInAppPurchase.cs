namespace GoogleMobileAds.Api
{
    // Interface that encapsulates a custom in-app purchase for Google Mobile Ads.
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the unique product ID for the In-App Purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records how the In-App Purchase was resolved.
        /// </summary>
        ///
        /// <param name="resolution">
        /// This indicates whether the item was purchased or cancelled.
        /// </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
