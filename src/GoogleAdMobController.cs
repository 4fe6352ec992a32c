/*
 * Keeps one persistent ad controller across scenes and shows a full-screen interstitial on every
 * second restart that finds an ad loaded. Awake keeps the first instance, marks it to survive
 * scene loads and requests the first ad, while later copies destroy themselves. Each shown ad is
 * at once replaced by a new request and released when it closes, and GamePauseAfterLoad tells
 * GameController to open the next level paused. A request that failed to load is released and made
 * again at the next restart.
 */
using UnityEngine;
using GoogleMobileAds;
using System;
using GoogleMobileAds.Api;

public class GoogleAdMobController : MonoBehaviour
{
    public static GoogleAdMobController Instance { get; private set; }
    private GoogleMobileAds.Api.BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private int interstitialCounter = 0;
    private bool interstitialFailed;
    private static GoogleAdMobController instance = null;

    private void Awake()
    {
        // A scene reload creates another copy of this object; it is destroyed at once so only one
        // counter and one loaded ad exist.
        if (GoogleAdMobController.Instance == null)
        {
            GoogleAdMobController.Instance = this;
            DontDestroyOnLoad(this);
            this.RequestInterstitial();
            interstitialCounter = 0;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    private void RequestInterstitial()
    {
        string adUnitId = GameTechConstants.ANDROID_INTERSTITIAL_AD_UNIT_ID;
        // Initialize an InterstitialAd.
        this.interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
        interstitialFailed = false;
        // Called when an ad request failed to load.
        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when the ad is closed.
        this.interstitial.AdClosed += this.HandleInterstitialClosed;
        
        // Called when an ad request has successfully loaded.
        if (Debug.isDebugBuild)
        {
            this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
        }
        
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    private GoogleMobileAds.Api.AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .AddKeyword("game")
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    public void ShowInterstitialIfNeed()
    {
        // Calls that find no loaded ad leave the counter unchanged, so they do not count toward
        // the frequency.
        if (this.interstitial.IsLoaded())
        {
            interstitialCounter++;
            // With a frequency of 2: the first loaded call sets the counter to 1 and the second to
            // 2, which shows the ad and resets it to 0.
            if (interstitialCounter == GameTechConstants.INTERSTITIAL_AD_FREQUENCY)
            {
                ApplicationController.instance.GamePauseAfterLoad = true;
                this.interstitial.Show();
                // Requested right after Show so a fresh ad can load for the next cycle.
                this.RequestInterstitial();
                interstitialCounter = 0;
            }
        }
        else if (interstitialFailed)
        {
            this.RequestInterstitial();
        }
    }

    #region Interstitial callback handlers
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        ((GoogleMobileAds.Api.InterstitialAd)sender).Destroy();
        interstitialFailed = true;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received");
        ((GoogleMobileAds.Api.InterstitialAd)sender).Destroy();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
