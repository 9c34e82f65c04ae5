/*
 * Checks the game rules that the play tests depend on, each test starting from the fresh game that
 * GameTest sets up. Some tests read stage data and the save directly through StagePass,
 * GetNextStage and SetVip. Others drive scenes with Open and Run, then read the LineNumber text,
 * isSuccessful or Usage. Two tests write a chapter11 folder of stage files under the build's
 * Resources and delete it in finally, so no later test loads those files. The second of them
 * restarts the game so that its file is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The rules that the jobs rest on: stage files, the save, the line rules and the game's own counters.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StageFilesGiveDotsLinesRulesAndAnswer()
    {
        // Stage 1-2 holds the one-way line: its second line runs from dot 1 to dot 2 with
        // direction 1, and its answer is 0 1 2 3 0.
        var oneWay = GameDataManager.gameData.FindGameStageData(1, 2);
        Assert.Equal(4, oneWay.Points.Count);
        Assert.Equal((270, 270), (oneWay.Points[2].x, oneWay.Points[2].y));
        Assert.False(oneWay.Lines[0].IsSpecial());
        Assert.Equal((1, 2, 1), (oneWay.Lines[1].first, oneWay.Lines[1].second, oneWay.Lines[1].direction));
        Assert.Equal(new[] { 0, 1, 2, 3, 0 }, oneWay.Answer);
        // Stage 1-3's first line must be drawn twice, and stage 2-1's second line carries order
        // number 2; the scene tests below rely on both.
        Assert.Equal(2, GameDataManager.gameData.FindGameStageData(1, 3).Lines[0].repeatCount);
        Assert.Equal(2, GameDataManager.gameData.FindGameStageData(2, 1).Lines[1].orderNumber);
    }

    [Fact]
    public void AStageFileWithFewerPartsIsPassedOver()
    {
        // Mission 11 exists only while this folder does, and loadGameData is called directly so
        // the folder is read without a restart.
        var dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Stages", "chapter11");
        Directory.CreateDirectory(dir);
        try
        {
            // a.txt has four colon-separated parts and b.txt has five. The single stage left has
            // the answer 1 0, which is b.txt's last part, so the four-part file is the one
            // skipped.
            File.WriteAllText(Path.Combine(dir, "a.txt"), "11,1,0:x:0 0 0,90 0 0:0 1 0\n");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "11,2,0:x:0 0 0,90 0 0:0 1 0:1 0\n");
            var mission = DataManager.getInstance().loadGameData().FindGameMissionData(11);
            var stage = Assert.Single(mission.GetGameStagesData());
            Assert.Equal(1, stage.ID);
            Assert.Equal(new[] { 1, 0 }, stage.Answer);
        }
        finally { Directory.Delete(dir, true); }
    }

    /// <summary>
    /// A save holding only mission 1 and its first stage is written and reloaded. Start-up must add
    /// the missing stages and missions, each locked, while 1-1 stays open.
    /// </summary>
    [Fact]
    public void AnOldSaveGainsNewMissionsAndStagesLockedAtStartUp()
    {
        var missions = GameDataManager.gameData.GetGameMissionsData();
        var first = new GameDataManager.GameMissionData();
        first.SetId(1);
        first.GetGameStagesData().Add(missions[0].GetGameStagesData()[0]);
        PlayerDataManager.InitDefaultPlayerData(new List<GameDataManager.GameMissionData> { first });
        PlayerDataManager.SavePlayerDataToFile(Save);
        Restart();

        Assert.True(Save.FindPlayerStageData(1, 3).IsLock());
        Assert.True(Save.FindPlayerMissionData(3).IsLock());
        Assert.True(Save.FindPlayerStageData(3, 1).IsLock());
        Assert.False(Save.FindPlayerStageData(1, 1).IsLock());
        // Once start-up has merged the missions, a second update finds nothing to add and returns
        // false.
        Assert.False(Save.UpdatePlayerMissionData(GameDataManager.gameData.GetGameMissionsData()));
    }

    [Fact]
    public void StagePassCreditsTheStarGainAndOpensTheNextStageOrMission()
    {
        // Coins grow by the gain over the best result. One star gives 1, the same star again adds
        // 0, and then 3 stars add 2, for a total of 3. The first pass of 1-1 opens only 1-2.
        Save.StagePass(1, 1, 1);
        Save.StagePass(1, 1, 1);
        Assert.Equal(1, Save.GetCoinPoints());
        Save.StagePass(1, 1, 3);
        Assert.Equal(3, Save.GetCoinPoints());
        Assert.False(Save.FindPlayerStageData(1, 2).IsLock());
        Assert.True(Save.FindPlayerStageData(1, 3).IsLock());

        // A fresh default save makes mission 2's rule traceable: it stays locked until 1-1, 1-2
        // and 1-3 each have a pass, and opening it unlocks only stage 2-1.
        var data = GameDataManager.gameData.GetGameMissionsData();
        PlayerDataManager.InitDefaultPlayerData(data);
        Save.StagePass(1, 3, 1);
        Assert.True(Save.FindPlayerMissionData(2).IsLock());
        // The flag is cleared here, so the final assertion shows that it was set again by the
        // later passes.
        MissionsTable.shownUnlockDialog = false;
        Save.StagePass(1, 1, 1);
        Save.StagePass(1, 3, 1);
        Assert.True(Save.FindPlayerMissionData(2).IsLock());
        Save.StagePass(1, 2, 1);
        Save.StagePass(1, 3, 1);
        Assert.False(Save.FindPlayerMissionData(2).IsLock());
        Assert.False(Save.FindPlayerStageData(2, 1).IsLock());
        Assert.True(Save.FindPlayerStageData(2, 2).IsLock());
        Assert.Equal(2, Save.GetNewUnlockedMissionId());
        Assert.True(MissionsTable.shownUnlockDialog);
    }

    [Fact]
    public void NextStageCrossesMissionsUntilTheGameEndsAndVipPassesEveryLock()
    {
        // After a mission's last stage, the next stage is the first stage of the next mission,
        // reported as locked. After 3-1 there is none, which is given as -1, -1.
        var next = Save.GetNextStage(1, 3);
        Assert.Equal((2, 1, true), (next.missionId, next.stageId, next.isLocked));
        next = Save.GetNextStage(3, 1);
        Assert.Equal((-1, -1, true), (next.missionId, next.stageId, next.isLocked));

        // VIP makes the locks checked here read as open without any stage being passed.
        Save.SetVip(true);
        Assert.False(Save.FindPlayerMissionData(3).IsLock());
        Assert.False(Save.FindPlayerStageData(3, 1).IsLock());
        Assert.False(Save.GetNextStage(1, 3).isLocked);
    }

    [Fact]
    public void TheNextButtonAfterAMissionsLastStageOpensTheMissionsPageAndReplayKeepsANextStage()
    {
        // Stage 1-1 is passed with 0 1 2 0, and Next leads to 1-2, where a guide opens. Replay
        // after passing 1-2 keeps the same stage and records the replay usage key.
        Open(1, 1);
        Run("drag 0 1 2 0", "wait 1.5", "click NextButton",
            "click GuideOkButton", "drag 0 1 2 3 0", "wait 1.5", "click ReplayButton");
        Assert.Equal("1-2", TextOf("StageName"));
        Assert.Contains(UsageKeys.GAME_STAGE_PASSED_DIALOG_REPLAY_CLICKED, Usage);
        // Stage 1-3 is passed with 0 1 2 0 1, and Next after mission 1's last stage leaves for
        // MissionsScene.
        Run("click GuideOkButton", "drag 0 1 2 3 0", "wait 1.5", "click NextButton",
            "click GuideOkButton", "drag 0 1 2 0 1", "wait 1.5", "click NextButton");
        Assert.Equal("MissionsScene", Scene);
    }

    [Fact]
    public void ASegmentOutsideTheAnswerOrDrawnTwiceIsRefused()
    {
        Open(2, 2);
        // The segment from 0 to 2 is not in the answer, so nothing counts. In 0 1 0, the way back
        // over the same pair counts nothing, which leaves 1.
        Run("drag 0 2");
        Assert.Equal("0 Line", TextOf("LineNumber"));
        Run("click ReplayButton", "drag 0 1 0");
        Assert.Equal("1 Line", TextOf("LineNumber"));
    }

    [Fact]
    public void AOneWayLineIsDrawnOnlyItsWayAndOnlyOnce()
    {
        Open(1, 2);
        // Drawn against its direction, 2 to 1 counts nothing, while the answer path passes the
        // stage.
        Run("drag 2 1");
        Assert.Equal("0 Line", TextOf("LineNumber"));
        Run("click ReplayButton", "drag 0 1 2 3 0");
        Assert.True(DrawLineManager.Instance.isSuccessful);

        var dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Stages", "chapter11");
        Directory.CreateDirectory(dir);
        try
        {
            // The stage has four dots, four line entries and answer 3 2 0 1 2. The drag 0 1 2 0 1
            // makes four segments but the counter stops at 3, so one pass counts nothing; by the
            // test's rule that is the second pass over 0 to 1.
            File.WriteAllText(Path.Combine(dir, "a.txt"), "11,1,0:x:90 90 0,270 90 0,180 270 0,180 360 0:0 1 1 2 2,1 2 0,2 0 0,2 3 0:3 2 0 1 2\n");
            Restart();
            Open(11, 1);
            Run("drag 0 1 2 0 1");
            Assert.Equal("3 Line", TextOf("LineNumber"));
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void ANumberedLineIsDrawnOnlyAtItsPlace()
    {
        Open(2, 1);
        // Drawing 1 to 2 first counts nothing, and the drag 2 3 0 1 2 counts only 3 of its 4
        // segments. The answer 0 1 2 3 0, with 1 to 2 as its second segment, passes the stage.
        Run("drag 1 2");
        Assert.Equal("0 Line", TextOf("LineNumber"));
        Run("click ReplayButton", "drag 2 3 0 1 2");
        Assert.Equal("3 Line", TextOf("LineNumber"));
        Run("click ReplayButton", "drag 0 1 2 3 0");
        Assert.True(DrawLineManager.Instance.isSuccessful);
    }

    [Fact]
    public void ALineDrawnSeveralTimesNeedsItsCountAndNoMoreAndUndoGivesOneBack()
    {
        Open(1, 3);
        // The line from 0 to 1 counts at most twice, so 0 1 0 1 counts 2 of its 3 segments. Prev
        // removes one line, and 1 0 1 then brings the count back to 2.
        Run("drag 0 1 0 1");
        Assert.Equal("2 Line", TextOf("LineNumber"));
        Run("click PrevButton");
        Assert.Equal("1 Line", TextOf("LineNumber"));
        Run("drag 1 0 1");
        Assert.Equal("2 Line", TextOf("LineNumber"));

        // 0 1 2 0 is one pass short over 0 to 1. A later drag from 0 to 1 continues the same path
        // and completes the stage.
        Run("click ReplayButton", "drag 0 1 2 0");
        Assert.False(DrawLineManager.Instance.isSuccessful);
        Run("drag 0 1");
        Assert.True(DrawLineManager.Instance.isSuccessful);
    }

    [Fact]
    public void GuideTypeFollowsTheFirstStageOfEachRule()
    {
        var manager = GameManager.Instance;
        // The guide types are 4 for 1-1, 3 for 1-2, 1 for 1-3 and 2 for 2-1. These are the first
        // stages of the plain, one-way, repeated and numbered rules, and 0 means no guide.
        var types = new[] { (1, 1), (1, 2), (1, 3), (2, 1), (2, 2), (3, 1) }.Select(s => manager.ShowGuidType(s.Item1, s.Item2));
        Assert.Equal(new[] { 4, 3, 1, 2, 0, 0 }, types);
    }

    [Fact]
    public void HintAdButtonIsOfferedOncePerStageAttempt()
    {
        Open(1, 1);
        // Within one attempt, only the first hint dialog offers the ad button.
        Run("click LookAHintButton");
        Assert.NotNull(Find("WatchAdsButton"));
        Run("click HintCancelButton", "click LookAHintButton");
        Assert.Null(Find("WatchAdsButton"));
        Run("click HintCancelButton");

        // NewStagePassed allows the button again. A lucky chance followed by stage name 1-1 blocks
        // it, and a different name, 1-2, allows it again.
        var manager = GameManager.Instance;
        manager.NewStagePassed();
        Assert.True(manager.ShouldShowAdButtonInHintDialog());
        manager.NewLuckyChanceInHintShowTime();
        manager.NewHintDialogShowStageName("1-1");
        Assert.False(manager.ShouldShowAdButtonInHintDialog());
        manager.NewHintDialogShowStageName("1-2");
        Assert.True(manager.ShouldShowAdButtonInHintDialog());
    }

    [Fact]
    public void DailySignInWrapsFromSevenToOne()
    {
        // Signing in at count 7 wraps the count to 1, not 8.
        Save.SetSignedTimes(7);
        Run("click DailyPrizeButton", "click YesButton");
        Assert.Equal(1, Save.GetSignedTimes());
    }
}
