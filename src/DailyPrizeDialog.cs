/*
 * Shows and hides the daily prize dialog by switching its background image and child objects. The
 * ad button is offered only when the daily prize reward ad can show. When it cannot, the panel is
 * shortened by 50 units and the yes button raised by 60, and isResetSize records this so Hide can
 * reverse it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyPrizeDialog : MonoBehaviour
{
    public GameObject yesButton;
    public GameObject AdButton;
    public GameObject exitButton;
    public GameObject Title;
    public GameObject Coin;
    public GameObject Image;
    /// <summary>
    /// True while the shortened layout is applied; Hide undoes the change only in that case and
    /// then clears the flag.
    /// </summary>
    public bool isResetSize = false;
    public void Start()
    {
        yesButton.SetActive(false);
        exitButton.SetActive(false);
        AdButton.SetActive(false);
        Title.SetActive(false);
        Coin.SetActive(false);
        Image.SetActive(false);
    }

    public void Show()
    {
        gameObject.GetComponent<Image>().enabled = true;
        
        yesButton.SetActive(true);
        exitButton.SetActive(true);
        Title.SetActive(true);
        Coin.SetActive(true);
        Image.SetActive(true);

        AdsManager.Ads ad = AdsManager.getInstance().FindAds(AdsManager.AdDailyPrize);
        if(ad != null && ad.CanShow())
        {
            AdButton.SetActive(true);
        }
        else
        {
            AdButton.SetActive(false);
            // For example, a panel 400 tall becomes 350, and a yes button at y 0 moves to y 60.
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y - 50.0f);
            yesButton.transform.localPosition = new Vector3(yesButton.transform.localPosition.x, yesButton.transform.localPosition.y + 60.0f, yesButton.transform.localPosition.z);
            isResetSize = true;
        }
        
        // Recorded on every Show, whether or not the ad is ready.
        StatisticsManager.Instance.record(UsageKeys.HOME_PAGE_DAILY_PRIZE_DIALOG_SHOWN);
    }

    public void Hide()
    {
        gameObject.GetComponent<Image>().enabled = false;

        if(isResetSize)
        {
            // Exact inverse of the Show adjustment: adds back 50 in height and lowers the button
            // by 60.
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y + 50.0f);
            yesButton.transform.localPosition = new Vector3(yesButton.transform.localPosition.x, yesButton.transform.localPosition.y - 60.0f, yesButton.transform.localPosition.z);
            isResetSize = false;
        }

        yesButton.SetActive(false);
        exitButton.SetActive(false);
        AdButton.SetActive(false);
        Coin.SetActive(false);
        Title.SetActive(false);
        Image.SetActive(false);
    }
}
