// Stands in for the Google Mobile Ads plug-in's InterstitialAd: it drives an interstitial client
// (IGoogleMobileAdsInterstitialClient) and, as its IAdListener, turns the client's callbacks into events.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The plug-in picks a client for the platform it runs on; this stub always uses
	/// DummyInterstitialClient, so loads succeed at once until Destroy, and AdLeftApplication never
	/// fires.
	/// </summary>
	public class InterstitialAd : IAdListener
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd (string adUnitId)
		{
			client = new DummyInterstitialClient (this);
			client.CreateInterstitialAd (adUnitId);
		}

		public void LoadAd (AdRequest request)
		{
			client.LoadAd (request);
		}

		public bool IsLoaded ()
		{
			return client.IsLoaded ();
		}

		public void Show ()
		{
			client.ShowInterstitial ();
		}

		public void Destroy ()
		{
			client.DestroyInterstitial ();
		}

		void IAdListener.FireAdLoaded ()
		{
			Raise (AdLoaded);
		}

		void IAdListener.FireAdFailedToLoad (string message)
		{
			if (AdFailedToLoad != null)
				AdFailedToLoad (this, new AdFailedToLoadEventArgs { Message = message });
		}

		void IAdListener.FireAdOpened ()
		{
			Raise (AdOpened);
		}

		void IAdListener.FireAdClosing ()
		{
			Raise (AdClosing);
		}

		void IAdListener.FireAdClosed ()
		{
			Raise (AdClosed);
		}

		void IAdListener.FireAdLeftApplication ()
		{
			Raise (AdLeftApplication);
		}

		void Raise (EventHandler<EventArgs> handler)
		{
			if (handler != null)
				handler (this, EventArgs.Empty);
		}
	}
}
