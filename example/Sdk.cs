/*
 * Runs each SDK wrapper of UBase.Instance once, in order: Firebase, the A/B test, the rate dialog,
 * ads for placements 1, 2 and 3, then usage. One Sdk object implements every listener interface
 * and is passed wherever a listener is asked for. Each callback prints a line starting with
 * "back:".
 */
using System;
using Ubase;
using com.ixnemex.business;

/// <summary>
/// The SDK wrappers' short example, through UBase.Instance: push, A/B test, rate dialog, ads and
/// usage, printing what comes back.
/// </summary>
public class Sdk : Ads.ILoadAdsCallBack, Ads.IRewardedAdListener, Ads.IOnInterstitialAdFetchCallback,
    Ads.IOnRewardAdFetchCallback, Ads.IOnNativeAdFetchCallback, Ads.IOnAdsClickListener, Ads.IOnAdsCloseListener,
    Rate.IOnRateClickListener, Rate.IOnStarClickListener, Rate.IOnCancelListener
{
    public static void Run()
    {
        // This one instance serves as every listener below.
        var sdk = new Sdk();
        var ubase = UBase.Instance;
        ubase.FireBase.init();
        ubase.FireBase.setNotificationIcon(7);

        ubase.ABTest.Init();
        var bean = ubase.ABTest.GetAbtestAttr();
        Console.WriteLine("A/B test bean: " + bean.GetName() + ", widget " + bean.GetWidget());
        bean.SetName("blue");
        bean.SetWidget(2);
        // Prints the name returned by DoTest beside the widget of the bean changed above.
        Console.WriteLine("A/B test bean now: " + ubase.ABTest.DoTest().GetName() + ", widget " + bean.GetWidget());

        var rate = ubase.Rate;
        rate.setTitleText("Enjoying the game?");
        rate.setTitleTextSize(18);
        rate.setDescriptionText("Tell us with a few stars.");
        rate.setVersionName("1.0");
        rate.setOnRateClickListener(sdk);
        rate.setOnStarClickListener(sdk);
        rate.showRateDialog("", sdk);
        // A press of 5 on "star" goes through bbase.rate() after the dialog is shown.
        bbase.rate().Press("star", 5);

        var ads = ubase.Ads;
        // Placement 1 is fetched and shown as an interstitial, 2 as a rewarded ad and 3 as a
        // native ad.
        ads.requestAdBySourceName(1, sdk);
        ads.fetchInterstitialAdByNet(1, sdk);
        Console.WriteLine("interstitial ready: " + ads.shouldShowInterstitialAds(1));
        ads.showAdByInterstitial(1, sdk, sdk, sdk);
        ads.fetchRewardAdByNet(2, sdk);
        ads.showAdByReward(2, sdk, sdk, sdk, sdk);
        ads.fetchNativeAdByNet(3, sdk);
        ads.showAdByNativeUseTemplate(40, 3, sdk, sdk);
        // Usage is recorded and sent after the ad calls.
        ads.closeAdsLoaderActivity();

        ubase.Usage.record("SDK/EXAMPLE", "done");
        ubase.Usage.send();
    }

    public void onFinished() { Console.WriteLine("back: ad request finished"); }
    /// <summary>
    /// Several interfaces declare onFailed, so this one method answers a failure from any of them.
    /// </summary>
    public void onFailed() { Console.WriteLine("back: failed"); }
    public void onRewarded(float amount, string name) { Console.WriteLine("back: rewarded " + amount + " " + name); }
    public void onDismissed() { Console.WriteLine("back: reward ad dismissed"); }
    /// <summary>
    /// The two onSuccess overloads are told apart by the type of the ad passed in.
    /// </summary>
    public void onSuccess(Ads.InterstitialAds ad) { Console.WriteLine("back: interstitial ad"); }
    public void onSuccess(UnityEngine.AndroidJavaObject ad) { Console.WriteLine("back: ad"); }
    public void onAdsClick() { Console.WriteLine("back: ad clicked"); }
    public void onAdsClose() { Console.WriteLine("back: ad closed"); }
    public void onRateClick(int clickType) { Console.WriteLine("back: rate click " + clickType); }
    public void onStarClick(int stars) { Console.WriteLine("back: " + stars + " stars"); }
    public void onCancel() { Console.WriteLine("back: rate dialog cancelled"); }
}
