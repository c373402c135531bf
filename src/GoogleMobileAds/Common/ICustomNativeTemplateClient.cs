using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A client for controlling custom native template ad objects.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template id of this custom native ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image asset byte array associated with the provided key.
        /// <param name="key">The key associated with the desired image asset.</param>
        /// <returns>The image's byte array.</returns>
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names associated with our native ad.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text associated with a particular key that was passed into the
        /// loader.
        /// </summary>
        /// <param name="key">The key associated with the desired text asset.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click action associated with a particular key.
        /// </summary>
        /// <param name="assetName">The key associated with the desired performable
        /// action.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression for our custom native ad.
        /// </summary>
        void RecordImpression();
    }
}
