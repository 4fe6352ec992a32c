// Stands in for the Google Mobile Ads plug-in's AdFailedToLoadEventArgs, and for AdSize and
// BannerView as types only (the game shows no banner).
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdSize
	{
	}

	public class BannerView
	{
	}
}
