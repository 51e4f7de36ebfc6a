using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform bridge for a single native express view. It has the same five events and the same
    /// create, load, show, hide and destroy calls as IBannerClient. Events use EventHandler, so
    /// subscribers receive the sender plus either empty args or AdFailedToLoadEventArgs on failure.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        // Fires when an ad received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Fires when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Fires when an ad opened a full screen view.
        event EventHandler<EventArgs> OnAdOpening;

        // Fires when an ad closed the full screen view.
        event EventHandler<EventArgs> OnAdClosed;

        // Fires when an ad caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the native express ad view on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad view from the screen.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
