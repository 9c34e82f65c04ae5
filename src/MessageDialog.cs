/*
 * Runs an exit-game confirmation. Show darkens the screen with the BlackArea image, reveals the
 * dialog, wires the three buttons and sets a fixed title and message. Yes plays a click and quits
 * the application. No, the close button and the Escape key each play the return sound, then hide
 * the overlay and the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageDialog : MonoBehaviour
{
    public GameObject noButton;
    public GameObject yesButton;
    public GameObject exitButton;
    public GameObject message;
    public GameObject title;

    void Update()
    {
	    // The background image's enabled flag serves as the open state, so Escape closes the
	    // dialog only while it is shown.
	    if (gameObject.GetComponent<Image>().enabled)
	    {
		    if (Input.GetKeyDown (KeyCode.Escape))
		    {
			    CloseDialog ();
		    }
	    }
    }

    public void Show()
    {
        var blackAreaImage = GameObject.Find("BlackArea").GetComponent<Image>();
        blackAreaImage.color = new Color32(255, 255, 255, 175);
        blackAreaImage.enabled = true;

        gameObject.GetComponent<Image>().enabled = true;
        noButton.SetActive(true);
        yesButton.SetActive(true);
        exitButton.SetActive(true);
        message.SetActive(true);
        title.SetActive(true);

        // Listeners of an earlier Show are dropped first, so each click acts once.
        noButton.GetComponent<Button>().onClick.RemoveAllListeners();
        yesButton.GetComponent<Button>().onClick.RemoveAllListeners();
        exitButton.GetComponent<Button>().onClick.RemoveAllListeners();
        noButton.GetComponent<Button>().onClick.AddListener(() => {
            OnNoButtonClick();
        });
        yesButton.GetComponent<Button>().onClick.AddListener(() => {
            OnYesButtonClick();
        });
        exitButton.GetComponent<Button>().onClick.AddListener(() => {
            OnExitButtonClick();
        });
        // The text is set on every Show, so the same dialog object always asks about exiting.
        title.GetComponent<Text>().text = "EXIT GAME";
        message.GetComponent<Text>().text = "Are you sure to exit the game?";
    }

    public void Hide()
    {
        gameObject.GetComponent<Image>().enabled = false;
        noButton.SetActive(false);
        yesButton.SetActive(false);
        exitButton.SetActive(false);
        message.SetActive(false);
        title.SetActive(false);
    }

    /// <summary>
    /// Starts hidden, so nothing appears until Show is called.
    /// </summary>
    public void Awake()
    {
        gameObject.GetComponent<Image>().enabled = false;
        noButton.SetActive(false);
        yesButton.SetActive(false);
        exitButton.SetActive(false);
        message.SetActive(false);
        title.SetActive(false);
    }

    private void OnNoButtonClick()
    {
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    private void OnExitButtonClick()
    {
        SoundController.Sound.ClickReturn();
        CloseDialog();
    }

    private void OnYesButtonClick()
    {
        SoundController.Sound.Click();
        // Application.Quit is ignored in the Unity editor, so there the dialog stays open after
        // Yes.
        Application.Quit();
    }

    /// <summary>
    /// Turns the overlay off without resetting its color; Show sets the color again each time.
    /// </summary>
    private void CloseDialog()
    {
        var blackAreaImage = GameObject.Find("BlackArea").GetComponent<Image>();
        blackAreaImage.enabled = false;

        Hide();
    }
}
