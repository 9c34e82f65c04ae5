/*
 * Pause menu for a stage in play. Continue and the cross both close it. The sound button flips
 * sound and music together and saves the silence setting. Home returns to the stage scene and
 * requests an interstitial, and rate opens the rate dialog with this object as every listener.
 * Closing deactivates the object and clears DrawLineManager's dialog flag.
 */
using UnityEngine;
using UnityEngine.UI;
using static Ubase.Rate;

public class GamePauseDialog : MonoBehaviour, IOnCancelListener, IOnRateClickListener, IOnStarClickListener
{

    public GameObject cancelButton;
    public GameObject continueButton;

    public GameObject rateButton;

    public GameObject settingButton;

    public GameObject homeButton;

    /// <summary>
    /// Label names the action the sound button would take, so it reads "SOUND OFF" while sound is
    /// on.
    /// </summary>
    public GameObject soundStatus;

    // Use this for initialization
    void Start()
    {
        cancelButton.GetComponent<Button>().onClick.AddListener(() => { OnCancelButtonClick(); });
        // Continue shares the cancel handler, so it also logs a cancel click.
        continueButton.GetComponent<Button>().onClick.AddListener(() => { OnCancelButtonClick(); });
        settingButton.GetComponent<Button>().onClick.AddListener(() => { OnSoundButtonClick(); });
        homeButton.GetComponent<Button>().onClick.AddListener(() => { OnHomeButtonClick(); });
        rateButton.GetComponent<Button>().onClick.AddListener(() => { OnRateButtonClick(); });
        if (SoundController.Sound.SoundIsOn())
        {
            soundStatus.GetComponent<Text>().text = "SOUND OFF";
        }
        else
        {
            soundStatus.GetComponent<Text>().text = "SOUND ON";
        }
    }

    void OnEnable()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_SHOWN);
    }

    void OnCancelButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_CANCEL_CLICKED);
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    void OnRetryButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_RETRY_CLICKED);
        SoundController.Sound.Click();
        CloseDialog();
        DrawLineManager.Instance.RePlayGame();
    }


    void OnSoundButtonClick()
    {
        CloseDialog();
        SoundController.Sound.Click();

        // Either channel being on counts as on, so a press from a mixed state turns both off; only
        // when both are off does a press turn both on. The label is updated after closing, so it
        // is current the next time the dialog opens.
        if (SoundController.Sound.SoundIsOn() || MusicController.Music.MusicIsOn())
        {
            StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_SOUND_OFF_CLICKED);
            SoundController.Sound.SoundOFF();
            MusicController.Music.MusicOFF();
            soundStatus.GetComponent<Text>().text = "SOUND ON";
            PlayerDataManager.playerData.GetPlayerSettingData().SetSilence(true);
        }
        else
        {
            StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_SOUND_ON_CLICKED);
            SoundController.Sound.SoundON();
            MusicController.Music.MusicON();
            soundStatus.GetComponent<Text>().text = "SOUND OFF";
            PlayerDataManager.playerData.GetPlayerSettingData().SetSilence(false);
        }

    }

    void CloseDialog()
    {
        this.gameObject.SetActive(false);
        DrawLineManager.Instance.SetIsShowingDialog(false);
    }

    void OnHomeButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_HOME_CLICKED);
        SoundController.Sound.Click();
        CloseDialog();
        DrawLineManager.Instance.LoadStageSence();
        
        AdsManager.getInstance().ShowInterstitial("game2stage_interstitial");
    }

    void OnRateButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_PAUSE_DIALOG_RATE_CLICKED);
        SoundController.Sound.Click();
        CloseDialog();
        // This dialog passes itself as the cancel, rate and star listener, and its three callbacks
        // take no action.
        RateManager.Instance.ShowRateDialog(this, this, this);
    }

    public void onCancel()
    {
    }

    public void onStarClick(int starCount)
    {
    }

    public void onRateClick(int clickType)
    {
    }
}
