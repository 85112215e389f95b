/*
 * Drives Android ad views from Unity through JNI wrappers, keeping the activity, listener and ad
 * objects in static fields shared by every call. init must run first, since only it sets activity
 * and mopublistener: it configures the ad account, captures the current activity, hands it and a
 * Unity game object name to Java helpers, reports an app open, and may queue a banner. Later
 * methods reuse those fields and build or load views inside runOnUiThread callbacks, because
 * Android views must be touched on the UI thread. Those callbacks run later, so fields they
 * assign, such as banner, stay null until the UI thread reaches them.
 */
using UnityEngine;

public class MopubAirpush
{
	public static AndroidJavaObject activity;

	public static AndroidJavaObject banner;

	public static AndroidJavaObject banner2;

	public static bool bannerad;

	public static bool isInitialized;

	public static AndroidJavaObject instertitial;

	public static AndroidJavaObject mopublistener;

	public static AndroidJavaObject rate;

	public static int rates;

	public static AndroidJavaObject relativetop;

	public static void init(int id, string gameobjectname)
	{
		// Repeat calls return early, so setup and the optional banner happen once; the flag is set
		// only after the banner work has been posted.
		if (isInitialized)
		{
			return;
		}
		setAirpush(id);
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass myBannerAd = new AndroidJavaClass("com.mopub.mobileads.mybannerad");
		myBannerAd.SetStatic<AndroidJavaObject>("act", activity);
		mopublistener = new AndroidJavaObject("com.unity.ad.MopubListener");
		mopublistener.CallStatic("setGameObject", new object[1]
		{
			gameobjectname
		});
		AndroidJavaObject conversionTracker = new AndroidJavaObject("com.mopub.mobileads.MoPubConversionTracker");
		conversionTracker.Call("reportAppOpen", new object[1]
		{
			activity
		});
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			// bannerad is read when the UI thread runs this callback, not when init is called; it
			// defaults to false, so no second banner is made unless it is set beforehand.
			if (bannerad)
			{
				banner2 = new AndroidJavaObject("com.mopub.mobileads.MoPubView", new object[1]
				{
					activity
				});
				banner2.Call("setAdUnitId", new object[1]
				{
					"YOUR_MOPUB_AD_UNIT_ID"
				});
				banner2.Call("setBannerAdListener", new object[1]
				{
					mopublistener
				});
				mopublistener.CallStatic("bannerekle", new object[2]
				{
					activity,
					banner2
				});
				banner2.Call("loadAd");
			}
		}));
		Debug.LogError("bitti");
		isInitialized = true;
	}

	public static void create360ad(string id)
	{
		// Only one 360 banner view is created; later calls return once banner has been assigned.
		if (banner != null)
		{
			return;
		}
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			banner = new AndroidJavaObject("com.mopub.mobileads.MoPubView", new object[1]
			{
				activity
			});
			banner.Call("setAdUnitId", new object[1]
			{
				id
			});
			banner.Set<bool>("is360ad", true);
			banner.Call("setBannerAdListener", new object[1]
			{
				mopublistener
			});
			banner.Call("setAutorefreshEnabled", new object[1]
			{
				true
			});
			banner.Call("loadAd");
		}));
	}

	private static void setAirpush(int id)
	{
		AndroidJavaObject adConfig = new AndroidJavaObject("com.pjkqywd.fvzygjg128243.AdConfig");
		adConfig.CallStatic("setAppId", new object[1]
		{
			id
		});
		adConfig.CallStatic("setApiKey", new object[1]
		{
			"YOUR_AIRPUSH_API_KEY"
		});
		adConfig.CallStatic("setTestMode", new object[1]
		{
			false
		});
	}

	public static void loadinstertitial()
	{
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			instertitial.Call("load");
		}));
	}

	public static void showbanner()
	{
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			if (banner != null)
			{
				banner.Call("loadAd");
			}
			if (banner2 != null)
			{
				banner2.Call("loadAd");
			}
		}));
	}

	public static void remove360ad()
	{
		// Before init, activity is null, so removal is skipped entirely.
		if (isInitialized)
		{
			new AndroidJavaClass("com.pjkqywd.fvzygjg128243.AirpushMopub360Banner").CallStatic("remove360BannerAd", activity);
			new AndroidJavaClass("com.mopub.mobileads.mybannerad").CallStatic("removebanner", activity);
		}
	}

	public static void loadinterstitial(string id)
	{
		// Requires init for activity and the listener; each call replaces the stored interstitial
		// with a newly built one.
		if (!isInitialized)
		{
			return;
		}
		activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
		{
			instertitial = new AndroidJavaObject("com.mopub.mobileads.MoPubInterstitial", new object[2]
			{
				activity,
				id
			});
			instertitial.Call("setInterstitialAdListener", new object[1]
			{
				mopublistener
			});
			instertitial.Call("load");
		}));
	}
}
