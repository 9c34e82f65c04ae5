/*
 * Drives each SDK wrapper reached through UBase.Instance and checks the effect on the bbase
 * objects or on the console text that GameTest captures. A single Calls object fills every
 * listener argument and logs each callback as a short tag, so each test compares the whole
 * callback order against one list. The ads test shows that a fetch leaves one ad per id and that a
 * show uses it up, so it fetches again before each show.
 */
using System.Collections.Generic;
using UnityEngine;
using Ubase;
using com.ixnemex.business;
using Xunit;

/// <summary>One test for each job of the SDK wrappers (shared/JOBS.md 21 to 24), from the wrapper call to the stand-in and back.</summary>
public class SdkJobTests : GameTest
{
    /// <summary>
    /// Implements every listener interface the wrappers take, so one instance can fill any listener
    /// argument.
    /// </summary>
    class Calls : Ads.ILoadAdsCallBack, Ads.IRewardedAdListener, Ads.IOnInterstitialAdFetchCallback, Ads.IOnRewardAdFetchCallback,
        Ads.IOnNativeAdFetchCallback, Ads.IOnAdsClickListener, Ads.IOnAdsCloseListener,
        Rate.IOnRateClickListener, Rate.IOnStarClickListener, Rate.IOnCancelListener
    {
        public readonly List<string> calls = new List<string>();
        public void onFinished() { calls.Add("finished"); }
        public void onFailed() { calls.Add("failed"); }
        public void onRewarded(float rewardAmount, string rewardType) { calls.Add("rewarded " + rewardAmount + " " + rewardType); }
        public void onDismissed() { calls.Add("dismissed"); }
        public void onSuccess(Ads.InterstitialAds ad) { calls.Add("interstitial"); }
        /// <summary>
        /// Reward and native fetch callbacks both arrive here, and the tag tells a null ad from a
        /// real one.
        /// </summary>
        public void onSuccess(AndroidJavaObject ad) { calls.Add(ad == null ? "null ad" : "ad"); }
        public void onAdsClick() { calls.Add("click"); }
        public void onAdsClose() { calls.Add("close"); }
        public void onRateClick(int clickType) { calls.Add("rate " + clickType); }
        public void onStarClick(int stars) { calls.Add("stars " + stars); }
        public void onCancel() { calls.Add("cancel"); }
    }

    /// <summary>
    /// xUnit builds a new test class instance for each test, so each test starts with an empty
    /// calls list.
    /// </summary>
    readonly Calls back = new Calls();

    [Fact]
    public void AdsRequestFetchCheckShowAndClose()
    {
        var ads = UBase.Instance.Ads;
        // A source request with a callback logs finished. One without a callback logs nothing, yet
        // the interstitial for 8 can still be fetched.
        ads.requestAdBySourceName(7, back);
        ads.requestAdBySourceName(8);
        Assert.NotNull(ads.fetchInterstitialAd(8));

        // A fetch logs interstitial and makes shouldShowInterstitialAds true. A show with three
        // listeners logs interstitial and close and uses the ad up, so the next show logs only
        // failed. The true flag changes no tag, while shows without listeners and
        // showAsInterstitial log nothing.
        ads.fetchInterstitialAdByNet(11, back);
        Assert.True(ads.shouldShowInterstitialAds(11));
        ads.showAdByInterstitial(11, back, back, back);
        Assert.False(ads.shouldShowInterstitialAds(11));
        ads.showAdByInterstitial(11, back);
        ads.fetchInterstitialAdByNet(11, back);
        ads.showAdByInterstitial(11, back, back, back, true);
        ads.fetchInterstitialAdByNet(11, back);
        ads.showAdByInterstitial(11);
        ads.fetchInterstitialAdByNet(11, back);
        ads.fetchInterstitialAd(11).showAsInterstitial();
        Assert.False(ads.shouldShowInterstitialAds(11));
        Assert.Equal(new[] { "finished", "interstitial", "interstitial", "close", "failed", "interstitial", "interstitial", "close",
            "interstitial", "interstitial" }, back.calls);

        back.calls.Clear();
        // No reward ad is ready before a fetch. A show with four listeners logs ad, rewarded 1
        // coin, dismissed and close. With only the reward listener, a show logs rewarded and
        // dismissed, and a show with no ad left logs failed.
        Assert.False(ads.shouldShowRewardAds(12));
        ads.fetchRewardAdByNet(12, back);
        Assert.NotNull(ads.fetchRewardAd(12));
        ads.showAdByReward(12, back, back, back, back);
        ads.showAdByReward(12, back, back);
        ads.fetchRewardAdByNet(12, back);
        ads.showAdByReward(12, back, back, back, back, false);
        ads.fetchRewardAdByNet(12, back);
        ads.showAdByReward(12, back);
        ads.fetchRewardAdByNet(12, back);
        ads.showAdByReward(12);
        Assert.Null(ads.fetchRewardAd(12));
        Assert.Equal(new[] { "ad", "ad", "rewarded 1 coin", "dismissed", "close", "failed", "ad", "ad", "rewarded 1 coin", "dismissed",
            "close", "ad", "rewarded 1 coin", "dismissed", "ad" }, back.calls);

        back.calls.Clear();
        // A native show with both listeners logs ad, and a show after the ad is used logs failed.
        // Native shows log no click or close tag.
        ads.fetchNativeAdByNet(13, back);
        Assert.NotNull(ads.fetchNativeAd(13));
        ads.showAdByNativeUseTemplate(40, 13, back, back);
        ads.showAdByNativeUseTemplate(40, 13, back);
        ads.fetchNativeAdByNet(13, back);
        ads.showAdByNativeUseTemplate(40, 13, back, back, true);
        ads.fetchNativeAdByNet(13, back);
        ads.showAdByNativeUseTemplate(40, 13);
        Assert.Null(ads.fetchNativeAd(13));
        ads.closeAdsLoaderActivity();
        Assert.Equal(new[] { "ad", "ad", "failed", "ad", "ad", "ad" }, back.calls);
        Assert.Contains("native ad 13 shown as native template 40 high", Printed);
        Assert.Contains("[ads] native ad closed", Printed);

        // With noFill set, both the source request and the reward fetch end in failed.
        bbase.ads().noFill = true;
        back.calls.Clear();
        ads.requestAdBySourceName(7, back);
        ads.fetchRewardAdByNet(14, back);
        Assert.Equal(new[] { "failed", "failed" }, back.calls);
    }

    [Fact]
    public void RateSetsTextsAndListenersAndShowsWithOrWithoutACancelListener()
    {
        // The texts, sizes, star setting and version set before showRateDialog all appear in one
        // printed line. Listeners set once stay for every later dialog, and Press picks rate,
        // later, star or cancel on the open dialog.
        var rate = UBase.Instance.Rate;
        var manager = bbase.rate();
        rate.init();
        rate.doTest();
        rate.setTitleText("Title");
        rate.setShortTitle("Short");
        rate.setTitleTextSize(18f);
        rate.setDescriptionText("Description");
        rate.setDescriptionTextSize(12f);
        rate.setCanShowStarDialog(true);
        rate.setVersionName("2.0");
        rate.setOnRateClickListener(back);
        rate.setOnStarClickListener(back);
        rate.showRateDialog("mail@example.org");
        Assert.Contains("[rate] dialog \"Title\" (18sp), short title \"Short\", \"Description\" (12sp), star dialog on, version 2.0, feedback to \"mail@example.org\"", Printed);
        manager.Press("rate");
        rate.showRateDialog("");
        manager.Press("later");
        rate.showRateDialog("");
        manager.Press("star", 4);
        // A cancel listener passed with the show call and one set by setOnCancelListener both
        // reach onCancel.
        rate.showRateDialog("", back);
        manager.Press("cancel");
        rate.setOnCancelListener(back);
        rate.showRateDialog("");
        manager.Press("cancel");
        Assert.Equal(new[] { "rate " + Rate.RATE_CLICK, "rate " + Rate.LATER_CLICK, "stars 4", "cancel", "cancel" }, back.calls);
        rate.destroy();
        Assert.Contains("[rate] destroyed", Printed);
    }

    [Fact]
    public void ABTestAndPushKeepTheirState()
    {
        // The ABTest state moves from created to destroyed. Changes to the bean from GetAbtestAttr
        // show in DoTest and in later GetAbtestAttr calls until ClearUserAttr restores the default
        // name.
        var abTest = UBase.Instance.ABTest;
        abTest.Init();
        abTest.Create();
        Assert.Equal("created", bbase.abtest().state);
        var bean = abTest.GetAbtestAttr();
        Assert.Equal("default", bean.GetName());
        bean.SetName("blue");
        bean.SetWidget(2);
        Assert.Equal("blue", abTest.DoTest().GetName());
        Assert.Equal(2, abTest.GetAbtestAttr().GetWidget());
        abTest.ClearUserAttr();
        Assert.Equal("default", abTest.GetAbtestAttr().GetName());
        abTest.Destroy();
        Assert.Equal("destroyed", bbase.abtest().state);

        // The test notification line carries the icon id that was set before it.
        var push = UBase.Instance.FireBase;
        push.init();
        push.setNotificationIcon(5);
        push.doTest();
        Assert.Contains("[push] test notification, icon 5, initialised", Printed);
        push.destroy();
        Assert.Equal("destroyed", bbase.fpush().state);
    }

    [Fact]
    public void UsageRecordsPathsValuesAndAdEventsThenSends()
    {
        // A value is kept after an equals sign, and ad events are kept as the ad id and the event.
        // send prints the record count and the records joined by semicolons, then empties the
        // list.
        var usage = UBase.Instance.Usage;
        usage.record("A/");
        usage.record("A/", "1");
        usage.recordADShown(1);
        usage.recordADClick(1);
        usage.recordADClose(1);
        usage.recordADLoadFail(1);
        Assert.Equal(new[] { "A/", "A/ = 1", "ad 1 shown", "ad 1 click", "ad 1 close", "ad 1 load fail" }, Usage);
        usage.send();
        Assert.Empty(Usage);
        Assert.Contains("[usage] sent 6 records: A/; A/ = 1; ad 1 shown; ad 1 click; ad 1 close; ad 1 load fail", Printed);
    }
}
