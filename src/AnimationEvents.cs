/*
 * Adjusts the player's coins and switches the BlackArea overlay image, which blocks clicks while
 * it is enabled. It also stops the animator of the newly unlocked level and opens the level-up
 * dialog.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
    void AddCoin(int num)
    {
        PlayerDataManager.playerData.SetCoin(PlayerDataManager.playerData.GetCoin() + num);
       AllowClick();
    }

    /// <summary>
    /// The num argument is overwritten: coins come from accumulated points at five points per coin,
    /// and the remainder is kept. For example, 23 points give 4 coins and leave 3 points.
    /// </summary>
    void AddCoinWithPoint(int num)
    {
        int totalCoinPoint = PlayerDataManager.playerData.GetCoinPoints();
        num = totalCoinPoint / 5;
        PlayerDataManager.playerData.SetCoin(PlayerDataManager.playerData.GetCoin() + num);
        PlayerDataManager.playerData.SetCoinPoints(totalCoinPoint % 5);
        StagePassManager.Instance.SetIsShowAnimation(false);
    }

    /// <summary>
    /// Enables the overlay fully transparent, so it catches clicks without darkening the screen.
    /// </summary>
    void DisallowClick()
    {
        var blackAreaImage = GameObject.Find("BlackArea").GetComponent<UnityEngine.UI.Image>();
        blackAreaImage.color = new Color(255, 255, 255, 0.0f);
        blackAreaImage.enabled = true;
    }

    /// <summary>
    /// Resets the tint to alpha 175 of 255, then disables the overlay so clicks pass through again.
    /// </summary>
    void AllowClick()
    {
        var blackAreaImage = GameObject.Find("BlackArea").GetComponent<UnityEngine.UI.Image>();
        blackAreaImage.color = new Color32(255, 255, 255, 175);
        blackAreaImage.enabled = false;
    }

    void ShowLevelUpDialog()
    {
        AllowClick();

        //For LevelUp Animation
        var lastUnlockedStagePackObj = GameObject.Find("LEVEL " + PlayerDataManager.playerData.GetNewUnlockedMissionId());

        if (lastUnlockedStagePackObj)
        {
            lastUnlockedStagePackObj.GetComponent<Animator>().enabled = false;
        }
        //End

        var lvUpDialog = GameObject.Find("LevelUpDialog").GetComponent<LevelUpDialog>();
        lvUpDialog.Show();
    }
}
