using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A client for interfacing with Unity's <see cref="GoogleMobileAds.Api.AdLoader
    /// "/>. This class contains the methods invoked from Unity.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Gets called when an ad could not be loaded.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Gets called when a custom native template ad object is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request">The request to pass along via the API.</param>
        void LoadAd(AdRequest request);
    }
}
