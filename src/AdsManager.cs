/*
 * Keeps a registry of ten ad placements, each an Ads record that pairs a string key with a numeric
 * resource id and one of three kinds: interstitial, native or reward. getInstance builds the
 * single manager on first use and fills the registry through Init. Callers then look up a
 * placement by key and fetch or show it through the Ubase ad service. Show calls the service only
 * while the placement's canShow flag is set; otherwise it starts a new fetch and returns false.
 * Nothing in this class turns canShow or canReward on, so they change only through their setters.
 * Interstitial shows are further limited to one per 60 seconds of real time, shared by all
 * interstitial placements.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsManager
{
	/// <summary>
	/// Holds the instance that getInstance creates; it stays null until the first getInstance call.
	/// </summary>
	public static AdsManager adsManager;
	/// <summary>
	/// Placement keys that FindAds matches; Init pairs each with the resource id of the same prefix
	/// below.
	/// </summary>
	public const string AdStagePass = "stage_pass_interstitial";
	public const string AdGame2Stage = "game2stage_interstitial";
	public const string AdStage2Game = "stage2game_interstitial";
	public const string AdShareReturn = "share_return_interstitial";
	public const string AdGame = "ad_game_native";
	public const string AdGameGrade = "ad_game_grade_native";
	public const string AdHint = "ad_hint_reward";
	public const string AdLuckyChance = "ad_lucky_chance_reward";
	public const string AdDailyPrize = "ad_daily_pirze_reward";
	public const string AdFreeCoin = "ad_free_coin_reward";

	/// <summary>
	/// Resource ids handed to the Ubase ad service for fetching and showing.
	/// </summary>
	public const int AdStagePassID = 2534;
	public const int AdGame2StageID = 2535;
	public const int AdStage2GameID = 2536;
	public const int AdShareReturnID = 2537;
	public const int AdGameID = 2538;
	public const int AdGameGradeID = 2539;
	public const int AdHintID = 2540;
	public const int AdLuckyChanceID = 2541;
	public const int AdDailyPrizeID = 2542;
	public const int AdFreeCoinID = 2543;

	/// <summary>
	/// Picks which Ubase fetch and show calls an Ads uses. Default matches no branch in Fetch or
	/// Show, so an ad whose type was never set is never fetched or shown.
	/// </summary>
	public enum AdsType
	{
		Default,//default
		Interstitial,		//间隙
		Native,				//原生
		Reward,				//免费强制看视频
	}


	/// <summary>
	/// State for one placement: its key, kind, resource id and the flags that gate showing and
	/// rewarding; the show count and last show time are only stored and returned.
	/// </summary>
	public class Ads
	{
		private string name = string.Empty;
		private AdsType adType;
		private int resId;
		private int showedTimes;
		private long lastShowedTime;
		/// <summary>
		/// Starts false, so Show on a fresh ad only fetches until SetCanShow(true) is called.
		/// </summary>
		private bool canShow = false;
		private bool canReward = false;
		private const int interstitialInterval = 60 * 1;

		public Ads () { }

        //fetch the ad source
		public void Fetch()
		{
			// Each request gets a new callback object that carries this ad's name.
			if (this.adType == AdsType.Interstitial)
			{
				Ubase.UBase.Instance.Ads.fetchInterstitialAdByNet(resId, new AdsFetchInterfaceImplementer(name));
			}
			else if (this.adType == AdsType.Reward)
			{
				Ubase.UBase.Instance.Ads.fetchRewardAdByNet(resId, new AdsFetchInterfaceImplementer(name));
			}
			else if (this.adType == AdsType.Native)
			{
				Ubase.UBase.Instance.Ads.fetchNativeAdByNet (resId, new AdsFetchInterfaceImplementer (name));
			}
		}

        //show the ad
		public bool Show()
		{
			// Each kind calls its own service method with new callback objects carrying the name:
			// four for reward, three for interstitial, two for native.
			if (this.adType == AdsType.Interstitial)
			{
				if (this.canShow == true)
				{
					Ubase.UBase.Instance.Ads.showAdByInterstitial(this.resId, new AdsShowInterfaceImplementer(this.name), new AdsShowInterfaceImplementer(this.name), new AdsShowInterfaceImplementer(this.name));
					return true;
				}
			}
			else if (this.adType == AdsType.Reward)
			{
				if (this.canShow == true)
				{
					Ubase.UBase.Instance.Ads.showAdByReward(this.resId, new AdsShowInterfaceImplementer(this.name), new AdsShowInterfaceImplementer(this.name), new AdsShowInterfaceImplementer(this.name), new AdsShowInterfaceImplementer(this.name));
					return true;
				}
			}
			else if (this.adType == AdsType.Native)
			{
				if (this.canShow == true)
				{
					int executePositionId = 0;
					// Only the in-game native placement gets position 40; the grade placement
					// keeps 0.
					if (this.resId == AdsManager.AdGameID)
					{
						executePositionId = 40;
					}
					Ubase.UBase.Instance.Ads.showAdByNativeUseTemplate(executePositionId, this.resId, new AdsShowInterfaceImplementer(this.name), new AdsShowInterfaceImplementer(this.name));
					return true;
				}
			}
			// Reached when canShow is false or the type is Default. A refetch is started, and
			// false tells the caller nothing was shown.
			this.Fetch();
			return false;
		}

        //Can we reward player
		public bool CanReward()
		{
			return this.canReward;
		}

		public void SetCanReward(bool value)
		{
			this.canReward = value;
		}

        //Can we show the ad
		public bool CanShow()
		{
			return this.canShow;
		}

		public void SetCanShow(bool value)
		{
			this.canShow = value;
		}

        //get the ad type
		public AdsType GetAdType()
		{
			return this.adType;
		}

		public void SetType(AdsType value)
		{
			this.adType = value;
		}

        //get the instance name
		public string GetName()
		{
			return this.name;
		}

		public void SetName(string value)
		{
			this.name = value;
		}

        //get the resource id
		public int GetResId()
		{
			return this.resId;
		}

		public void SetResId(int id)
		{
			this.resId = id;
		}

        //get the show times
		public int GetShowTimes()
		{
			return this.showedTimes;
		}

		public void SetShowTimes(int times)
		{
			this.showedTimes = times;
		}

        //get the last show time
		public long GetLastShowTime()
		{
			return this.lastShowedTime;
		}

		public void SetLastShowTime(long time)
		{
			this.lastShowedTime = time;
		}
	}

	/// <summary>
	/// Filled by Init; FindAds scans it in order, so if a name appears twice the first entry wins.
	/// </summary>
	private List<Ads> adsList = new List<Ads>();
	private const long InterstitialInterval = 60 * 1;
	/// <summary>
	/// Starts one interval in the past: -60 + 60 = 0, so the first interstitial is allowed once the
	/// truncated startup time reaches 1 second.
	/// </summary>
	private long lastInterShowedTime = 0 - InterstitialInterval;

	/// <summary>
	/// The first call creates the instance and registers all placements; later calls return that
	/// same object.
	/// </summary>
	public static AdsManager getInstance()
	{
		if (adsManager == null)
		{
			adsManager = new AdsManager();
			adsManager.Init();
		}

		return adsManager;
	}

    //find the correct ads
	public Ads FindAds(string adsName)
	{
		// Linear scan by key. An unknown key gives null, which FetchAd, ShowReward and
		// ShowInterstitial treat as a silent no-op.
		foreach(Ads ads in adsList)
		{
			if (ads.GetName() == adsName)
			{
				return ads;
			}
		}
		return null;
	}

	public void FetchAd(string name)
	{
		Ads ad = FindAds(name);
		if (ad == null)
		{
			return;
		}
		ad.Fetch();
	}

	public void ShowReward(string name)
	{
		Ads ad = FindAds(name);
		if (ad == null)
		{
			return;
		}
		// The result of Show is ignored, and no interstitial throttle applies here.
		ad.Show();
	}

	public void ShowInterstitial(string name)
	{
		Ads ad = FindAds(name);
		if (ad == null)
		{
			return;
		}
		// Throttle shared by all interstitials. With the last show at 100 s, 100 + 60 < 160 fails,
		// so the next show needs a truncated time of 161 or more.
		if (lastInterShowedTime + InterstitialInterval < (long)Time.realtimeSinceStartup)
		{
			if(ad.Show())
			{
				// The timer moves only when Show reached the service; a refused show starts a
				// fetch and leaves the throttle open.
				lastInterShowedTime = (long)Time.realtimeSinceStartup;
			}
		}
	}

    //fetch all kind of ads
	public void FirstFetch()
	{
		// Requests every registered placement once.
		foreach(Ads ad in adsList)
		{
			ad.Fetch();
		}
	}

    //init ad types
	public void Init()
	{
		Ads stagePass = new Ads();
		stagePass.SetType(AdsManager.AdsType.Interstitial);
		stagePass.SetName(AdsManager.AdStagePass);
		stagePass.SetResId(AdsManager.AdStagePassID);
		adsList.Add(stagePass);

		Ads game2Stage = new Ads();
		game2Stage.SetType(AdsManager.AdsType.Interstitial);
		game2Stage.SetName(AdsManager.AdGame2Stage);
		game2Stage.SetResId(AdsManager.AdGame2StageID);
		adsList.Add(game2Stage);

		Ads stage2Game = new Ads();
		stage2Game.SetType(AdsManager.AdsType.Interstitial);
		stage2Game.SetName(AdsManager.AdStage2Game);
		stage2Game.SetResId(AdsManager.AdStage2GameID);
		adsList.Add(stage2Game);

		Ads shareReturn = new Ads();
		shareReturn.SetType(AdsManager.AdsType.Interstitial);
		shareReturn.SetName(AdsManager.AdShareReturn);
		shareReturn.SetResId(AdsManager.AdShareReturnID);
		adsList.Add(shareReturn);

		Ads game = new Ads();
		game.SetType(AdsManager.AdsType.Native);
		game.SetName(AdsManager.AdGame);
		game.SetResId(AdsManager.AdGameID);
		adsList.Add(game);

		Ads gameGrade = new Ads();
		gameGrade.SetType(AdsManager.AdsType.Native);
		gameGrade.SetName(AdsManager.AdGameGrade);
		gameGrade.SetResId(AdsManager.AdGameGradeID);
		adsList.Add(gameGrade);

		Ads hint = new Ads();
		hint.SetType(AdsManager.AdsType.Reward);
		hint.SetName(AdsManager.AdHint);
		hint.SetResId(AdsManager.AdHintID);
		adsList.Add(hint);

		Ads luckyChance = new Ads();
		luckyChance.SetType(AdsManager.AdsType.Reward);
		luckyChance.SetName(AdsManager.AdLuckyChance);
		luckyChance.SetResId(AdsManager.AdLuckyChanceID);
		adsList.Add(luckyChance);

		Ads dailyPrize = new Ads();
		dailyPrize.SetType(AdsManager.AdsType.Reward);
		dailyPrize.SetName(AdsManager.AdDailyPrize);
		dailyPrize.SetResId(AdsManager.AdDailyPrizeID);
		adsList.Add(dailyPrize);

		Ads freeCoin = new Ads();
		freeCoin.SetType(AdsManager.AdsType.Reward);
		freeCoin.SetName(AdsManager.AdFreeCoin);
		freeCoin.SetResId(AdsManager.AdFreeCoinID);
		adsList.Add(freeCoin);
	}
	
	/// <summary>
	/// Passes straight to the Ubase service and leaves every Ads flag unchanged.
	/// </summary>
	public void CloseNativeAds()
	{
		Ubase.UBase.Instance.Ads.closeAdsLoaderActivity();
	}
	
	void Start()
	{
		Init();
	}
}
