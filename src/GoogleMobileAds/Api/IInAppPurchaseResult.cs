namespace GoogleMobileAds.Api
{
    // Interface encapsulating in-app purchase results.
    public interface IInAppPurchaseResult
    {
        // Gets the product ID for the in-app purchase.
        string ProductId { get; }

        // Tells Google Mobile Ads that the in-app purchase has been processed
        // and can be closed.
        void FinishPurchase();
    }
}
