using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The missions page; shownUnlockDialog is set when a stage pass unlocks the next mission.
/// </summary>
public class MissionsTable : MonoBehaviour
{
    public static bool shownUnlockDialog;

    void Start()
    {
        // The claim is stored as local time ticks, so the day is compared in local time too.
        GameObject.Find("DailyPrizeButton").GetComponent<Button>().interactable =
            new DateTime(PlayerDataManager.playerData.GetLastSingedTime()).Date != DateTime.Now.Date;

        if (shownUnlockDialog)
        {
            shownUnlockDialog = false;
            // The same call as the coin animation's ShowLevelUpDialog event.
            GameObject.Find("AddCoinImage").SendMessage("ShowLevelUpDialog");
        }
    }
}
