using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Reads the assets of one custom template ad by key. The asset names list the available keys.
    /// RecordImpression counts a view without a click.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Gets the template id.
        string GetTemplateId();

        // Gets the image for the specified key.
        byte[] GetImageByteArray(string key);

        // Gets the list of available asset names.
        List<string> GetAvailableAssetNames();

        // Gets the text for the specified key.
        string GetText(string key);

        // This method performs a click on the ad.
        void PerformClick(string assetName);

        // Method to invoke when custom template ad is visible to the user.
        // This method will only track impression but it won't affect click-through behavior.
        void RecordImpression();
    }
}
