using System;

namespace GoogleMobileAds.Api
{
    /// Enum for the possible ways to resolve a custom in-app purchase.
    public enum PurchaseResolutionType
    {
        /// Notifies that the user failed to purchase the item due to a connection
        /// error or something similar.
        Failure,

        /// Notifies that the item is now owned by the user and allows them to
        /// download the content.
        Success,

        /// This should be used when the user chooses to cancel the dialog.
        Cancelled,

        /// This should be used when the content referenced by the product ID is
        /// invalid.
        InvalidProduct
    }
}
