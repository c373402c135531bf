using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Determines the type of a native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member, CustomTemplate is also the default value 0.
        /// </summary>
        CustomTemplate
    }
}
