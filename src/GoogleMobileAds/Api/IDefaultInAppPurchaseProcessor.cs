namespace GoogleMobileAds.Api
{
    // Implement the IDefaultInAppPurchaseProcessor interface to receive notifications
    // about in-app purchases from third-party billing systems.
    public interface IDefaultInAppPurchaseProcessor
    {
        // The public key that's used to validate the signature of a purchase received
        // in ProcessInAppPurchase.
        string AndroidPublicKey { get; }

        // This method is invoked when an in-app purchase has completed. In this method
        // get the content identifier from the purchase, and determine whether it is
        // one of the product ids you added for your reward based video ad. If it is,
        // provide the reward to your app's user.
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // This method is invoked when Google Mobile Ads receives an in-app purchase
        // request. If the in-app purchase delivery should proceed, the method should
        // return true; otherwise, it should return false. You might want to return
        // false, for example, if the content identifier that Google Mobile Ads wishes
        // to process has already been verified as being of a GAME_STORE type.
        bool IsValidPurchase(string sku);
    };
}
