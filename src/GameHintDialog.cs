/*
 * Sells a hint for coins and, when allowed, offers a rewarded ad instead. On each enable it asks
 * GameManager whether the ad button may appear and AdsManager whether the "ad_hint_reward" ad can
 * show; both must hold to enlarge the panel and show the button. Every button closes the dialog
 * and clears DrawLineManager's dialog flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameHintDialog : MonoBehaviour
{

    public GameObject dialogObject;
    public GameObject cancelButton;
    public GameObject viewHintButton;
    public GameObject watchAdsButton;

    public GameObject tipText;

    // Use this for initialization
    void Start()
    {
        cancelButton.GetComponent<Button>().onClick.AddListener(() => { OnCancelButtonClick(); });
        viewHintButton.GetComponent<Button>().onClick.AddListener(() => { OnViewHintButtonClick(); });
        watchAdsButton.GetComponent<Button>().onClick.AddListener(() => { OnWatchAdsButtonClick(); });
    }

    void OnEnable()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_HINT_DIALOG_SHOWN);
        bool shouldShowLuckyChance = GameManager.Instance.ShouldShowAdButtonInHintDialog();
        if (shouldShowLuckyChance &&
            AdsManager.getInstance().FindAds("ad_hint_reward").CanShow())
        {
            StatisticsManager.Instance.record(UsageKeys.GAME_HINT_DIALOG_WATCHADS_SHOWN);
            // The panel grows to 400 to fit the extra button, and GameManager is told that a new
            // ad offer was shown.
            dialogObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 400);
            watchAdsButton.SetActive(true);
            GameManager.Instance.NewLuckyChanceInHintShowTime();
        }
        // Otherwise (the rule says no or no ad can show) a visible button is hidden and the
        // height restored to 312.
        else if (watchAdsButton.activeSelf)
        {
            dialogObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 312);
            watchAdsButton.SetActive(false);
        }
    }

    void OnCancelButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_HINT_DIALOG_CANCEL_CLICKED);
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    void OnViewHintButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_HINT_DIALOG_USE_COIN_CLICKED);
        SoundController.Sound.ClickComfirm();
        int numCoin = PlayerDataManager.playerData.GetCoin();
        // Inclusive check. For example, with 25 coins and a cost of 10 the hint is shown and 15
        // coins are stored. With fewer coins than the cost the dialog stays open with a tip.
        if (numCoin >= DrawLineManager.HINT_NEED_COIN)
        {
            CloseDialog();
            PlayerDataManager.playerData.SetCoin(numCoin - DrawLineManager.HINT_NEED_COIN);
            DrawLineManager.Instance.ShowHint();
        }
        else
        {
            tipText.GetComponent<Text>().text = "Need more coin";
        }
    }

    void OnWatchAdsButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_HINT_DIALOG_WATCHADS_CLICKED);
        SoundController.Sound.ClickComfirm();

        // The reward is requested before closing; this method does not call ShowHint itself.
        AdsManager.getInstance().ShowReward("ad_hint_reward");

        CloseDialog();
    }


    void CloseDialog()
    {
        this.gameObject.SetActive(false);
        DrawLineManager.Instance.SetIsShowingDialog(false);
    }
}
