using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The stage-pass scene's manager: it keeps whether the coin animation and a dialog are showing,
/// shows the grade native ad, and leads on from the passed stage.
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

    /// <summary>
    /// The next button: the stage after the one just passed, in the same mission; after a
    /// mission's last stage, the missions page.
    /// </summary>
    public void OnNextButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_STAGE_PASSED_DIALOG_NEXT_STAGE_CLICKED);
        SoundController.Sound.Click();
        StageIdData next = PlayerDataManager.playerData.GetNextStage(DrawLineManager.currentMissionId, DrawLineManager.currentStageId);
        if (next.missionId == DrawLineManager.currentMissionId)
        {
            DrawLineManager.Instance.ReturnFromStagePassScene(next.stageId);
            SceneManager.LoadScene("GameScene");
        }
        else
        {
            SceneManager.LoadScene("MissionsScene");
        }
    }

    public void OnReplayButtonClick()
    {
        StatisticsManager.Instance.record(UsageKeys.GAME_STAGE_PASSED_DIALOG_REPLAY_CLICKED);
        SoundController.Sound.Click();
        DrawLineManager.Instance.ReturnFromStagePassScene(DrawLineManager.currentStageId);
        SceneManager.LoadScene("GameScene");
    }
}
