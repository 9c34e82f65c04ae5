using UnityEngine;

/// <summary>
/// The stages page; the chosen stage is static so it survives the load of the game scene.
/// </summary>
public class StagesTable : MonoBehaviour
{
    public static int currentStageID;
}
