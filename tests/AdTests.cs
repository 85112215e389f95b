using System;
using UnityEngine;
using Xunit;

public class AdTests : Scene
{
    AdHandler Ads(string arid = "1234")
    {
        var ads = Make<AdHandler>("AdHandler");
        ads.arid = arid;
        Engine.Frame();
        return ads;
    }

    [Fact]
    public void FirstSceneStartsTheAdsOnceAndKeepsTheObject()
    {
        Ads();
        var text = Take();
        Assert.Contains("AdConfig::setAppId(1234)", text);
        Assert.Contains("com.unity.ad.MopubListener::setGameObject(AdHandler)", text);
        Assert.Contains("MoPubConversionTracker.reportAppOpen(android.app.Activity)", text);
        Assert.Contains("heyzap: HeyzapAds.Start(", text);
        Assert.Contains("heyzap: HZInterstitialAd.Fetch()", text);
        Assert.Contains("new com.mopub.mobileads.MoPubInterstitial(android.app.Activity, YOUR_START_AD_UNIT_ID)", text);
        Assert.Contains("heyzap: HZVideoAd.Show() shown", text);

        MopubAirpush.init(99, "Other");
        // An init after the ads have started prints nothing.
        Assert.Equal("", Take());
        Application.LoadLevel(1);
        // The handler outlives the level load. A second one in a reloaded level 0 does not show
        // the video again.
        Assert.NotNull(GameObject.Find("AdHandler"));
        Application.LoadLevel(0);
        Ads();
        Assert.DoesNotContain("HZVideoAd.Show", Take());
    }

    [Fact]
    public void NonNumberAridStopsStartBeforeTheObjectIsKept()
    {
        Ads("abc");
        var text = Take();
        // Start throws on a non-number arid, and the stub's Send prints it as an error. This
        // happens before the object is kept, so LoadLevel destroys it.
        Assert.Contains("FormatException", text);
        Assert.DoesNotContain("setAppId", text);
        Application.LoadLevel(1);
        Assert.Null(GameObject.Find("AdHandler"));
    }

    [Fact]
    public void LaterSceneRemovesTheBannerWithoutASecondInit()
    {
        MopubAirpush.remove360ad();
        Assert.Equal("", Take());
        Ads();
        Application.LoadLevel(1);
        Take();
        Ads();
        var text = Take();
        Assert.DoesNotContain("setAppId", text);
        Assert.DoesNotContain("HeyzapAds.Start", text);
        var removed = text.IndexOf("AirpushMopub360Banner::remove360BannerAd(android.app.Activity)", StringComparison.Ordinal);
        // InRange from 0 means the 360 banner's removal was printed, and no later than the plain
        // banner's removal.
        Assert.InRange(removed, 0, text.IndexOf("mybannerad::removebanner(android.app.Activity)", StringComparison.Ordinal));
    }

    [Fact]
    public void DismissedInterstitialMakesOne360Banner()
    {
        var ads = Ads();
        Take();
        ads.gameObject.SendMessage("onInterstitialDismissed", "x");
        var text = Take();
        Assert.Contains("MoPubView.setAdUnitId(YOUR_360_AD_UNIT_ID)", text);
        Assert.True(MopubAirpush.banner.Get<bool>("is360ad"));
        Assert.Contains("MoPubView.setBannerAdListener(com.unity.ad.MopubListener)", text);
        Assert.Contains("MoPubView.setAutorefreshEnabled(True)", text);
        Assert.Contains("MoPubView.loadAd()", text);

        ads.gameObject.SendMessage("onInterstitialFailed", "y");
        // 110 frames (2.2 s) pass the two-second delay without making a second banner once a 360
        // banner exists.
        Engine.Frames(110);
        Assert.DoesNotContain("new com.mopub.mobileads.MoPubView", Take());
    }

    [Fact]
    public void FailedAndClickedInterstitialsMakeTheBannerTwoSecondsLater()
    {
        var ads = Ads();
        ads.gameObject.SendMessage("onInterstitialClicked", "x");
        ads.gameObject.SendMessage("onBannerLoaded", "y");
        // The message came at frame 1 (0.02 s). Frame 96 (1.92 s) is before the banner appears,
        // and frame 106 (2.12 s) is after it.
        Engine.Frames(95);
        Assert.Null(MopubAirpush.banner);
        Engine.Frames(10);
        Assert.NotNull(MopubAirpush.banner);
        Assert.Contains("banner onBannerLoaded y", Take());
    }

    [Fact]
    public void TimedInterstitialIsShownAt45AndThenEvery61SecondsAfterTheFetch()
    {
        Ads();
        // Frame 1 was at 0.02 s, so 2248 more end at 44.98 s and the next frame falls at 45.00 s.
        // 200 more reach 49.00 s for the fetch, and 3050 more reach 110.00 s, 61 s after it.
        Engine.Frames(2248);
        Assert.DoesNotContain("HZInterstitialAd.Show", Take());
        Engine.Frame();
        Assert.Contains("HZInterstitialAd.Show() shown", Take());
        Engine.Frames(199);
        Assert.DoesNotContain("HZInterstitialAd.Fetch", Take());
        Engine.Frame();
        Assert.Contains("HZInterstitialAd.Fetch", Take());
        Engine.Frames(3049);
        Assert.DoesNotContain("HZInterstitialAd.Show", Take());
        Engine.Frame();
        Assert.Contains("HZInterstitialAd.Show() shown", Take());
    }

    [Fact]
    public void BridgeCallsForOtherGameCode()
    {
        MopubAirpush.bannerad = true;
        Ads();
        var text = Take();
        Assert.Contains("MoPubView.setAdUnitId(YOUR_MOPUB_AD_UNIT_ID)", text);
        Assert.Contains("MopubListener::bannerekle(android.app.Activity, com.mopub.mobileads.MoPubView)", text);
        Assert.Contains("MoPubView.loadAd()", text);

        MopubAirpush.loadinstertitial();
        Assert.Contains("MoPubInterstitial.load()", Take());
        MopubAirpush.showbanner();
        Assert.Contains("MoPubView.loadAd()", Take());
    }
}
