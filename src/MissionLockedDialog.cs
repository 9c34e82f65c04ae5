/*
 * Tells the player that the wanted level is locked. Show reveals the dialog and builds its text
 * from TableMission.wantedMission, tinting the level name with the color GameManager returns for
 * that id. Start and Hide conceal every part. Unlike the other dialogs here, this one never
 * touches the BlackArea overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionLockedDialog : MonoBehaviour
{
    public GameObject playButton;
    public GameObject exitButton;
    public GameObject Title;
    public GameObject message;
    public GameObject buttonMessage;

    public void Start()
    {
        playButton.SetActive(false);
        exitButton.SetActive(false);
        Title.SetActive(false);
        message.SetActive(false);
        buttonMessage.SetActive(false);
    }

    public void Show()
    {
        gameObject.GetComponent<Image>().enabled = true;
        playButton.SetActive(true);
        exitButton.SetActive(true);
        Title.SetActive(true);
        message.SetActive(true);

        var missionColor = GameManager.Instance.GetMissionColorString(TableMission.wantedMission.ID);

        // Uses a rich-text color tag. For wanted id 5, the message names Level 5 and asks the
        // player to clear Level 4.
        message.GetComponent<Text>().text = "To play " + "<color=#" + missionColor + ">Level " + TableMission.wantedMission.ID.ToString() + "</color>" + ",you must clear the Level " + (TableMission.wantedMission.ID - 1).ToString();
        buttonMessage.SetActive(true);
        buttonMessage.GetComponent<Text>().text = "Chapter " + TableMission.wantedMission.ID + "\n Buy For x.xx$";
    }

    public void Hide()
    {
        gameObject.GetComponent<Image>().enabled = false;
        playButton.SetActive(false);
        exitButton.SetActive(false);
        Title.SetActive(false);
        message.SetActive(false);
        buttonMessage.SetActive(false);
    }
}
