using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using com.ixnemex.business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, on a fresh engine and a fresh data folder, and
/// plays it with the example's commands; what the stand-ins print is kept in Printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("game").FullName;
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(printed);
        Engine.Reset();
        Application.dataPath = dir;
        AdsManager.adsManager = null;
        MissionsTable.shownUnlockDialog = false;
        bbase.ads().noFill = false;
        Usage.Clear();
        Play.Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(dir, true);
    }

    protected static List<string> Usage => bbase.usage().records;
    protected static PlayerDataManager.PlayerData Save => PlayerDataManager.playerData;
    protected string Printed => printed.ToString();

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Play.Run(line);
    }

    /// <summary>Opens the game scene of a stage, its mission unlocked, and closes the guide if it opens.</summary>
    protected static void Open(int mission, int stage)
    {
        Save.FindPlayerMissionData(mission).SetLock(false);
        Run("click LEVEL " + mission, "click STAGE " + stage);
        if (Find("GuideDialog") != null) Run("click GuideOkButton");
    }

    /// <summary>Starts the game again from the save in the same data folder.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        Play.Start();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    protected static int Points(string line) => Find(line).GetComponent<LineRenderer>().positionCount;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
