using UnityEngine;

/// <summary>
/// The missions page; shownUnlockDialog is set when a stage pass unlocks the next mission.
/// </summary>
public class MissionsTable : MonoBehaviour
{
    public static bool shownUnlockDialog;
}
