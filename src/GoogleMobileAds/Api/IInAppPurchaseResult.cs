using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the finished state of an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Returns the id associated with the in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Lets the Mobile Ads API know that you have finished processing 
        /// the in-app purchase result.
        /// <see cref="GoogleMobileAds.Api.IDefaultInAppPurchaseProcessor"/>
        /// </summary>
        void FinishPurchase();
    }
}
