using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the resolution state of a purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed to resolve.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// The purchase resolved successfully.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// The product ID associated with the purchase is unknown.
        /// </summary>
        InvalidProduct = 3
    }
}
