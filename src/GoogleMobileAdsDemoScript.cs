/*
 * Builds a smart banner ad anchored to the top of the screen, subscribes a handler to each of its
 * six lifecycle events, and starts loading it with the request from createAdRequest. Each handler
 * only logs its event through print, and the failure handler also logs the message the library
 * supplies. RequestBanner is where bannerView gets assigned.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public BannerView bannerView;

    /// <summary>
    /// Forwards the shared static Game.current; nothing else in this class reads it.
    /// </summary>
    public Game game
    {
        get {
            return Game.current;
        }
    }

    public void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/NNNNNNNNNN";
        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd (createAdRequest ());
    }

    // Returns an ad request with custom ad targeting.
    public AdRequest createAdRequest() {
        // The request registers one test device id and marks itself as not child-directed through
        // TagForChildDirectedTreatment(false).
        return new AdRequest.Builder ()
            .AddTestDevice ("TEST_DEVICE_ID")
            .TagForChildDirectedTreatment (false)
            .Build ();
    }

    // Handlers for banner view.
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    /// <summary>
    /// Unlike the other handlers this one is private, but RequestBanner can still subscribe it
    /// because it runs inside the class.
    /// </summary>
    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
}
