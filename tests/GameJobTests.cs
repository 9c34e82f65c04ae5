/*
 * Plays the game end to end through the shared test base. Each test drives scenes with Run's
 * command strings (clicks, drags over dot indices, waits in seconds, keys, animation events,
 * slider values, scene loads) or calls game singletons directly. It then checks objects found in
 * the scene, the player data in Save, and the Usage records and Printed log. Ad behaviour is read
 * from records shaped "ad <id> shown", "close", "click" and "load fail", the shapes the statistics
 * test shows StatisticsManager writing. Several tests build on the start-up state checked first:
 * only level 1 and stage 1-1 are open.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using com.ixnemex.business;
using Xunit;

/// <summary>One test for each job of the game (shared/JOBS.md 1 to 20), played as the example plays it.</summary>
public class GameJobTests : GameTest
{
    /// <summary>
    /// These are the ten ad placements; start-up expects every one already prefetched, so that
    /// CanShow is true.
    /// </summary>
    static readonly string[] Placements = {
        AdsManager.AdStagePass, AdsManager.AdGame2Stage, AdsManager.AdStage2Game, AdsManager.AdShareReturn, AdsManager.AdGame,
        AdsManager.AdGameGrade, AdsManager.AdHint, AdsManager.AdLuckyChance, AdsManager.AdDailyPrize, AdsManager.AdFreeCoin };

    static Color MissionColor(int id) => GameManager.Instance.GetMissionColor(id);
    /// <summary>
    /// Dots are named by their index in the stage, so DotColor(2) reads the SpriteRenderer colour
    /// of "Dot2". The drag commands use the same indices.
    /// </summary>
    static Color DotColor(int i) => Find("Dot" + i).GetComponent<SpriteRenderer>().color;

    [Fact]
    public void StartUpLoadsStagesMakesTheDefaultSaveAppliesSettingsAndPrefetchesAds()
    {
        // Missions come back ordered by id, and level 1 holds the three stages the later tests
        // play.
        Assert.Equal(new[] { 1, 2, 3 }, GameDataManager.gameData.GetGameMissionsData().Select(m => m.GetId()));
        Assert.Equal(3, GameDataManager.gameData.FindGameMissionData(1).GetGameStagesData().Count);
        Assert.False(Save.FindPlayerMissionData(1).IsLock());
        Assert.False(Save.FindPlayerStageData(1, 1).IsLock());
        Assert.True(Save.FindPlayerStageData(1, 2).IsLock());
        Assert.True(Save.FindPlayerMissionData(2).IsLock());
        Assert.True(File.Exists(Path.Combine(Application.dataPath, "playerdata.bin")));
        // Volumes are saved in percent and applied divided by 100, so the default music setting of
        // 50 gives 0.5.
        Assert.Equal(0.5f, Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0.8f, Find("Sound").GetComponent<AudioSource>().volume);
        Assert.All(Placements, name => Assert.True(AdsManager.getInstance().FindAds(name).CanShow()));

        // Changes made before Restart must come back from the saved file: 9 coins stay 9, silence
        // turns both controllers off, and a music volume of 20 is applied as 0.2.
        Save.GetPlayerSettingData().SetSilence(true);
        Save.GetPlayerSettingData().SetBgmVolume(20);
        Save.SetCoin(9);
        Restart();
        Assert.Equal(9, Save.GetCoin());
        Assert.False(SoundController.Sound.SoundIsOn());
        Assert.False(MusicController.Music.MusicIsOn());
        Assert.Equal(0.2f, Find("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void MissionsPageOpensStagesOrTheLockedDialogAndPressesButtons()
    {
        // Level 2 is still locked, so the click stays on the missions page and shows the lock
        // message, coloured with level 2's mission colour.
        Run("click LEVEL 2");
        Assert.Equal("MissionsScene", Scene);
        Assert.Equal("To play <color=#" + GameManager.Instance.GetMissionColorString(2) + ">Level 2</color>,you must clear the Level 1",
            TextOf("MissionLockedMessage"));
        Run("click PlayButton");
        Assert.Null(Find("MissionLockedMessage"));

        // Selecting a mission button scales it to 1.08 and moves its local x to -8; deselecting
        // restores scale 1 and x 0.
        Run("select LEVEL 1");
        Assert.Equal(1.08f, Find("LEVEL 1").transform.localScale.x, 3);
        Assert.Equal(-8f, Find("LEVEL 1").transform.localPosition.x, 3);
        Run("deselect LEVEL 1");
        Assert.Equal(1f, Find("LEVEL 1").transform.localScale.x, 3);
        Assert.Equal(0f, Find("LEVEL 1").transform.localPosition.x, 3);

        // On the missions page, Return records the page-cancel usage key; the exit dialog test
        // shows that it also opens the exit question.
        Run("click ReturnButton");
        Assert.Contains(UsageKeys.MISSION_PAGE_CANCEL_CLICKED, Usage);

        // Passing all three stages of level 1 unlocks level 2 and marks it as newly unlocked;
        // opening it clears the mark back to 0.
        Save.StagePass(1, 1, 1);
        Save.StagePass(1, 2, 1);
        Save.StagePass(1, 3, 1);
        Assert.Equal(2, Save.GetNewUnlockedMissionId());
        Run("click LEVEL 2");
        Assert.Equal("StagesScene", Scene);
        Assert.Equal(0, Save.GetNewUnlockedMissionId());
        // Level 2 has two stages, which is why passing 2-1 and 2-2 later unlocks level 3.
        Assert.NotNull(Find("STAGE 2"));
        Assert.Null(Find("STAGE 3"));
    }

    [Fact]
    public void StageButtonOpensTheGameWithTheInterstitialPastTheFirstStages()
    {
        // The first stage opens without the stage-to-game interstitial, and the click is recorded
        // under a key of mission_stage, here 1_1.
        Run("click LEVEL 1", "click STAGE 1");
        Assert.Equal("GameScene", Scene);
        Assert.Equal(1, StagesTable.currentStageID);
        Assert.Contains(UsageKeys.STAGE_PAGE_STAGE_BUTTON + "1_1 = " + UsageKeys.CLICKED, Usage);
        Assert.DoesNotContain("ad " + AdsManager.AdStage2GameID + " shown", Usage);

        // Waiting 61 seconds clears the one-interstitial-a-minute gap shown in the ads test, so
        // entering stage 1-2 can show the interstitial.
        Run("click ReturnButton", "wait 61", "click STAGE 2");
        Assert.Equal("GameScene", Scene);
        Assert.Equal("1-2", TextOf("StageName"));
        Assert.Contains("ad " + AdsManager.AdStage2GameID + " shown", Usage);

        // Return goes from the game back to the stage page, and a second Return goes on to the
        // missions page.
        Run("click ReturnButton", "click ReturnButton");
        Assert.Equal("MissionsScene", Scene);
    }

    [Fact]
    public void DrawingTheAnswerPassesTheStage()
    {
        Open(1, 1);
        // Positions are compared as strings, so only their two-decimal form must match and float
        // noise below that is ignored.
        Assert.Equal(new Vector3(-1.08f, 1.32f, 0).ToString(), Find("Dot0").transform.position.ToString());
        // Dragging from dot 0 to 1 to 2 and back to 0 closes the stage's triangle, which is its
        // answer. The stage passes with one star, opens 1-2, gives 1 coin point and records the
        // pass time.
        Run("drag 0 1 2 0");
        Assert.True(DrawLineManager.Instance.isSuccessful);
        Assert.Equal(TableStage.StarsNumber.One, Save.FindPlayerStageData(1, 1).GetStarsLevel());
        Assert.False(Save.FindPlayerStageData(1, 2).IsLock());
        Assert.Equal(1, Save.GetCoinPoints());
        Assert.Contains(Usage, r => r.StartsWith(UsageKeys.GAME_STAGE_PASSED_TIME + "1_1 = "));

        // The pass page loads after 1.5 seconds and shows the stage-pass interstitial; Next then
        // plays the following stage, 1-2.
        Run("wait 1.5");
        Assert.Equal("StagePassScene", Scene);
        Assert.Contains("ad " + AdsManager.AdStagePassID + " shown", Usage);
        Run("click NextButton");
        Assert.Equal("1-2", TextOf("StageName"));
        Assert.Contains(UsageKeys.GAME_SHOWN + "1_2", Usage);

        // GameScene takes its stage from StagesTable.currentStageID, so setting it to 4 before
        // reloading is reported as 1_4.
        StagesTable.currentStageID = 4;
        Run("scene GameScene");
        Assert.Contains(UsageKeys.GAME_SHOWN + "1_4", Usage);
    }

    [Fact]
    public void UndoAndReplayInNormalHintAndAnswerModes()
    {
        Open(1, 1);
        // Undoing the last of three dots leaves two line points and turns dot 2 back to the system
        // grey; Replay then clears all points.
        Run("drag 0 1 2", "click PrevButton");
        Assert.Equal(2, Points("UserDrawLine"));
        Assert.Equal(GameManager.Instance.GetSystemGrayColor(), DotColor(2));
        Run("click ReplayButton");
        Assert.Equal(0, Points("UserDrawLine"));
        Assert.Equal("0 Line", TextOf("LineNumber"));

        // Four coins cover a hint at 1 coin and then the answer at 3.
        Save.SetCoin(4);
        // In hint mode, Replay keeps dot 0, the hint's start, in the mission colour, and undoing
        // past the first line keeps the start tag shown.
        Run("click LookAHintButton", "click ViewHintButton", "drag 0 1", "click ReplayButton");
        Assert.Equal("0 Line", TextOf("LineNumber"));
        Assert.Equal(MissionColor(1), DotColor(0));
        Run("drag 0 1", "click PrevButton", "click PrevButton");
        Assert.Equal("0 Line", TextOf("LineNumber"));
        Assert.True(Find("StartTagSprite").activeSelf);

        // In answer mode, one line stays counted after both undo and Replay, and both buttons turn
        // non-interactive.
        Run("click LookAnswerButton", "click ViewAnswerButton", "drag 0 1", "click PrevButton", "click ReplayButton");
        Assert.Equal("1 Line", TextOf("LineNumber"));
        Assert.False(Find("PrevButton").GetComponent<Button>().interactable);
        Assert.False(Find("ReplayButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void HintCostsACoinOrComesFromTheRewardAd()
    {
        Open(1, 1);
        // Here the hint dialog offers the reward ad. Closing that ad turns on hint mode and
        // restarts the drawing, with dot 0 coloured and dot 2 grey again.
        Run("drag 1 2", "click LookAHintButton");
        Assert.True(Find("WatchAdsButton").activeSelf);
        Run("click WatchAdsButton");
        Assert.Contains("ad " + AdsManager.AdHintID + " close", Usage);
        Assert.True(DrawLineManager.Instance.isHintMode);
        Assert.Equal(MissionColor(1), DotColor(0));
        Assert.Equal(GameManager.Instance.GetSystemGrayColor(), DotColor(2));
        Run("drag 0 1");
        // A second close callback from the hint ad must not restart the drawing, so the two points
        // of the 0 to 1 line stay.
        new AdsShowInterfaceImplementer(AdsManager.AdHint).onAdsClose();
        Assert.Equal(2, Points("UserDrawLine"));

        // Once the reward ad is used its button is gone, and without coins the dialog asks for
        // more. One coin then buys the hint, the dialog closes and the start tag sits on dot 0.
        Run("click ReplayButton", "click LookAHintButton", "click ViewHintButton");
        Assert.Null(Find("WatchAdsButton"));
        Assert.Equal("Need more coin", TextOf("HintTipText"));
        Save.SetCoin(1);
        Run("click ViewHintButton");
        Assert.Equal(0, Save.GetCoin());
        Assert.Null(Find("HintDialog"));
        Assert.Equal(MissionColor(1), DotColor(0));
        Assert.Equal(Find("Dot0").transform.position.ToString(), Find("StartTagSprite").transform.position.ToString());
    }

    [Fact]
    public void AnswerCostsThreeCoinsAndTakesOnlyTheNextAnswerDot()
    {
        Open(1, 1);
        // Two coins are one short of the answer's price of three; three coins are spent down to
        // zero.
        Save.SetCoin(2);
        Run("click LookAnswerButton", "click ViewAnswerButton");
        Assert.Equal("Need more coin", TextOf("AnswerTipText"));

        Save.SetCoin(3);
        Run("click ViewAnswerButton");
        Assert.Equal(0, Save.GetCoin());
        Assert.True(DrawLineManager.Instance.isAnswerMode);
        // A lone dot and a drag from 0 to 2 draw nothing. Only the next answer dot, dot 1, where
        // the marker sits, can start the line.
        Run("drag 1", "drag 0 2");
        Assert.Equal("0 Line", TextOf("LineNumber"));
        Assert.Equal(Find("Dot1").transform.position.ToString(), Find("AnswerDotSprite").transform.position.ToString());
        // Going from dot 1 through 2 and back to 0 finishes the triangle, and an answered stage
        // still earns one star.
        Run("drag 1 2 0");
        Assert.True(DrawLineManager.Instance.isSuccessful);
        Assert.Equal(TableStage.StarsNumber.One, Save.FindPlayerStageData(1, 1).GetStarsLevel());
    }

    [Fact]
    public void GuideDialogFollowsTheStageAndItsAnimationColoursTheDots()
    {
        Run("click LEVEL 1", "click STAGE 1");
        // Each stage's guide dialog has its own tip: stage 1 gives the basic rule, stage 3 lines
        // that can be passed twice, and stage 2 one-way lines.
        Assert.Equal("Draw all lines without repeat.", TextOf("GuideTipText"));
        // These commands fire the guide animation's events on GuidePanel. They colour guide dots
        // in the mission colour and swap the multiple-line sprite to its half form, and
        // ResetStatus returns the dots to grey.
        Run("event GuidePanel SetDot0Color", "event GuidePanel SetDot2Color");
        Assert.Equal(MissionColor(1), Find("GuideDot0").GetComponent<Image>().color);
        Assert.Equal(MissionColor(1), Find("GuideDot2").GetComponent<Image>().color);
        Run("event GuidePanel SetMultipleLine");
        Assert.Equal("multiple line half", Find("GuideMultiple").GetComponent<Image>().sprite.name);
        Run("event GuidePanel ResetStatus");
        Assert.Equal(GameManager.Instance.GetSystemGrayColor(), Find("GuideDot0").GetComponent<Image>().color);
        Run("click GuideOkButton");
        Assert.Null(Find("GuideDialog"));
        Assert.Contains(UsageKeys.GAME_GUIDE_DIALOG_OK_CLICKED, Usage);

        Run("click ReturnButton", "click STAGE 3");
        Assert.Equal("This kind of line can pass two times.", TextOf("GuideTipText"));
        Run("click GuideCancelButton");
        Assert.Null(Find("GuideDialog"));
        Run("click ReturnButton", "click STAGE 2");
        Assert.Equal("This kind of line should pass with the direction.", TextOf("GuideTipText"));
    }

    [Fact]
    public void PauseDialogSwitchesSoundRatesGoesHomeAndEscapeTogglesIt()
    {
        Open(1, 1);
        Run("click SettingButton");
        // The label names what the button will do: with sound on it reads SOUND OFF. After the
        // click, both sound and music are off and silence is saved.
        Assert.Equal("SOUND OFF", TextOf("SoundStatus"));
        Run("click SoundButton");
        Assert.Null(Find("PauseDialog"));
        Assert.False(SoundController.Sound.SoundIsOn());
        Assert.False(MusicController.Music.MusicIsOn());
        Assert.True(Save.GetPlayerSettingData().IsSlience());

        // Escape opens the pause dialog when it is closed and closes it when it is open.
        Run("key escape");
        Assert.NotNull(Find("PauseDialog"));
        Assert.Equal("SOUND ON", TextOf("SoundStatus"));
        Run("key escape");
        Assert.Null(Find("PauseDialog"));
        Run("click SettingButton", "click ContinueButton");
        Assert.Null(Find("PauseDialog"));

        // RateButton shows the rating prompt; pressing later dismisses it before the next dialog
        // opens.
        Run("click SettingButton", "click RateButton");
        Assert.True(bbase.rate().showing);
        bbase.rate().Press("later");

        // Home leaves the game for the stage page and shows the game-to-stage interstitial.
        Run("click SettingButton", "click HomeButton");
        Assert.Equal("StagesScene", Scene);
        Assert.Contains("ad " + AdsManager.AdGame2StageID + " shown", Usage);
    }

    [Fact]
    public void DailyPrizeSignsInWithOrWithoutTheRewardAd()
    {
        // The dialog blocks the page with BlackArea and offers AdButton while the daily-prize ad
        // can show.
        Run("click DailyPrizeButton");
        Assert.True(Find("BlackArea").GetComponent<Image>().enabled);
        Assert.NotNull(Find("AdButton"));
        // Signing with Yes counts one sign-in, stamps the time, plays the AddCoin animation and
        // disables the button for the rest of the day.
        Run("click YesButton");
        Assert.Equal(1, Save.GetSignedTimes());
        Assert.True(Save.GetLastSingedTime() > 0);
        Assert.Contains("AddCoin Animation plays on AddCoinImage", Printed);
        Assert.False(Find("DailyPrizeButton").GetComponent<Button>().interactable);
        Assert.Null(Find("YesButton"));
        Assert.False(Find("BlackArea").GetComponent<Image>().enabled);

        Run("scene MissionsScene", "click DailyPrizeButton");
        Assert.Contains("DailyPrizeButton is not interactable", Printed);

        // Moving the last sign-in back a day opens signing again; signing through the ad plays the
        // AddCoin2 animation instead.
        Save.SetLastSingedTime(DateTime.Now.AddDays(-1).Ticks);
        Run("scene MissionsScene", "click DailyPrizeButton", "click AdButton");
        Assert.Equal(2, Save.GetSignedTimes());
        Assert.Contains("AddCoin2 Animation plays on AddCoinImage", Printed);

        // Without a loaded ad, the dialog drops AdButton and shrinks from 360 to 310 high. Exit
        // restores 360, leaves the placement showable again and signs nothing, so the count stays
        // at 2.
        Save.SetLastSingedTime(0);
        Run("scene MissionsScene");
        AdsManager.getInstance().FindAds(AdsManager.AdDailyPrize).SetCanShow(false);
        Run("click DailyPrizeButton");
        Assert.Null(Find("AdButton"));
        Assert.Equal(310f, Find("DailyPrizeDialog").GetComponent<RectTransform>().sizeDelta.y);
        Run("click ExitButton");
        Assert.Equal(360f, Find("DailyPrizeDialog").GetComponent<RectTransform>().sizeDelta.y);
        Assert.True(AdsManager.getInstance().FindAds(AdsManager.AdDailyPrize).CanShow());
        Assert.Equal(2, Save.GetSignedTimes());
    }

    [Fact]
    public void CoinAnimationEventsAddCoinsAndBlockClicks()
    {
        // Coin animation events act on the save directly: AddCoin 2 adds two coins and updates the
        // label.
        Run("event AddCoinImage AddCoin 2");
        Assert.Equal(2, Save.GetCoin());
        Assert.Equal("2", TextOf("CoinLabel"));
        // DisallowClick enables a fully transparent BlackArea, with alpha 0, so clicks are caught
        // without dimming; AllowClick disables it.
        Run("event AddCoinImage DisallowClick");
        Assert.True(Find("BlackArea").GetComponent<Image>().enabled);
        Assert.Equal(0f, Find("BlackArea").GetComponent<Image>().color.a);
        Run("event AddCoinImage AllowClick");
        Assert.False(Find("BlackArea").GetComponent<Image>().enabled);

        // AddCoinWithPoint turns coin points into coins: starting from 12 points and 2 coins, it
        // ends at 4 coins and 2 points.
        Save.SetCoinPoints(12);
        Run("scene StagePassScene", "event AddCoinImage AddCoinWithPoint 1");
        Assert.Equal(4, Save.GetCoin());
        Assert.Equal(2, Save.GetCoinPoints());
    }

    [Fact]
    public void LevelUpDialogTellsTheUnlockAndAsksForARatingOnEvenLevels()
    {
        // Passing level 1 makes the next missions page announce level 2 and keep its button's
        // Animator off until OK is pressed.
        Save.StagePass(1, 1, 1);
        Save.StagePass(1, 2, 1);
        Save.StagePass(1, 3, 1);
        Run("scene MissionsScene");
        Assert.Equal("Level 2 is unlocked!", TextOf("LevelUpTip"));
        Assert.False(Find("LEVEL 2").GetComponent<Animator>().enabled);
        // OK starts the breathe animation on LEVEL 2 and, since level 2 is even, asks for a
        // rating.
        Run("click LevelUpOkButton");
        Assert.Contains(UsageKeys.MISSON_PAGE_LEVEL_UP_DIALOG_OK_CLICKED, Usage);
        Assert.Null(Find("LevelUpTip"));
        Assert.True(Find("LEVEL 2").GetComponent<Animator>().enabled);
        Assert.Contains("Mission Breathe Animation plays on LEVEL 2", Printed);
        Assert.True(bbase.rate().showing);
        bbase.rate().Press("cancel");

        // The tip appears once: reloading the page after OK shows nothing.
        Run("scene MissionsScene");
        Assert.Null(Find("LevelUpTip"));
        Save.StagePass(2, 1, 1);
        Save.StagePass(2, 2, 1);
        Run("scene MissionsScene");
        Assert.Equal("Level 3 is unlocked!", TextOf("LevelUpTip"));
        // Level 3 is odd, so dismissing its tip asks for no rating.
        Run("click LevelUpCancelButton");
        Assert.Contains(UsageKeys.MISSON_PAGE_LEVEL_UP_DIALOG_CANCEL_CLICKED, Usage);
        Assert.Null(Find("LevelUpTip"));
        Assert.False(bbase.rate().showing);
    }

    [Fact]
    public void ExitDialogClosesOnNoExitOrEscapeAndYesQuits()
    {
        Run("click ReturnButton");
        Assert.Equal("Are you sure to exit the game?", TextOf("MessageText"));
        // Escape, No and Exit each close the exit question without quitting. Only Yes sets quit,
        // and the quit line is printed exactly once.
        Run("key escape");
        Assert.Null(Find("MessageText"));
        Run("click ReturnButton", "click MessageNoButton");
        Assert.Null(Find("MessageText"));
        Run("click ReturnButton", "click MessageExitButton");
        Assert.Null(Find("MessageText"));
        Assert.False(Play.quit);
        Run("click ReturnButton", "click MessageYesButton");
        Assert.True(Play.quit);
        Assert.Single(Printed.Split('\n'), line => line.Trim() == "[game] quit");
    }

    [Fact]
    public void StoreButtonsAddTheirCoins()
    {
        // Buying through Button-1, Button-2 and Button-7 ends at 123 coins.
        Run("click StoreButton", "click Button-1", "click Button-2", "click Button-7");
        Assert.Equal(123, Save.GetCoin());
        Run("click ReturnButton");
        Assert.Equal("MissionsScene", Scene);
    }

    [Fact]
    public void SettingSlidersShowSetAndSaveTheVolumes()
    {
        Run("click SettingButton");
        Assert.Equal(0.5f, Find("MusicSlider").GetComponent<Slider>().value);
        // Slider values from 0 to 1 set the volumes directly and are saved in percent: 0.3 becomes
        // 30 and 0.6 becomes 60.
        Run("slider MusicSlider 0.3", "slider SoundSlider 0.6");
        Assert.Equal(0.3f, Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, Find("Sound").GetComponent<AudioSource>().volume);
        Assert.Equal(30, Save.GetPlayerSettingData().GetBgmVolume());
        Assert.Equal(60, Save.GetPlayerSettingData().GetEffectVolume());
        Run("click ReturnButton");
        Assert.Equal("MissionsScene", Scene);
    }

    [Fact]
    public void LuckyChanceAdPlaysTheCoinAnimationAndBothButtonsShowTheNativeAd()
    {
        // Reaching the pass page shows the lucky-chance dialog. Watching its reward ad closes the
        // dialog, plays the LuckyChance coin animation and then shows the game-grade native ad.
        Run("scene StagePassScene");
        Assert.Contains(UsageKeys.GAME_LUCKCHANCE_DIALOG_SHOWN, Usage);
        Run("click WatchAdButton");
        Assert.Contains("GAME/LUCKY_DIALOG/WATCHADS/CLICKED", Usage);
        Assert.Null(Find("LuckyChanceDialog"));
        Assert.Contains("ad " + AdsManager.AdLuckyChanceID + " close", Usage);
        Assert.Contains("AddCoin LuckyChance plays on AddCoinImage", Printed);
        Assert.Contains("ad " + AdsManager.AdGameGradeID + " shown", Usage);

        // The grade ad is fetched again so that cancelling, the other way out, can be seen to show
        // it too.
        Usage.Clear();
        AdsManager.getInstance().FetchAd(AdsManager.AdGameGrade);
        Run("scene StagePassScene", "click ChanceCancelButton");
        Assert.Null(Find("LuckyChanceDialog"));
        Assert.Contains("GAME/LUCKY_DIALOG/CANCEL/CLICKED", Usage);
        Assert.Contains("ad " + AdsManager.AdGameGradeID + " shown", Usage);
    }

    [Fact]
    public void AdsShowWhenLoadedAtMostOneInterstitialAMinuteAndRecordEveryCallback()
    {
        var ads = AdsManager.getInstance();
        // Straight after start-up nothing has loaded, so the first show records nothing; after a
        // second the ad shows and closes.
        ads.ShowInterstitial(AdsManager.AdStagePass);
        Assert.Empty(Usage);
        Run("wait 1");
        ads.ShowInterstitial(AdsManager.AdStagePass);
        Assert.Contains("ad " + AdsManager.AdStagePassID + " shown", Usage);
        Assert.Contains("ad " + AdsManager.AdStagePassID + " close", Usage);
        // A second interstitial within the minute is held back; after 61 seconds it shows.
        ads.ShowInterstitial(AdsManager.AdGame2Stage);
        Assert.DoesNotContain("ad " + AdsManager.AdGame2StageID + " shown", Usage);
        Run("wait 61");
        ads.ShowInterstitial(AdsManager.AdGame2Stage);
        Assert.Contains("ad " + AdsManager.AdGame2StageID + " shown", Usage);

        Usage.Clear();
        // An unknown placement is ignored alike by showing, fetching and the close callback.
        ads.ShowReward("no such placement");
        ads.FetchAd("no such placement");
        new AdsShowInterfaceImplementer("no such placement").onAdsClose();
        Assert.Empty(Usage);

        // With no fill, asking for an unloaded reward ad triggers a load that fails, and that
        // failure is the only record. A later fetch with fill makes the ad showable.
        bbase.ads().noFill = true;
        ads.FindAds(AdsManager.AdFreeCoin).SetCanShow(false);
        ads.ShowReward(AdsManager.AdFreeCoin);
        Assert.Equal(new[] { "ad " + AdsManager.AdFreeCoinID + " load fail" }, Usage);
        bbase.ads().noFill = false;
        ads.FetchAd(AdsManager.AdFreeCoin);
        Assert.True(ads.FindAds(AdsManager.AdFreeCoin).CanShow());

        new AdsShowInterfaceImplementer(AdsManager.AdHint).onAdsClick();
        Assert.Contains("ad " + AdsManager.AdHintID + " click", Usage);

        // Opening a stage shows the game's native ad, and leaving the stage prints its close.
        Open(1, 1);
        Assert.Contains("ad " + AdsManager.AdGameID + " shown", Usage);
        Run("click ReturnButton");
        Assert.Contains("[ads] native ad closed", Printed);
    }

    [Fact]
    public void StatisticsReachTheUsageService()
    {
        var statistics = StatisticsManager.Instance;
        // A record without a value is kept as the bare path; with a value it becomes "path =
        // value".
        statistics.record("PATH/");
        statistics.record("PATH/", "VALUE");
        statistics.recordADShown(1);
        statistics.recordADClick(2);
        statistics.recordADClose(3);
        statistics.recordADLoadFailed(4);
        // A failed show is recorded with the same "load fail" text as a failed load.
        statistics.recordADShownFailed(5);
        Assert.Equal(new[] { "PATH/", "PATH/ = VALUE", "ad 1 shown", "ad 2 click", "ad 3 close", "ad 4 load fail", "ad 5 load fail" }, Usage);
        // After send, nothing is left in Usage.
        statistics.send();
        Assert.Empty(Usage);
    }

    [Fact]
    public void PlayerDataSurvivesASaveAndALoad()
    {
        Save.SetCoin(7);
        Save.StagePass(1, 1, 2);
        // A save and a load give a new object with the same data: 7 coins, two stars on 1-1 and on
        // level 1, and the default music volume of 50.
        DataManager.getInstance().savePlayerData(Save);
        var loaded = DataManager.getInstance().getPlayerData();
        Assert.NotSame(Save, loaded);
        Assert.Equal(7, loaded.GetCoin());
        Assert.Equal(TableStage.StarsNumber.Two, loaded.FindPlayerStageData(1, 1).GetStarsLevel());
        Assert.Equal(2, loaded.FindPlayerMissionData(1).GetStars());
        Assert.Equal(50, loaded.GetPlayerSettingData().GetBgmVolume());
    }

    [Fact]
    public void SmallPartsCountScaleShowAndPlay()
    {
        // A 3-second wait moves Timer's count by 3, or by 4 when the wait straddles an extra tick.
        long before = Timer.timer.GetTime();
        Run("wait 3");
        Assert.InRange(Timer.timer.GetTime() - before, 3, 4);

        // BlackArea's static Show and Hide set the Running flag of its Animator.
        BlackArea.Show();
        Assert.True(Find("BlackArea").GetComponent<Animator>().GetBool("Running"));
        BlackArea.Hide();
        Assert.False(Find("BlackArea").GetComponent<Animator>().GetBool("Running"));

        Assert.Equal(0.9375f, Find("Background").transform.localScale.x, 4);
        Assert.Equal(1f, Find("Background").transform.localScale.y);

        var sound = SoundController.Sound;
        // Click plays clip 0 and PianoMusic(7) plays clip 18, checked through the source's last
        // played clip.
        sound.Click();
        Assert.Same(sound.SoundClips[0], sound.audiosource.lastPlayed);
        sound.PianoMusic(7);
        Assert.Same(sound.SoundClips[18], sound.audiosource.lastPlayed);
        sound.SoundOFF();
        Assert.False(sound.SoundIsOn());

        // Game music plays on a loop, and MusicOFF mutes the source.
        MusicController.Music.BG_Game_play();
        Assert.True(MusicController.Music.audiosource.isPlaying);
        Assert.True(MusicController.Music.audiosource.loop);
        MusicController.Music.MusicOFF();
        Assert.True(MusicController.Music.audiosource.mute);
    }
}
