/*
 * Turns ad SDK callbacks for one named ad slot into statistics records and state changes on the
 * matching AdsManager.Ads entry. Each callback looks the entry up by name and returns early if
 * AdsManager has none. A successful display raises the show count, blocks further showing and
 * stamps the show time. A reward callback only sets a flag, which onAdsClose consumes to grant the
 * hint, the coin animation or daily-prize progress before asking the entry to fetch the next ad.
 * Names that match no branch are still logged and still update the entry, but record no
 * statistics.
 */
using System;
using UnityEngine;
using static Ubase.Ads;
using UnityEngine.UI;

/// <summary>
/// Keeps no state beyond the slot name. Everything it changes lives in the AdsManager entry, which
/// is looked up again on each call.
/// </summary>
public class AdsShowInterfaceImplementer : ILoadAdsCallBack, IRewardedAdListener, IOnInterstitialAdFetchCallback
, IOnRewardAdFetchCallback, IOnAdsClickListener, IOnAdsCloseListener, IOnNativeAdFetchCallback
{
    /// <summary>
    /// This is the key passed to FindAds, and it is also compared against the literal slot names
    /// below. The comparison is exact, case-sensitive equality, so the spelling must match each
    /// literal as written.
    /// </summary>
    private String mAdName;

    public AdsShowInterfaceImplementer (String name)
    {
        this.mAdName = name;
    }

    /// <summary>
    /// Records only a failure statistic. Show counts and the can-show flag are left untouched, and
    /// no new fetch is started here.
    /// </summary>
    public void onFailed() {
        Log (mAdName + "onFailed");
        // Without an entry there is nothing to update, so the callback stops after logging.
        AdsManager.Ads ads = AdsManager.getInstance ().FindAds (mAdName);
        if (ads == null) {
            return;
        }
        if (mAdName == "game2stage_interstitial")
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdGame2StageID);
        } 
        else if (mAdName == "stage2game_interstitial") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdStage2GameID);
        } 
        else if (mAdName == "stage_pass_interstitial") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdStagePassID);
        } 
        else if (mAdName == "ad_game_native") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdGameID);
        } 
        else if (mAdName == "ad_game_grade_native") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdGameGradeID);
        } 
        else if (mAdName == "ad_hint_reward") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdHintID);
        } 
        else if (mAdName == "ad_lucky_chance_reward") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdLuckyChanceID);

        } 
        else if (mAdName == "ad_daily_pirze_reward") 
        {
            StatisticsManager.Instance.recordADShownFailed(AdsManager.AdDailyPrizeID);
        }
    }

    /// <summary>
    /// Only logs. Rewards are handled through onRewarded and onAdsClose instead.
    /// </summary>
    public void onFinished () {
        Log (mAdName + "onFinished");	
    }

    /// <summary>
    /// The amount and type are logged but not used, so the reward given on close is the same
    /// whatever the SDK reports.
    /// </summary>
    public void onRewarded (float rewardAmount, String rewardType) {
        Log (mAdName + "onRewarded: " + rewardAmount + ", " + rewardType);
        AdsManager.Ads ads = AdsManager.getInstance().FindAds(mAdName);
        if (ads == null)
        {
            return;
        }
        // 施付奖励
        ads.SetCanReward(true);
    }

    /// <summary>
    /// Looks up the entry but does nothing with it beyond the null check.
    /// </summary>
    public void onDismissed () {
        Log (mAdName + "onDismissed");
        AdsManager.Ads ads = AdsManager.getInstance().FindAds(mAdName);
        if (ads == null)
        {
            return;
        }
    }

    /// <summary>
    /// This overload records display statistics only for the reward and native names. Interstitial
    /// names get theirs in the InterstitialAds overload.
    /// </summary>
    public void onSuccess(AndroidJavaObject rewardAds) {
        Log (mAdName + "onSuccess");
        AdsManager.Ads ads = AdsManager.getInstance ().FindAds  (mAdName);
        if (ads == null) {
            return;
        }
        if (mAdName == "ad_hint_reward") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdHintID);
        } 
        else if (mAdName == "ad_lucky_chance_reward") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdLuckyChanceID);
        } 
        else if (mAdName == "ad_daily_pirze_reward") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdDailyPrizeID);
        } 
        else if (mAdName == "ad_game_native") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdGameID);
        } 
        else if (mAdName == "ad_game_grade_native") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdGameGradeID);
        }
        // Example: an entry shown once goes from 1 to 2. The last show time is truncated whole
        // seconds since startup, so 125.9 is stored as 125.
        ads.SetShowTimes (ads.GetShowTimes () + 1);
        ads.SetCanShow (false);
        ads.SetLastShowTime ((long)Time.realtimeSinceStartup);
    }

    /// <summary>
    /// This overload records statistics only for the three interstitial names. It then updates the
    /// entry the same way as the other onSuccess.
    /// </summary>
    public void onSuccess (InterstitialAds interstitialAds) {
        Log (mAdName + "onSuccess");
        AdsManager.Ads ads = AdsManager.getInstance ().FindAds  (mAdName);
        if (ads == null) {
            return;
        }

        if (mAdName == "game2stage_interstitial")
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdGame2StageID);
        } 
        else if (mAdName == "stage2game_interstitial") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdStage2GameID);
        } 
        else if (mAdName == "stage_pass_interstitial") 
        {
            StatisticsManager.Instance.recordADShown(AdsManager.AdStagePassID);
        }
        ads.SetShowTimes (ads.GetShowTimes () + 1);
        ads.SetCanShow (false);
        ads.SetLastShowTime ((long)Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Click handling only records a statistic and changes no entry state.
    /// </summary>
    public void onAdsClick(){
        Log (mAdName + "onAdsClick");
        AdsManager.Ads ads = AdsManager.getInstance ().FindAds  (mAdName);
        if (ads == null) {
            return;
        }
        if (mAdName == "game2stage_interstitial")
        {
            StatisticsManager.Instance.recordADClick(AdsManager.AdGame2StageID);
        } 
        else if (mAdName == "stage2game_interstitial") 
        {
            StatisticsManager.Instance.recordADClick(AdsManager.AdStage2GameID);
        } 
        else if (mAdName == "stage_pass_interstitial") 
        {
            StatisticsManager.Instance.recordADClick(AdsManager.AdStagePassID);
        } 
        else if (mAdName == "ad_game_native") 
        {
            StatisticsManager.Instance.recordADClick(AdsManager.AdGameID);
        } 
        else if (mAdName == "ad_game_grade_native") 
        {
            StatisticsManager.Instance.recordADClick(AdsManager.AdGameGradeID);
        } 
        else if (mAdName == "ad_hint_reward") 
        {
            StatisticsManager.Instance.recordADClick(AdsManager.AdHintID);
        } 
        else if (mAdName == "ad_lucky_chance_reward") {
            StatisticsManager.Instance.recordADClick(AdsManager.AdLuckyChanceID);
        } 
        else if (mAdName == "ad_daily_pirze_reward") {
            StatisticsManager.Instance.recordADClick(AdsManager.AdDailyPrizeID);
        }
    }

    /// <summary>
    /// Records the close statistic first. A pending reward is then granted, and finally the next ad
    /// is fetched for every found entry.
    /// </summary>
    public void onAdsClose()
    {
        Log(mAdName + "onAdsClose");
        AdsManager.Ads ads = AdsManager.getInstance().FindAds(mAdName);
        if (ads == null)
        {
            return;
        }

        if (mAdName == "game2stage_interstitial")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdGame2StageID);
        }
        else if (mAdName == "stage2game_interstitial")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdStage2GameID);
        }
        else if (mAdName == "stage_pass_interstitial")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdStagePassID);
        }
        else if (mAdName == "ad_game_native")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdGameID);
        }
        else if (mAdName == "ad_game_grade_native")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdGameGradeID);
        }
        else if (mAdName == "ad_hint_reward")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdHintID);
            
            // The reward is granted here on close rather than in onRewarded, which only sets the
            // flag; closing without a reward callback gives nothing. The flag is cleared after
            // granting, so a later ad closed without a reward gives nothing either.
            if (ads.CanReward())
            {
                DrawLineManager.Instance.ShowHint();
                ads.SetCanReward(false);
            }
        }
        else if (mAdName == "ad_lucky_chance_reward")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdLuckyChanceID);

            // Same flag handling as the hint slot: the coin image is enabled so the played
            // animation is visible, then the flag is cleared.
            if (ads.CanReward())
            {
                var addCoinImage = GameObject.Find("AddCoinImage").GetComponent<Image>();
                addCoinImage.enabled = true;
                var anim = GameObject.Find("AddCoinImage").GetComponent<Animation>();
                anim.Play("AddCoin LuckyChance");
                ads.SetCanReward(false);
            }
        }
        else if (mAdName == "ad_daily_pirze_reward")
        {
            StatisticsManager.Instance.recordADClose(AdsManager.AdDailyPrizeID);

            if (ads.CanReward())
            {
                // The signed count cycles through 1 to 7. For example, 3 becomes 4, while 7
                // becomes 8 and wraps to 1.
                int signedTimes = PlayerDataManager.playerData.GetSignedTimes();
                ++signedTimes;
                if (signedTimes > 7)
                {
                    signedTimes = 1;
                }
                PlayerDataManager.playerData.SetSignedTimes(signedTimes);
                // The last-signed time is stored as local-time ticks from DateTime.Now, not
                // Unity's time since startup.
                DateTime now = System.DateTime.Now; 
                PlayerDataManager.playerData.SetLastSingedTime(now.Ticks);
                var addCoinImage = GameObject.Find("AddCoinImage").GetComponent<Image>();
                addCoinImage.enabled = true;
                var anim = GameObject.Find("AddCoinImage").GetComponent<Animation>();
                anim.Play("AddCoin2 Animation");
                ads.SetCanReward(false);
            }
        }

        // Fetching after every close, rewarded or not, lets the next show find a new ad already
        // requested.
        ads.Fetch();
    }

    /// <summary>
    /// Messages are joined to the slot name with no separator, for example
    /// "game2stage_interstitialonFailed".
    /// </summary>
    private void Log(String str) {
        Debug.Log ("AdsLog Show>> " + str);
    }
}
