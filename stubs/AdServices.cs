// Stand-ins for the ad SDKs that AdHandler calls (ad services, not rebuilt): Heyzap prints each call,
// and an interstitial or a video is available after Fetch until it is shown. AudienceNetwork's AdView
// is only a field's type.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
			Console.WriteLine("heyzap: HeyzapAds.Start({0}, {1})", publisherId, options);
		}
	}

	public static class HZInterstitialAd
	{
		static bool available;
		public static void Fetch() { available = true; Console.WriteLine("heyzap: HZInterstitialAd.Fetch()"); }
		public static bool IsAvailable() { return available; }
		public static void Show() { Console.WriteLine("heyzap: HZInterstitialAd.Show() " + (available ? "shown" : "none")); available = false; }
	}

	public static class HZVideoAd
	{
		static bool available;
		public static void Fetch() { available = true; Console.WriteLine("heyzap: HZVideoAd.Fetch()"); }
		public static void Show() { Console.WriteLine("heyzap: HZVideoAd.Show() " + (available ? "shown" : "none")); available = false; }
	}
}

namespace AudienceNetwork
{
	public class AdView { }
}
