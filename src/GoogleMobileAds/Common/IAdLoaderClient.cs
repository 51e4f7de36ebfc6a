using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Event for when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        /// <summary>
        /// Fires when a custom native template ad loads. Failures arrive on OnAdFailedToLoad
        /// instead.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
