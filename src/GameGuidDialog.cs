/*
 * Explains a line rule to the player each time it is enabled. GameManager maps the current mission
 * and stage from DrawLineManager to a guide type, which picks the visible example object and the
 * tip text. Every guide graphic is tinted with the mission colour. Both buttons only log, play a
 * sound and close, which clears DrawLineManager's dialog flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameGuidDialog : MonoBehaviour
{

    public GameObject dialogObject;
    public GameObject cancelButton;
    public GameObject okButton;
    public GameObject tipText;
    public GameObject muiltyLine;
    public GameObject number;
    public GameObject inOrder;
    public GameObject guidDot;
    public GameObject firstDot;
    public GameObject guidLine;
    public GameObject guidLine1;
    public GameObject guidLine2;
    public GameObject guidePanel;
    /// <summary>
    /// Guide type read in OnEnable. Cases 1 to 4 are handled; any other value leaves the visibility
    /// and text from the previous showing.
    /// </summary>
    public int guidType;

    // Use this for initialization
    void Start()
    {
        cancelButton.GetComponent<Button>().onClick.AddListener(() => { OnCancelButtonClick(); });
        okButton.GetComponent<Button>().onClick.AddListener(() => { OnOKButtonClick(); });


    }

    void OnEnable()
    {
        // Read on each enable, so the guide matches the stage that is current when the dialog
        // opens.
        guidType = GameManager.Instance.ShowGuidType(DrawLineManager.currentMissionId, DrawLineManager.currentStageId);
        Color missionColor = GameManager.Instance.GetMissionColor(DrawLineManager.currentMissionId);
        guidDot.GetComponent<Image>().color = missionColor;
        guidLine.GetComponent<Image>().color = missionColor;
        guidLine1.GetComponent<Image>().color = missionColor;
        guidLine2.GetComponent<Image>().color = missionColor;
        switch (guidType)
        {
            case 1:
                muiltyLine.SetActive(true);
                number.SetActive(false);
                inOrder.SetActive(false);
                tipText.GetComponent<Text>().text = "This kind of line can pass two times.";
                // Only type 1 swaps the guide panel's animator controller, loaded from Resources
                // at "Animators/PanelMultiple". The other types keep whatever controller the panel
                // already has, including this one after a type 1 showing.
                RuntimeAnimatorController animator = (RuntimeAnimatorController)Resources.Load("Animators/PanelMultiple");
                guidePanel.GetComponent<Animator>().runtimeAnimatorController = animator;
                break;
            case 2:
                muiltyLine.SetActive(false);
                number.SetActive(true);
                inOrder.SetActive(false);
                tipText.GetComponent<Text>().text = "This kind of line should pass in order as the number.";
                break;
            case 3:
                muiltyLine.SetActive(false);
                number.SetActive(false);
                inOrder.SetActive(true);
                tipText.GetComponent<Text>().text = "This kind of line should pass with the direction.";
                break;
            // Type 4 hides all three examples and relies on the text alone.
            case 4:
                muiltyLine.SetActive(false);
                number.SetActive(false);
                inOrder.SetActive(false);
                tipText.GetComponent<Text>().text = "Draw all lines without repeat.";
                break;
        }

        StatisticsManager.Instance.record(UsageKeys.GAME_GUIDE_DIALOG_SHOWN);
    }
    void OnCancelButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_GUIDE_DIALOG_CANCEL_CLICKED);
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    void OnOKButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_GUIDE_DIALOG_OK_CLICKED);
        SoundController.Sound.Click();
        CloseDialog();
    }

    void CloseDialog()
    {
        this.gameObject.SetActive(false);
        DrawLineManager.Instance.SetIsShowingDialog(false);
    }
}
