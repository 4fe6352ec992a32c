// Stands in for the Google Mobile Ads plug-in's AdRequest and its Builder: the test devices,
// keywords and extras of an ad request.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The plug-in's builder has settings beyond these three; this stub's request carries only test
	/// devices, keywords and extras.
	/// </summary>
	public class AdRequest
	{
		public List<string> TestDevices { get; private set; }
		public List<string> Keywords { get; private set; }
		public Dictionary<string, string> Extras { get; private set; }

		AdRequest (Builder builder)
		{
			TestDevices = new List<string> (builder.testDevices);
			Keywords = new List<string> (builder.keywords);
			Extras = new Dictionary<string, string> (builder.extras);
		}

		public class Builder
		{
			internal readonly List<string> testDevices = new List<string> ();
			internal readonly List<string> keywords = new List<string> ();
			internal readonly Dictionary<string, string> extras = new Dictionary<string, string> ();

			public Builder AddTestDevice (string deviceId)
			{
				testDevices.Add (deviceId);
				return this;
			}

			public Builder AddKeyword (string keyword)
			{
				keywords.Add (keyword);
				return this;
			}

			public Builder AddExtra (string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build ()
			{
				return new AdRequest (this);
			}
		}
	}
}
