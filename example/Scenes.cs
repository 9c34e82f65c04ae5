/*
 * Builds each scene's objects in code, so the game's scripts find what they look up by name. Boot
 * registers placeholder prefabs and an animator under resource paths, builds the objects kept
 * across scenes inside Engine.Build, ticks once and loads MissionsScene. OnLoaded, hooked to
 * SceneManager.sceneLoaded, then makes a new UIEvents and runs the builder for the loaded scene's
 * name. The builders stack components through the helpers Obj, Img, Text, Button and Dialog, and
 * fill the fields of the dialog scripts. Each button is either wired to a UIEvents handler or left
 * without a listener.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, as the engine would load them: only the objects and fields that the scripts look up
/// or have set, named as the scripts find them, with blank art; buttons wired as a scene wires them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Replaced on every load. Lambdas such as go =&gt; ui.StoreButtonEvent() read this field when
    /// clicked. Method groups such as ui.MissionButtonEvent bind the instance that was current when
    /// the button was built.
    /// </summary>
    static UIEvents ui;

    /// <summary>
    /// Play.Run loads only these names, and OnLoaded has a builder for each one.
    /// </summary>
    public static readonly string[] Names = { "MissionsScene", "StagesScene", "GameScene", "StagePassScene", "StoreScene", "SettingScene" };

    /// <summary>What is kept across scenes, then the first scene.</summary>
    public static void Boot()
    {
        // Removing the handler first keeps a single handler if Boot runs again.
        SceneManager.sceneLoaded -= OnLoaded;
        SceneManager.sceneLoaded += OnLoaded;
        foreach (var prefab in new[] { "DotSprite", "AnswerDotSprite", "NumberSprite", "StartTagSprite", "MouseSprite" })
        {
            var go = new GameObject(prefab);
            go.AddComponent<SpriteRenderer>();
            // Only the dot prefab gets a collider, of radius 0.3; the other four carry only a
            // SpriteRenderer.
            if (prefab == "DotSprite") go.AddComponent<SphereCollider>().radius = 0.3f;
            Resources.Register("Prefabs/" + prefab, go);
        }
        Resources.Register("Animators/PanelMultiple", new RuntimeAnimatorController { name = "PanelMultiple" });
        // These objects are built once here, not by OnLoaded. GameManager.Start finds Music and
        // Sound with GameObject.Find and sets the volume of their AudioSource, so both need the
        // AudioSource added here. MusicController.BG_Game_play reads MusicClips[0], so at least
        // one music clip is needed.
        Engine.Build(() =>
        {
            Obj("GameManager").AddComponent<GameManager>();
            var sound = Obj("Sound").AddComponent<SoundController>();
            sound.audiosource = sound.gameObject.AddComponent<AudioSource>();
            sound.SoundClips = Clips("sound", 19);
            var music = Obj("Music").AddComponent<MusicController>();
            music.audiosource = music.gameObject.AddComponent<AudioSource>();
            music.MusicClips = Clips("game music", 1);
            Obj("Timer").AddComponent<Timer>();
        });
        // Missions reads GameDataManager.gameData, which GameManager.Start assigns. The kept
        // objects therefore get a frame before the first scene loads.
        Engine.Tick(Play.Frame);
        SceneManager.LoadScene("MissionsScene");
    }

    static void OnLoaded(Scene scene, LoadSceneMode mode)
    {
        Console.WriteLine("[scene] " + scene.name);
        // A new UIEvents for each scene. It is stored in ui before the builder runs, so the wiring
        // below uses it.
        ui = Obj("UIEvents").AddComponent<UIEvents>();
        // A scene name with no case gets only the UIEvents object.
        switch (scene.name)
        {
            case "MissionsScene": Missions(); break;
            case "StagesScene": Stages(); break;
            case "GameScene": Game(); break;
            case "StagePassScene": StagePass(); break;
            case "StoreScene": Store(); break;
            case "SettingScene": Setting(); break;
        }
    }

    static void Missions()
    {
        Img("Background", null).AddComponent<MultiResolution>();
        // One button per mission in the game data, named "LEVEL " plus its id, such as "LEVEL 3".
        // The handler receives the button itself, and TableMission carries the id.
        foreach (var mission in GameDataManager.gameData.GetGameMissionsData())
        {
            var button = Button("LEVEL " + mission.GetId(), null, ui.MissionButtonEvent);
            button.AddComponent<Animator>();
            button.AddComponent<TableMission>().ID = mission.GetId();
        }
        // Where the handler takes no argument, the lambda discards the clicked object.
        Button("DailyPrizeButton", null, go => ui.DailyPrizeButtonEvent());
        var prize = Dialog("DailyPrizeDialog").AddComponent<DailyPrizeDialog>();
        // All three buttons share one handler, which gets the pressed button object to tell them
        // apart.
        prize.yesButton = Button("YesButton", prize.transform, ui.DailyPrizeDialogEvent);
        prize.AdButton = Button("AdButton", prize.transform, ui.DailyPrizeDialogEvent);
        prize.exitButton = Button("ExitButton", prize.transform, ui.DailyPrizeDialogEvent);
        prize.Title = Text("DailyPrizeTitle", prize.transform, "DAILY PRIZE");
        prize.Coin = Img("DailyPrizeCoin", prize.transform);
        prize.Image = Img("DailyPrizeImage", prize.transform);

        var locked = Dialog("MissionLockedDialog").AddComponent<MissionLockedDialog>();
        locked.playButton = Button("PlayButton", locked.transform, ui.MissionLockedDialogEvent);
        locked.exitButton = Button("ExitButton", locked.transform, ui.MissionLockedDialogEvent);
        locked.Title = Text("MissionLockedTitle", locked.transform, "LOCKED");
        locked.message = Text("MissionLockedMessage", locked.transform);
        locked.buttonMessage = Text("MissionLockedButtonMessage", locked.transform);

        var levelUp = Dialog("LevelUpDialog").AddComponent<LevelUpDialog>();
        // Buttons given null get no listener here; the dialog script holds them through these
        // fields.
        levelUp.cancelButton = Button("LevelUpCancelButton", levelUp.transform, null);
        levelUp.okButton = Button("LevelUpOkButton", levelUp.transform, null);
        levelUp.tip = Text("LevelUpTip", levelUp.transform);
        levelUp.title = Text("LevelUpTitle", levelUp.transform, "LEVEL UP");

        var message = Dialog("MessageDialog").AddComponent<MessageDialog>();
        message.noButton = Button("MessageNoButton", message.transform, null);
        message.yesButton = Button("MessageYesButton", message.transform, null);
        message.exitButton = Button("MessageExitButton", message.transform, null);
        message.message = Text("MessageText", message.transform);
        message.title = Text("MessageTitle", message.transform);
        // Return runs the UIEvents handler, then shows the message dialog built above, which the
        // lambda captures.
        Button("ReturnButton", null, go => { ui.MissionReturnButtonEvent(); message.Show(); });

        Overlay();
        Button("StoreButton", null, go => ui.StoreButtonEvent());
        Button("SettingButton", null, go => ui.SettingButtonEvent());
        // Its Start looks up DailyPrizeButton and AddCoinImage by name, so both must exist in this
        // scene; both are built above.
        Obj("MissionsTable").AddComponent<MissionsTable>();
    }

    static void Stages()
    {
        // Stage buttons come from the mission whose id is held in TableMission.selectedMissionID.
        // Each is named "STAGE " plus the stage id.
        foreach (var stage in GameDataManager.gameData.FindGameMissionData(TableMission.selectedMissionID).GetGameStagesData())
        {
            Button("STAGE " + stage.ID, null, ui.StageButtonEvent).AddComponent<TableStage>().ID = stage.ID;
        }
        Button("ReturnButton", null, go => ui.StageReturnButtonEvent());
        CoinLabel();
    }

    static void Game()
    {
        Button("ReturnButton", null, go => ui.GameReturnButtonEvent());
        // Drag projects dots through Camera.main, and this camera sits at z -10.
        var camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        // Each line object gets its own LineRenderer and a material named after the object.
        foreach (var line in new[] { "UserDrawLine", "SystemDrawLine", "MouseDrawLine", "SpecialDrawLineSingleDirection", "SystemDrawLineInOrder", "SpecialDrawLineMultiple" })
        {
            Obj(line).AddComponent<LineRenderer>().material = new Material { name = line };
        }
        foreach (var button in new[] { "PrevButton", "ReplayButton", "LookAHintButton", "LookAnswerButton", "SettingButton" })
        {
            Button(button, null, null);
        }
        foreach (var text in new[] { "DebugTips", "StageName", "CoinAmount", "LineNumber" }) Text(text, null);
        // A 6.5 by 6.5 rect for the drawing area.
        Obj("DrawGround").AddComponent<RectTransform>().sizeDelta = new Vector2(6.5f, 6.5f);

        var pause = Dialog("PauseDialog").AddComponent<GamePauseDialog>();
        pause.cancelButton = Button("PauseCancelButton", pause.transform, null);
        pause.continueButton = Button("ContinueButton", pause.transform, null);
        pause.rateButton = Button("RateButton", pause.transform, null);
        pause.settingButton = Button("SoundButton", pause.transform, null);
        pause.homeButton = Button("HomeButton", pause.transform, null);
        pause.soundStatus = Text("SoundStatus", pause.transform);

        var hint = Dialog("HintDialog").AddComponent<GameHintDialog>();
        // Both the hint and the guide dialogs point dialogObject at their own object.
        hint.dialogObject = hint.gameObject;
        hint.cancelButton = Button("HintCancelButton", hint.transform, null);
        hint.viewHintButton = Button("ViewHintButton", hint.transform, null);
        hint.watchAdsButton = Button("WatchAdsButton", hint.transform, null);
        // The watch-ads button starts inactive.
        hint.watchAdsButton.SetActive(false);
        hint.tipText = Text("HintTipText", hint.transform);

        var answer = Dialog("AnswerDialog").AddComponent<GameAnswerDialog>();
        answer.cancelButton = Button("AnswerCancelButton", answer.transform, null);
        answer.viewAnswerButton = Button("ViewAnswerButton", answer.transform, null);
        answer.tipText = Text("AnswerTipText", answer.transform);

        var guide = Dialog("GuideDialog").AddComponent<GameGuidDialog>();
        guide.dialogObject = guide.gameObject;
        guide.cancelButton = Button("GuideCancelButton", guide.transform, null);
        guide.okButton = Button("GuideOkButton", guide.transform, null);
        guide.tipText = Text("GuideTipText", guide.transform);
        guide.muiltyLine = Img("GuideMultipleLine", guide.transform);
        guide.number = Img("GuideNumber", guide.transform);
        guide.inOrder = Img("GuideInOrder", guide.transform);
        guide.guidDot = Img("GuideDot", guide.transform);
        guide.firstDot = Img("GuideFirstDot", guide.transform);
        guide.guidLine = Img("GuideLine", guide.transform);
        guide.guidLine1 = Img("GuideLine1", guide.transform);
        guide.guidLine2 = Img("GuideLine2", guide.transform);
        var panel = Obj("GuidePanel", guide.transform);
        panel.AddComponent<Animator>();
        var events = panel.AddComponent<GuideAnimationEvents>();
        events.dot0 = Img("GuideDot0", panel.transform);
        events.dot1 = Img("GuideDot1", panel.transform);
        events.dot2 = Img("GuideDot2", panel.transform);
        events.multipleLine = Img("GuideMultiple", panel.transform);
        events.multipleLineDefault = new Sprite { name = "multiple line" };
        events.multipleLineHalf = new Sprite { name = "multiple line half" };
        // The panel is assigned to both the guide dialog and DrawLineManager while it is inactive.
        // GameObject.Find would not see it, so these fields carry it.
        panel.SetActive(false);
        guide.guidePanel = panel;

        var manager = Obj("DrawLineManager").AddComponent<DrawLineManager>();
        manager.gameDialogUIPause = pause.gameObject;
        manager.gameDialogUIHint = hint.gameObject;
        manager.gameDialogUIAnswer = answer.gameObject;
        manager.gameDialogUIGuide = guide.gameObject;
        manager.guidePanel = panel;
        // Four materials, named "multiple 1" to "multiple 4".
        manager.multipleLineMaterial = Enumerable.Range(1, 4).Select(i => new Material { name = "multiple " + i }).ToList();
        manager.soundOn = new Sprite { name = "sound on" };
        manager.soundOff = new Sprite { name = "sound off" };
        // The dialogs are switched off only after DrawLineManager holds their references.
        // Play.Find reaches them afterwards through Engine.Objects.
        foreach (var dialog in new[] { pause.gameObject, hint.gameObject, answer.gameObject, guide.gameObject }) dialog.SetActive(false);
    }

    static void StagePass()
    {
        var manager = Obj("StagePassManager").AddComponent<StagePassManager>();
        var chance = Obj("LuckyChanceDialog").AddComponent<GameChanceDialog>();
        // The chance dialog's buttons get no listener here.
        chance.cancelButton = Button("ChanceCancelButton", chance.transform, null);
        chance.watchAdButton = Button("WatchAdButton", chance.transform, null);
        Overlay();
        // These lambdas capture this scene's StagePassManager.
        Button("ReplayButton", null, go => manager.OnReplayButtonClick());
        // Home goes to the stages page through UIEvents.
        Button("HomeButton", null, go => ui.LoadStagesSence());
        Button("NextButton", null, go => manager.OnNextButtonClick());
    }

    static void Store()
    {
        // Seven store buttons, "Button-1" to "Button-7", share one handler that gets the pressed
        // button.
        for (int i = 1; i <= 7; i++) Button("Button-" + i, null, ui.StoreButtonEvent);
        Button("ReturnButton", null, go => ui.StoreReturnButtonEvent());
        CoinLabel();
    }

    static void Setting()
    {
        // Each slider names the kept object, Music or Sound, whose AudioSource it controls; these
        // are the same objects Boot builds.
        foreach (var (name, holder) in new[] { ("MusicSlider", "Music"), ("SoundSlider", "Sound") })
        {
            var slider = Obj(name).AddComponent<Slider>();
            slider.gameObject.AddComponent<AudioSourceSlider>().audioSourceHolderName = holder;
            // A foreach variable is new on each pass, so each listener gets its own slider.
            // Setting the value with Play's slider command raises onValueChanged and reaches these
            // handlers.
            if (holder == "Music") slider.onValueChanged.AddListener(v => ui.ChangeBgmVolume(slider));
            else slider.onValueChanged.AddListener(v => ui.ChangeEffectsVolume(slider));
        }
        Button("ReturnButton", null, go => ui.SettingReturnButtonEvent());
    }

    /// <summary>The dimming backdrop, the coin animation's image and the coin label.</summary>
    static void Overlay()
    {
        var blackArea = Obj("BlackArea");
        // The backdrop and coin images start disabled.
        blackArea.AddComponent<Image>().enabled = false;
        blackArea.AddComponent<Animator>();
        blackArea.AddComponent<BlackArea>();
        // MissionsTable.Start sends ShowLevelUpDialog to this object by name.
        var addCoin = Obj("AddCoinImage");
        addCoin.AddComponent<Image>().enabled = false;
        addCoin.AddComponent<Animation>();
        addCoin.AddComponent<AnimationEvents>();
        CoinLabel();
    }

    static void CoinLabel()
    {
        var label = Text("CoinLabel", null);
        // Coin writes the amount into the label's own Text.
        label.AddComponent<Coin>().coinText = label.GetComponent<Text>();
    }

    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so the local transform stays as created.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Dialog(string name)
    {
        var go = Obj(name);
        // Dialogs get a 400 by 360 rect and a disabled image. Callers add the script and
        // deactivate the dialog where needed.
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 360);
        go.AddComponent<Image>().enabled = false;
        return go;
    }

    static GameObject Button(string name, Transform parent, Action<GameObject> onClick)
    {
        var go = Img(name, parent);
        // Img already added the RectTransform, and buttons resize it to 200 by 80.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 80);
        var button = go.AddComponent<Button>();
        // The listener passes the button's own object. A null onClick leaves the button with no
        // listener.
        if (onClick != null) button.onClick.AddListener(() => onClick(go));
        return go;
    }

    static GameObject Img(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        go.AddComponent<Image>();
        return go;
    }

    static GameObject Text(string name, Transform parent, string text = "")
    {
        var go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        // Blank by default; titles pass their text.
        go.AddComponent<Text>().text = text;
        return go;
    }

    static AudioClip[] Clips(string name, int count)
    {
        // Clips are named with an index, such as "sound 0" to "sound 18" for a count of nineteen.
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + " " + i }).ToArray();
    }
}
