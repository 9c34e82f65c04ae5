/*
 * Enlarges a mission selection button while it is selected and restores it when deselected, except
 * on the mission recorded as newly unlocked. The mission id comes from the GameObject name, not
 * from the ID field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Holoville.HOTween;

/// <summary>
/// Place this script on a Button (UI.Button) object that will be used as the mission selection
/// </summary>

[DisallowMultipleComponent]
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
[ExecuteInEditMode]
public class TableMission : MonoBehaviour, IDeselectHandler, ISelectHandler
{
    public int ID = -1;
    public Color missionColor = Color.white;

    [HideInInspector]
    public TableMission missionComponent;

    public static int selectedMissionID;
    public static TableMission wantedMission = null;

    public GameObject lockedImag;
    public GameObject starImag;
    public GameObject statusText;

    void Start()
    {
       InitMission();
    }

    void InitMission()
    {
        if (ID == -1)
            return;
    }

    public static int GetMissionId(TableMission mission)
    {
        return mission.ID;
    }

    /// <summary>
    /// The name must have the id as its second space-separated token, so "Mission 3" gives 3;
    /// otherwise the index or int.Parse throws. Any HOTween tween whose id is this transform's
    /// instance id is completed first, so it finishes before the manual change.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
       
        GameObject go = this.gameObject;
        string[] stringArray = this.gameObject.name.Split(' ');
        int missionId = int.Parse(stringArray[1]);
 
        if(PlayerDataManager.playerData.GetNewUnlockedMissionId() != missionId)
        {
            HOTween.Complete(go.transform.GetInstanceID());
            // Moves left and down by 4% of the rect size, then scales by 1.08. For example, a 200
            // by 100 button shifts 8 and 4 units.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x - go.GetComponent<RectTransform>().rect.width*0.04f, go.transform.localPosition.y - go.GetComponent<RectTransform>().rect.height*0.04f, 0);
            go.transform.localScale = go.transform.localScale * 1.08f;
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {

        GameObject go = this.gameObject;
        string[] stringArray = this.gameObject.name.Split(' ');
        int missionId = int.Parse(stringArray[1]);

        if(PlayerDataManager.playerData.GetNewUnlockedMissionId() != missionId)
        {
            HOTween.Complete(go.transform.GetInstanceID());
            // Reverses OnSelect by dividing the scale by 1.08 and shifting back by the same
            // amounts, since the rect size does not change with localScale.
            go.transform.localScale = go.transform.localScale / 1.08f;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x +  go.GetComponent<RectTransform>().rect.width * 0.04f, go.transform.localPosition.y + go.GetComponent<RectTransform>().rect.height*0.04f, 0);
        }
    }


}
