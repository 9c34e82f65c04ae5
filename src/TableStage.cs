using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Place this script on a Button (UI.Button) object that will be used as the stage selection
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(Button))]
public class TableStage : MonoBehaviour
{
    /// <summary>
    /// Stars of a stage; a stage starts at Zero and the stored integers are 0 to 3.
    /// </summary>
    public enum StarsNumber
    {
        Zero = 0,
        One,
        Two,
        Three
    }

    public int ID = -1;

    public static TableStage wantedStage = null;
}
