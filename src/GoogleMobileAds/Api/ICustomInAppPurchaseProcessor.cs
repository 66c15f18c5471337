namespace GoogleMobileAds.Api
{
    // Implement the ICustomInAppPurchaseProcessor interface to receive
    // notifications about custom in-app purchases.
    public interface ICustomInAppPurchaseProcessor
    {

        // This is a callback that is invoked when a custom in-app purchase has
        // occurred. You should verify the purchase and provide the content to the
        // user.
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
