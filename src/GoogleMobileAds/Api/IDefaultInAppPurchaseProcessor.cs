using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A protocol for a delegate object that will process in-app purchase results
    /// from the Google Mobile Ads SDK.
    /// <seealso cref="GoogleMobileAds.Api.IInAppPurchaseResult"/>
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a completed in-app purchase.
        /// <param name="result">The in-app purchase result to process.
        /// </param>
        /// </summary>
        void ProcessCompletedInAppPurchase(
            IInAppPurchaseResult result);

        /// <summary>
        /// Validates a given purchase.
        /// <param name="sku">The productId of the purchase to verify.</param>
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The Base64-encoded RSA public key associated with the application.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
