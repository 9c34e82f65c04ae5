using UnityEngine;

/// <summary>
/// The stage-pass scene's manager: it keeps whether the coin animation and a dialog are showing,
/// and shows the grade native ad.
/// </summary>
public class StagePassManager : MonoBehaviour
{
    private bool isShowAnimation = false;
    private bool isShowingDialog = false;

    private static StagePassManager _instance;
    public static StagePassManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void SetIsShowAnimation(bool isShowing)
    {
        isShowAnimation = isShowing;
    }

    public void SetIsShowingDialog(bool isShowing)
    {
        isShowingDialog = isShowing;
    }

    public void ShowNativeAds()
    {
        AdsManager.getInstance().ShowReward(AdsManager.AdGameGrade);
    }
}
