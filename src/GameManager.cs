using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start, kept across scenes: loads the stage data and the save, applies the saved
/// sound settings and prefetches the ads. It also holds the colours and the guide and hint rules
/// that the scenes ask for.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	/// <summary>
	/// Placeholder colours, one per mission (the loader reads up to 11), as hex digits without '#'.
	/// </summary>
	private static readonly string[] missionColors = {
		"E5533D", "F0A030", "E8D23A", "7BC043", "2FB5A8", "3A8EE6",
		"6A5ACD", "B455D6", "E05599", "8D6E63", "607D8B"
	};

	private string hintDialogStageName;
	private int luckyChanceInHintShowTimes;

	void Awake()
	{
		if (Instance == null) {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Runs after every Awake, so both sound controllers are there when the settings are applied.
	/// </summary>
	void Start()
	{
		GameDataManager.gameData = GameDataManager.LoadGameDataFromFile ();
		List<GameDataManager.GameMissionData> gameMissions = GameDataManager.gameData.GetGameMissionsData ();

		PlayerDataManager.LoadPlayerDataFromFile ();
		if (PlayerDataManager.playerData == null) {
			PlayerDataManager.InitDefaultPlayerData (gameMissions);
			PlayerDataManager.SavePlayerDataToFile (PlayerDataManager.playerData);
		} else if (PlayerDataManager.playerData.UpdatePlayerMissionData (gameMissions)) {
			PlayerDataManager.SavePlayerDataToFile (PlayerDataManager.playerData);
		}

		PlayerDataManager.PlayerSettingData settings = PlayerDataManager.playerData.GetPlayerSettingData ();
		if (settings.IsSlience ()) {
			SoundController.Sound.SoundOFF ();
			MusicController.Music.MusicOFF ();
		}
		GameObject.Find ("Music").GetComponent<AudioSource> ().volume = settings.GetBgmVolume () / 100f;
		GameObject.Find ("Sound").GetComponent<AudioSource> ().volume = settings.GetEffectVolume () / 100f;

		AdsManager.getInstance ().FirstFetch ();
	}

	public Color GetMissionColor(int missionId)
	{
		string hex = GetMissionColorString (missionId);
		return new Color (System.Convert.ToInt32 (hex.Substring (0, 2), 16) / 255f,
			System.Convert.ToInt32 (hex.Substring (2, 2), 16) / 255f,
			System.Convert.ToInt32 (hex.Substring (4, 2), 16) / 255f);
	}

	public string GetMissionColorString(int missionId)
	{
		return missionColors [missionId - 1];
	}

	/// <summary>
	/// The grey of a dot that is not picked.
	/// </summary>
	public Color GetSystemGrayColor()
	{
		return new Color (0.6f, 0.6f, 0.6f);
	}

	/// <summary>
	/// The light grey of the answer line drawn under the player's line.
	/// </summary>
	public Color GetSystemLightGrayColor()
	{
		return new Color (0.88f, 0.88f, 0.88f);
	}

	/// <summary>
	/// 4 for stage 1-1 (the basic rule); 1, 2 and 3 for the first stage of the game data with a
	/// line drawn several times, a numbered line and a one-way line; else 0.
	/// </summary>
	public int ShowGuidType(int missionId, int stageId)
	{
		if (missionId == 1 && stageId == 1) {
			return 4;
		}
		GameStageData stage = GameDataManager.gameData.FindGameStageData (missionId, stageId);
		if (stage == null) {
			return 0;
		}
		if (stage == FirstStageWith (line => line.repeatCount > 1)) {
			return 1;
		}
		if (stage == FirstStageWith (line => line.orderNumber > 0)) {
			return 2;
		}
		if (stage == FirstStageWith (line => line.direction > 0)) {
			return 3;
		}
		return 0;
	}

	private GameStageData FirstStageWith(System.Predicate<GameStageData.Line> rule)
	{
		foreach (GameDataManager.GameMissionData mission in GameDataManager.gameData.GetGameMissionsData ()) {
			foreach (GameStageData stage in mission.GetGameStagesData ()) {
				if (stage.Lines.Exists (rule)) {
					return stage;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The hint dialog's watch-ad button is offered once per stage attempt: a new stage name starts
	/// the count again.
	/// </summary>
	public void NewHintDialogShowStageName(string stageName)
	{
		if (stageName != hintDialogStageName) {
			hintDialogStageName = stageName;
			luckyChanceInHintShowTimes = 0;
		}
	}

	public void NewLuckyChanceInHintShowTime()
	{
		luckyChanceInHintShowTimes++;
	}

	public void NewStagePassed()
	{
		luckyChanceInHintShowTimes = 0;
	}

	public bool ShouldShowAdButtonInHintDialog()
	{
		return luckyChanceInHintShowTimes < 1;
	}
}
