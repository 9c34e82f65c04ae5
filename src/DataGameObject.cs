/*
 * Defines an enum of rule kinds and a mission/stage/lock value struct.
 */
using UnityEngine;
using UnityEngine.UI;


public enum SpecialRuleType
{
    /// <summary>
    /// Later members number on from zero: SingleDirection 1, Multiple 2, InOrder 3.
    /// </summary>
    Tradition = 0,
    SingleDirection,
    Multiple,
    InOrder
}

public struct StageIdData
{
    public int missionId;
    public int stageId;
    public bool isLocked;
}
