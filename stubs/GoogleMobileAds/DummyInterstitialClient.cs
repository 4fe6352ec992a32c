// Stands in for the Google Mobile Ads plug-in's native interstitial client: an ad loads at once when
// requested, and showing it prints "Interstitial shown", opens it and closes it again.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	internal class DummyInterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		string adUnitId;
		bool loaded;
		bool destroyed;

		public DummyInterstitialClient (IAdListener listener)
		{
			this.listener = listener;
		}

		public void CreateInterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			if (destroyed) {
				listener.FireAdFailedToLoad ("Interstitial " + adUnitId + " was destroyed");
				return;
			}
			loaded = true;
			listener.FireAdLoaded ();
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void ShowInterstitial ()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log ("Interstitial shown");
			listener.FireAdOpened ();
			listener.FireAdClosing ();
			listener.FireAdClosed ();
		}

		public void DestroyInterstitial ()
		{
			loaded = false;
			destroyed = true;
		}
	}
}
