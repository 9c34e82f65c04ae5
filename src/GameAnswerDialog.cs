/*
 * Offers to reveal the current puzzle's answer for coins. Each time it becomes active it logs a
 * showing. Its buttons either close it, or, when the player has at least
 * DrawLineManager.ANSWER_NEED_COIN coins, close it and ask DrawLineManager to show the answer.
 * Closing deactivates the object and clears DrawLineManager's dialog flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameAnswerDialog : MonoBehaviour
{

    public GameObject cancelButton;

    public GameObject viewAnswerButton;

    public GameObject tipText;

    // Use this for initialization
    void Start()
    {
        cancelButton.GetComponent<Button>().onClick.AddListener(() => { OnCancelButtonClick(); });
        viewAnswerButton.GetComponent<Button>().onClick.AddListener(() => { OnViewAnswerButtonClick(); });
    }

    void OnEnable()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_ANSWER_DIALOG_SHOWN);
    }

    void OnCancelButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_ANSWER_DIALOG_CANCEL_CLICKED);
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    void OnViewAnswerButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_ANSWER_DIALOG_USE_COIN_CLICKED);
        SoundController.Sound.ClickComfirm();
        int numCoin = PlayerDataManager.playerData.GetCoin();
        // The test is inclusive, so a balance exactly equal to the cost is enough; a shortfall
        // keeps the dialog open and shows a tip instead.
        if (numCoin >= DrawLineManager.ANSWER_NEED_COIN)
        {
            CloseDialog();
            DrawLineManager.Instance.ShowAnswer();
        }
        else
        {
            tipText.GetComponent<Text>().text = "Need more coin";
        }
    }

    void CloseDialog()
    {
        this.gameObject.SetActive(false);
        DrawLineManager.Instance.SetIsShowingDialog(false);
    }
}
