/*
 * Offers a rewarded ad after a stage pass. Either button first hides the dialog, clears
 * StagePassManager's dialog flag and asks it to show native ads. The watch button then requests
 * the rewarded ad under the "ad_lucky_chance_reward" key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameChanceDialog : MonoBehaviour
{

    public GameObject cancelButton;

    public GameObject watchAdButton;

    void Start()
    {
        cancelButton.GetComponent<Button>().onClick.AddListener(() => { OnCancelButtonClick(); });
        watchAdButton.GetComponent<Button>().onClick.AddListener(() => { OnWatchAdButtonClick(); });
    }

    void OnEnable()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_LUCKCHANCE_DIALOG_SHOWN);
    }

    void OnCancelButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_LUCKCHANCE_DIALOG_CANCEL_CLICKED);
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    void OnWatchAdButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_LUCKCHANCE_DIALOG_WATCHADS_CLICKED);
        SoundController.Sound.ClickComfirm();

        // Closing comes before the ad request, so native ads are requested on both the cancel and
        // the watch paths.
        CloseDialog();
        AdsManager.getInstance().ShowReward("ad_lucky_chance_reward");
    }


    void CloseDialog()
    {
        this.gameObject.SetActive(false);
        StagePassManager.Instance.SetIsShowingDialog(false);
        StagePassManager.Instance.ShowNativeAds();
    }
}
