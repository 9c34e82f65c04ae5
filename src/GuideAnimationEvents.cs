/*
 * Holds public no-argument steps for the guide animation. ResetStatus greys the three dots and
 * restores the default line sprite, each SetDot method tints one dot with the current mission's
 * colour, and SetMultipleLine switches to the half sprite. Only ResetStatus undoes a tint or the
 * sprite swap, so a replay needs it first.
 */
using UnityEngine;

public class GuideAnimationEvents : MonoBehaviour
{
    public GameObject dot0;
    public GameObject dot1;
    public GameObject dot2;

    public GameObject multipleLine;
    public Sprite multipleLineDefault;
    public Sprite multipleLineHalf;


    public void ResetStatus()
    {
        dot0.GetComponent<UnityEngine.UI.Image>().color = GameManager.Instance.GetSystemGrayColor();
        dot1.GetComponent<UnityEngine.UI.Image>().color = GameManager.Instance.GetSystemGrayColor();
        dot2.GetComponent<UnityEngine.UI.Image>().color = GameManager.Instance.GetSystemGrayColor();
        multipleLine.GetComponent<UnityEngine.UI.Image>().sprite = multipleLineDefault;
    }

    public void SetDot0Color()
    {
        dot0.GetComponent<UnityEngine.UI.Image>().color = GameManager.Instance.GetMissionColor(DrawLineManager.currentMissionId);
    }

    public void SetDot1Color()
    {
        dot1.GetComponent<UnityEngine.UI.Image>().color = GameManager.Instance.GetMissionColor(DrawLineManager.currentMissionId);
    }

    public void SetDot2Color()
    {
        dot2.GetComponent<UnityEngine.UI.Image>().color = GameManager.Instance.GetMissionColor(DrawLineManager.currentMissionId);
    }

    public void SetMultipleLine()
    {
        multipleLine.GetComponent<UnityEngine.UI.Image>().sprite = multipleLineHalf;
    }
}
