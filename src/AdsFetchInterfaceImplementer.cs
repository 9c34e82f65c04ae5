using System;
using UnityEngine;
using static Ubase.Ads;

/// <summary>
/// Fetch callbacks of one ad placement, named by mAdName. A fetched ad marks the placement ready
/// to show; a failed fetch is recorded. A name that AdsManager does not know does nothing.
/// </summary>
public class AdsFetchInterfaceImplementer : IOnInterstitialAdFetchCallback, IOnRewardAdFetchCallback, IOnNativeAdFetchCallback
{
    private String mAdName;

    public AdsFetchInterfaceImplementer(String name)
    {
        this.mAdName = name;
    }

    public void onFailed()
    {
        Log(mAdName + "onFailed");
        AdsManager.Ads ads = AdsManager.getInstance().FindAds(mAdName);
        if (ads == null)
        {
            return;
        }
        StatisticsManager.Instance.recordADLoadFailed(ads.GetResId());
    }

    public void onSuccess(InterstitialAds interstitialAds)
    {
        Loaded();
    }

    public void onSuccess(AndroidJavaObject ads)
    {
        Loaded();
    }

    private void Loaded()
    {
        Log(mAdName + "onSuccess");
        AdsManager.Ads ads = AdsManager.getInstance().FindAds(mAdName);
        if (ads == null)
        {
            return;
        }
        ads.SetCanShow(true);
    }

    private void Log(String str)
    {
        Debug.Log("AdsLog Fetch>> " + str);
    }
}
