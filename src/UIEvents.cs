/*
 * Handlers that UI buttons, sliders and dialogs in the menu scenes call. Most of them play a click
 * sound, record a usage statistic, update shared player or table data, and often switch scene. The
 * player's choice travels across scene loads in static fields. MissionButtonEvent sets
 * TableMission.selectedMissionID before the stage list loads. StageButtonEvent sets
 * TableStage.wantedStage and StagesTable.currentStageID before the game scene loads. Scene changes
 * go through LoadSceneAsync coroutines. Dialogs and targets are located with GameObject.Find by
 * fixed names, so those names must exist in the active scene.
 */
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class UIEvents : MonoBehaviour
{
	/// <summary>
	/// Every LoadSceneAsync call overwrites this, and the polling loop reads the field rather than
	/// a local.
	/// </summary>
	private AsyncOperation async;

	/// <summary>
	/// With a 0 to 1 slider the value is used directly as AudioSource volume and saved as a
	/// truncated percentage, e.g. 0.755 is stored as 75.
	/// </summary>
	public void ChangeBgmVolume (Slider slider)
	{
		if (slider == null) {
			return;
		}
		// Needs an object named Music in the current scene; Find returns null otherwise and the
		// next line throws.
		GameObject MusicGameobject = GameObject.Find ("Music");
		MusicGameobject.GetComponent<AudioSource> ().volume = slider.value;
		PlayerDataManager.playerData.GetPlayerSettingData ().SetBgmVolume ((int)(slider.value*100));
	}

	public void ChangeEffectsVolume (Slider slider)
	{
		if (slider == null) {
			return;
		}
		// Same pattern as the music slider, but targets the object named Sound and the effect
		// volume setting.
		GameObject SoundGameobject = GameObject.Find ("Sound");
		SoundGameobject.GetComponent<AudioSource> ().volume = slider.value;
		PlayerDataManager.playerData.GetPlayerSettingData ().SetEffectVolume ((int)(slider.value * 100));
	}

	//*******************************************
	//  Stage Button Event
	//*******************************************
	public void StageButtonEvent(Object value) 
	{
		SoundController.Sound.ClickComfirm ();
		if (value == null) {
			Debug.Log ("Event parameter value is undefined");
			return;
		}

		// The event argument must be a GameObject with a TableStage component; any other object
		// makes the cast or the ID read throw.
		GameObject current = (GameObject)value;
		TableStage.wantedStage = current.GetComponent<TableStage> ();
		StagesTable.currentStageID = TableStage.wantedStage.ID;

		// The key combines mission and stage, e.g. mission 3, stage 2 gives the prefix followed by
		// "3_2".
		StatisticsManager.Instance.record (UsageKeys.STAGE_PAGE_STAGE_BUTTON + TableMission.selectedMissionID + "_" + StagesTable.currentStageID, UsageKeys.CLICKED);

		// Only stage 1 of missions with ID below 5 skips the interstitial. For example, mission 2
		// stage 1 shows none, while mission 2 stage 2 or mission 5 stage 1 shows it.
		if (!(StagesTable.currentStageID == 1 && TableMission.selectedMissionID < 5)) {
			AdsManager.getInstance().ShowInterstitial("stage2game_interstitial");
		}

		LoadGameSence();
    }

    //*******************************************
    //   Rate Button event
    //*******************************************
    public void RateButtonEvent () 
	{
		// Only plays a sound; no statistic is recorded and the scene stays.
		SoundController.Sound.Click ();
	}

    //*******************************************
    //   Setting Button event
    //*******************************************
    public void SettingButtonEvent () 
	{
		SoundController.Sound.ClickComfirm ();
		LoadSettingSence ();
	}

    //*******************************************
    //   Theme Button event
    //*******************************************
    public void ThemeButtonEvent () 
	{
		SoundController.Sound.ClickComfirm ();
	}

    //*******************************************
    //   Store Button event 
    //*******************************************
    public void StoreButtonEvent ()
    {
		SoundController.Sound.ClickComfirm ();
		LoadStoreSence ();
	}
		
    //*******************************************
    //   Share Button event
    //*******************************************
    public void ShareButtonEvent ()
    {
		SoundController.Sound.Click ();
	}

    //*******************************************
    //   Mission Button Event 
    //*******************************************
	public void MissionButtonEvent (Object value) 
	{
		SoundController.Sound.ClickComfirm ();

		if (value == null) {
			Debug.Log ("Event parameter value is undefined");
			return;
		}
		// Same casting requirement as StageButtonEvent, here with a TableMission component.
		GameObject current = (GameObject)value;
		TableMission.wantedMission = current.GetComponent<TableMission> ();

		TableMission.selectedMissionID = TableMission.wantedMission.ID;

		int MissionId = TableMission.wantedMission.ID;

		// The result is used without a null check, so every mission button ID needs player mission
		// data.
		PlayerDataManager.PlayerMissionData playerMission = PlayerDataManager.playerData.FindPlayerMissionData (MissionId);
		StatisticsManager.Instance.record (UsageKeys.MISSION_PAGE_MISSON_BUTTON + MissionId, UsageKeys.CLICKED);

		// A locked mission opens the lock dialog and stays in the mission scene; only unlocked
		// ones load the stage list.
		if (playerMission.IsLock()) {
			GameObject MissionLockedDialogGameObj = GameObject.Find ("MissionLockedDialog");
			MissionLockedDialog missionLockedDialog = MissionLockedDialogGameObj.GetComponent<MissionLockedDialog>();
			missionLockedDialog.Show ();

		} else {
			// A value of 0 or less means no newly unlocked mission. Clicking the new one clears
			// the marker and disables the button's Animator so its animation stops.
			if (PlayerDataManager.playerData.GetNewUnlockedMissionId () > 0 && MissionId == PlayerDataManager.playerData.GetNewUnlockedMissionId ()) {
				PlayerDataManager.playerData.ResetNewUnlockedMissionId ();
				Animator animator = current.GetComponent<Animator> ();
				animator.enabled = false;
			}

			LoadStagesSence ();
		}
	}

	//*******************************************
	//   Scene trans event  
	//*******************************************
	public void PlayButtonEvent()
	{
		SoundController.Sound.Click ();
		LoadMissonsSence ();
	}

	public void DailyPrizeButtonEvent () 
	{
		SoundController.Sound.ClickComfirm ();

		StatisticsManager.Instance.record (UsageKeys.MISSION_PAGE_DAILY_PRIZE_CLICKED);

		// The BlackArea image acts as a backdrop behind the dialog; DailyPrizeDialogEvent disables
		// it again for every button.
		GameObject blackArea = GameObject.Find("BlackArea");
		Image image = blackArea.GetComponent<Image> ();
		image.enabled = true;

		GameObject DailyPrizeDialogGameObj = GameObject.Find ("DailyPrizeDialog");
		DailyPrizeDialog dailyPrizeDialog = DailyPrizeDialogGameObj.GetComponent<DailyPrizeDialog>();
		dailyPrizeDialog.Show ();
	}

	/// <summary>
	/// Records the click but loads no scene.
	/// </summary>
	public void MissionReturnButtonEvent () 
	{
		SoundController.Sound.ClickReturn ();
		StatisticsManager.Instance.record (UsageKeys.MISSION_PAGE_CANCEL_CLICKED);

	}

	public void StageReturnButtonEvent ()
	{
		SoundController.Sound.ClickReturn ();
		StatisticsManager.Instance.record (UsageKeys.STAGE_PAGE_CANCEL_CLICKED);
		LoadMissonsSence ();
	}

    public void GameReturnButtonEvent ()
    {
		SoundController.Sound.ClickReturn ();

		StatisticsManager.Instance.record (UsageKeys.GAME_CANCEL_CLICKED);

		// The interstitial is requested before the stage scene starts loading.
		AdsManager.getInstance().ShowInterstitial("game2stage_interstitial");
		LoadStagesSence ();
	}

    public void StoreReturnButtonEvent ()
    {
		SoundController.Sound.ClickReturn ();
		LoadMissonsSence ();
	}

    public void SettingReturnButtonEvent()
    {
		SoundController.Sound.ClickReturn ();
		LoadMissonsSence ();
	}
		
	public void LoadStoreSence() 
	{
        StartCoroutine(LoadSceneAsync("StoreScene"));
    }

	public void LoadSettingSence()
	{
		StartCoroutine(LoadSceneAsync("SettingScene"));
	}

	public void LoadMissonsSence()
	{
        StartCoroutine(LoadSceneAsync("MissionsScene"));
    }

    public void LoadStagesSence()
    {
		// Fetches the stage-to-game interstitial ahead of time so it can be shown when a stage is
		// picked. Unlike the daily prize handler, there is no null check on the lookup.
		AdsManager.Ads ads = AdsManager.getInstance ().FindAds ("stage2game_interstitial");

		ads.Fetch ();

		StartCoroutine(LoadSceneAsync("StagesScene"));
	}

	public void LoadGameSence()
	{
		StartCoroutine(LoadSceneAsync("GameScene"));
	}

	/// <summary>
	/// Dispatches on the clicked object's name. After any branch, or an unmatched name, the
	/// backdrop and dialog are hidden below.
	/// </summary>
	public void DailyPrizeDialogEvent(GameObject value)
	{
		if (value.name.Equals ("YesButton")) {
			
			SoundController.Sound.ClickComfirm ();
			Debug.Log ("DailyPrize Dialog : Yes button clicked");

			StatisticsManager.Instance.record (UsageKeys.DAILY_PRIZE_DIALOG_GET_PRIZE_CLICKED);

			// The sign-in count cycles 1 through 7: 7 becomes 8 and wraps to 1, and 0 becomes 1.
			int signedTimes = PlayerDataManager.playerData.GetSignedTimes ();
			signedTimes++;
			if (signedTimes > 7) {
				signedTimes = 1;
			}
			PlayerDataManager.playerData.SetSignedTimes (signedTimes);
			System.DateTime time = System.DateTime.Now;
			// Ticks are local time in 100-nanosecond units since 0001-01-01.
			PlayerDataManager.playerData.SetLastSingedTime (time.Ticks);

			GameObject mAddCoinImage = GameObject.Find ("AddCoinImage");
			mAddCoinImage.GetComponent<Image> ().enabled = true;

			GameObject.Find ("AddCoinImage").GetComponent<Animation> ().Play ("AddCoin Animation");

			GameObject dailyPrizeBtn = GameObject.Find ("DailyPrizeButton");
			Button dailyPrizeButton = dailyPrizeBtn.GetComponent<Button> ();
			// Disabling the button stops the dialog from being reopened while this scene stays
			// loaded.
			dailyPrizeButton.interactable = false;

		} else if (value.name.Equals ("AdButton")) {

			SoundController.Sound.ClickComfirm ();
			Debug.Log ("DailyPrize Dialog : AdButton clicked");

			StatisticsManager.Instance.record (UsageKeys.DAILY_PRIZE_DIALOG_AD_FOR_DOUBLE_CLICKED);

			// Only shows the rewarded ad; no coins are added in this handler.
			AdsManager.getInstance ().ShowReward ("ad_daily_pirze_reward");

			GameObject dailyPrizeBtn = GameObject.Find ("DailyPrizeButton");
			Button dailyPrizeButton = dailyPrizeBtn.GetComponent<Button> ();
			dailyPrizeButton.interactable = false;
		
		} else if (value.name.Equals ("ExitButton")) {
			SoundController.Sound.ClickReturn ();
			
			StatisticsManager.Instance.record (UsageKeys.DAILY_PRIZE_DIALOG_CANCEL_CLICKED);
			// The reward ad is refetched when the dialog is dismissed, and only if it is
			// registered.
			AdsManager.Ads ads = AdsManager.getInstance ().FindAds ("ad_daily_pirze_reward");

			if (ads != null ) {
				ads.Fetch ();
			}

			Debug.Log ("DailyPrize Dialog : Exit button clicked");
		}

		GameObject blackArea = GameObject.Find("BlackArea");
		Image image = blackArea.GetComponent<Image> ();
		image.enabled = false;

		GameObject DailyPrizeDialogGameObj = GameObject.Find ("DailyPrizeDialog");
		DailyPrizeDialog dailyPrizeDialog = DailyPrizeDialogGameObj.GetComponent<DailyPrizeDialog>();
		dailyPrizeDialog.Hide ();
	}

	public void MissionLockedDialogEvent(GameObject value)
	{
		// Both buttons hide the dialog; they differ only in sound and log text.
		if (value.name.Equals ("PlayButton")) {

			SoundController.Sound.ClickComfirm ();
			Debug.Log ("MissionLocked Dialog : play button clicked");

			GameObject MissionLockedDialogGameObj = GameObject.Find ("MissionLockedDialog");
			MissionLockedDialog missionLockedDialog = MissionLockedDialogGameObj.GetComponent<MissionLockedDialog>();
			missionLockedDialog.Hide ();

		} else if (value.name.Equals ("ExitButton")) {
			
			SoundController.Sound.ClickReturn ();
			Debug.Log ("MissionLocked Dialog : Exit button clicked");

			GameObject MissionLockedDialogGameObj = GameObject.Find ("MissionLockedDialog");
			MissionLockedDialog missionLockedDialog = MissionLockedDialogGameObj.GetComponent<MissionLockedDialog>();
			missionLockedDialog.Hide ();

		}
	}

    // Events for pressed button
	public void OnPointerDown (Object value) 
	{
		// A press shifts the object left and down by 4% of its rect size and scales it by 1.08.
		// For a 200x80 button that is (-8, -3.2). OnPointerUp reverses this exactly, so down and
		// up must pair or position and scale drift.
		GameObject current = (GameObject)value;
		// Finishes any tween registered under this transform's instance ID first, so it cannot
		// overwrite the manual change.
		HOTween.Complete (current.transform.GetInstanceID());

		// The z position is forced to 0 rather than kept.
		current.transform.localPosition = new Vector3 (current.transform.localPosition.x - current.GetComponent<RectTransform> ().rect.width * 0.04f, 
			current.transform.localPosition.y - current.GetComponent<RectTransform> ().rect.height * 0.04f , 0);
		current.transform.localScale = current.transform.localScale *1.08f ;
	}

	public void OnPointerUp (Object value) 
	{	
		GameObject current = (GameObject)value;
		HOTween.Complete (current.transform.GetInstanceID());
		
		// Undoes the press in reverse order; dividing by 1.08 restores the original scale.
		current.transform.localScale = current.transform.localScale / 1.08f;
        current.transform.localPosition = new Vector3 (current.transform.localPosition.x +current.GetComponent<RectTransform> ().rect.width * 0.04f,
			current.transform.localPosition.y + current.GetComponent<RectTransform> ().rect.height * 0.04f, 0);
	}

	/// <summary>
	/// Overload selected when the event passes a GameObject. It adds coins by button name: 1 gives
	/// 3, 3 gives 5, 4 gives 15, 5 gives 30, 6 gives 50 and 7 gives 120. Button-2 only logs.
	/// </summary>
	public void StoreButtonEvent(GameObject value)
	{
		SoundController.Sound.Click ();
		if (value.name.Equals ("Button-1")) {
			
			Debug.Log ("Store: Button-1 clicked");
			PlayerDataManager.playerData.SetCoin (PlayerDataManager.playerData.GetCoin () + 3);

		} else if (value.name == ("Button-2")) {
			
			Debug.Log ("Store: Button-2 clicked");

		} else if (value.name.Equals ("Button-3")) {
			
			Debug.Log ("Store: Button-3 clicked");
			PlayerDataManager.playerData.SetCoin (PlayerDataManager.playerData.GetCoin () + 5);

		} else if (value.name.Equals ("Button-4")) {
			Debug.Log ("Store: Button-4 clicked");
			PlayerDataManager.playerData.SetCoin (PlayerDataManager.playerData.GetCoin () + 15);

		} else if (value.name.Equals ("Button-5")) {
			Debug.Log ("Store: Button-5 clicked");
			PlayerDataManager.playerData.SetCoin (PlayerDataManager.playerData.GetCoin () + 30);

		} else if (value.name.Equals ("Button-6")) {
			Debug.Log ("Store: Button-6 clicked");
			PlayerDataManager.playerData.SetCoin (PlayerDataManager.playerData.GetCoin () + 50);

		} else if (value.name.Equals ("Button-7")) {
			Debug.Log ("Store: Button-7 clicked");
			PlayerDataManager.playerData.SetCoin (PlayerDataManager.playerData.GetCoin () + 120);
		} 
	}

	/// <summary>
	/// A null or empty name does nothing. Otherwise it yields one frame at a time until the load
	/// finishes.
	/// </summary>
	private IEnumerator LoadSceneAsync(string sceneName)
	{
		if (!string.IsNullOrEmpty(sceneName)) {
			async = SceneManager.LoadSceneAsync (sceneName);

            while (!async.isDone)
            {
                yield return 0;
            }
		}
	}
}
