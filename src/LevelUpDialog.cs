/*
 * Announces a newly unlocked level. Show darkens the screen with the BlackArea image, reveals the
 * dialog, records a usage event and writes the unlocked level number into the tip. Each button
 * records its own event, plays a sound and closes the dialog. Closing hides the overlay and the
 * dialog and restarts the breathe animation on that level's object. For even level numbers it then
 * asks RateManager for the rate dialog, passing this object as all three listeners, whose
 * callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelUpDialog : MonoBehaviour, Ubase.Rate.IOnRateClickListener, Ubase.Rate.IOnCancelListener, Ubase.Rate.IOnStarClickListener
{
    public GameObject cancelButton;
    public GameObject okButton;
    public GameObject tip;
    public GameObject title;

    /// <summary>
    /// Set in Show. At 0, Show has not run, and CloseDialog skips both the animation and the rating
    /// prompt.
    /// </summary>
    private int newUnlockedMissionId = 0;

    public void Show()
    {
        var blackAreaImage = GameObject.Find("BlackArea").GetComponent<Image>();
        blackAreaImage.color = new Color32(255, 255, 255, 175);
        blackAreaImage.enabled = true;

        gameObject.GetComponent<Image>().enabled = true;
        cancelButton.SetActive(true);
        okButton.SetActive(true);
        tip.SetActive(true);
        title.SetActive(true);
        StatisticsManager.Instance.record(UsageKeys.MISSON_PAGE_LEVEL_UP_DIALOG_SHOWN);

        cancelButton.GetComponent<Button>().onClick.AddListener(() => {
            OnCancelButtonClick();
        });
        okButton.GetComponent<Button>().onClick.AddListener(() => {
            OnOKButtonClick();
        });

        newUnlockedMissionId = PlayerDataManager.playerData.GetNewUnlockedMissionId();
        // For example, id 4 gives "Level 4 is unlocked!".
        tip.GetComponent<Text>().text = "Level " + newUnlockedMissionId.ToString() + " is unlocked!";
    }

    public void Hide()
    {
        gameObject.GetComponent<Image>().enabled = false;
        cancelButton.SetActive(false);
        okButton.SetActive(false);
        tip.SetActive(false);
        title.SetActive(false);
    }

    /// <summary>
    /// Starts hidden, so nothing appears until Show is called.
    /// </summary>
    public void Awake()
    {
        gameObject.GetComponent<Image>().enabled = false;
        cancelButton.SetActive(false);
        okButton.SetActive(false);
        tip.SetActive(false);
        title.SetActive(false);
    }

	private void OnCancelButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.MISSON_PAGE_LEVEL_UP_DIALOG_CANCEL_CLICKED);
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

	private void OnOKButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.MISSON_PAGE_LEVEL_UP_DIALOG_OK_CLICKED);
        SoundController.Sound.Click();
        CloseDialog();
    }

    /// <summary>
    /// The overlay is disabled before Hide, and its color is left as Show set it.
    /// </summary>
    private void CloseDialog()
    {
        var blackAreaImage = GameObject.Find("BlackArea").GetComponent<Image>();
        blackAreaImage.enabled = false;

        Hide();

        //For LevelUp Animation
        if (newUnlockedMissionId > 0)
        {
            // Looks the object up by the id currently in player data, the same name
            // ShowLevelUpDialog used to stop its animator.
            var lastUnlockedStagePackObj = GameObject.Find("LEVEL " + PlayerDataManager.playerData.GetNewUnlockedMissionId());

            if (lastUnlockedStagePackObj)
            {
                lastUnlockedStagePackObj.GetComponent<Animator>().enabled = true;
                lastUnlockedStagePackObj.GetComponent<Animator>().Play("Mission Breathe Animation");
            }
        }
        //End
        if(newUnlockedMissionId > 0 && newUnlockedMissionId % 2 == 0)
        {
            // display rate dialog.
            RateManager.Instance.ShowRateDialog(this,this, this);
        }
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
