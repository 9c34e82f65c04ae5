/*
 * Runs the game from standard input. Main calls Start, then reads one command per line and passes
 * it to Run until input ends or the static quit flag is set. Start hooks Quit to
 * Application.quitting, builds the scenes through Scenes.Boot and advances three frames. Run picks
 * a case by the first word, acts on objects found by name, then advances three frames of its own.
 * A FormatException from parsing prints the line and the loop goes on; any other exception goes to
 * standard error.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.ixnemex.business;

/// <summary>
/// The player's side of the engine: one command a line from standard input, frames between them.
/// It holds no game rule; every result comes from the game's own scripts.
/// </summary>
public static class Play
{
    /// <summary>
    /// Seconds per Engine.Tick. The wait command steps through its time in this size, so "wait 1"
    /// ticks about twenty times, give or take one from float rounding.
    /// </summary>
    public const float Frame = 0.05f;
    public static bool quit;

    public static void Main()
    {
        Start();
        string line;
        // quit is checked before each read, so the quit command or Application.quitting stops the
        // loop before the next line. A null from ReadLine at the end of input also stops it.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // A failing command ends only that command, and the three frames at the end of Run are
            // skipped for it. The FormatException comes from int.Parse and float.Parse in Run.
            try { Run(line); }
            catch (FormatException) { Console.WriteLine("not a number in: " + line); }
            catch (Exception e) { Console.Error.WriteLine(e.GetBaseException()); }
        }
    }

    /// <summary>The engine starts the game: what is kept across scenes, then the missions page.</summary>
    public static void Start()
    {
        quit = false;
        Screen.SetResolution(1080, 1920, true);
        // Removing the handler first keeps a single subscription when Start runs more than once.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Scenes.Boot();
        // The boot and the MissionsScene load get their frames before the first command is read.
        Frames();
    }

    static void Quit()
    {
        Console.WriteLine("[game] quit");
        quit = true;
    }

    static void Frames()
    {
        for (int i = 0; i < 3; i++) Engine.Tick(Frame);
    }

    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects. Engine.Objects is searched next by exact name,
        // first match wins, so inactive dialogs and panels can still be found.
        var go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) Console.WriteLine("no object " + name);
        return go;
    }

    /// <summary>Runs one command and the frames after it.</summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line returns before any frames run.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // arg rejoins the words after the command with single spaces, so names with spaces work:
        // "click LEVEL 2" gives arg "LEVEL 2".
        var arg = string.Join(" ", words.Skip(1));
        var last = words[words.Length - 1];
        // number is the last word as a boxed int only when there are four or more words. "event
        // Dot 1 Press 3" gives 3, while in "event LEVEL 1" the 1 is not read as a number.
        var number = int.TryParse(last, out var n) && words.Length > 3 ? (object)n : null;
        switch (words[0])
        {
            case "scene":
                // Only the names in Scenes.Names load; any other name prints a message and still
                // runs the frames.
                if (Scenes.Names.Contains(arg)) SceneManager.LoadScene(arg);
                else Console.WriteLine("no scene " + arg);
                break;
            case "click":
                // Unlike Find, this sees only active objects and does not print "no object".
                var button = GameObject.Find(arg)?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no button " + arg + " to click");
                else if (!button.interactable) Console.WriteLine(arg + " is not interactable");
                else button.onClick.Invoke();
                break;
            // Each word after drag must be an integer dot number. One non-number throws
            // FormatException before any movement.
            case "drag": Drag(words.Skip(1).Select(int.Parse).ToArray()); break;
            case "key":
                if (arg != "escape") { Console.WriteLine("unknown key " + arg); break; }
                Input.PressKey(KeyCode.Escape);
                break;
            case "event":
                // The method is the last word, or the one before it when a number was read. With
                // "event LEVEL 1 Show", the method is Show and the target is "LEVEL 1". With
                // "event X Foo 3", the method is Foo, the target is X and 3 is passed.
                var method = words[words.Length - (number == null ? 1 : 2)];
                var target = words.Length > 2 ? Find(string.Join(" ", words.Skip(1).Take(words.Length - (number == null ? 2 : 3)))) : null;
                // Two words or fewer give no target, so nothing is sent. Without a number,
                // SendMessage gets null as its argument.
                target?.SendMessage(method, number);
                break;
            case "select":
            case "deselect":
                var selectable = Find(arg);
                if (selectable == null) break;
                // The Where clauses test the command word, so only one of the two loops calls its
                // handlers, each with a new event object.
                foreach (var h in selectable.GetComponents<ISelectHandler>().Where(h => words[0] == "select")) h.OnSelect(new BaseEventData());
                foreach (var h in selectable.GetComponents<IDeselectHandler>().Where(h => words[0] == "deselect")) h.OnDeselect(new BaseEventData());
                break;
            case "slider":
                // The slider name is every word between the command and the last one. The last
                // word is the value, read with invariant culture, as in "slider MusicSlider 0.5".
                var slider = Find(string.Join(" ", words.Skip(1).Take(words.Length - 2)))?.GetComponent<Slider>();
                if (slider != null) slider.value = float.Parse(last, CultureInfo.InvariantCulture);
                break;
            case "wait":
                // The bound is parsed again on each pass, and a bad number throws FormatException
                // before any tick.
                for (float t = 0; t < float.Parse(arg, CultureInfo.InvariantCulture); t += Frame) Engine.Tick(Frame);
                break;
            case "show": Show(arg); break;
            case "save": Save(); break;
            case "ads":
                // Only "off" sets noFill. Any other argument, or none, clears it and prints on.
                bbase.ads().noFill = arg == "off";
                Console.WriteLine("ads " + (arg == "off" ? "off: the ad service has none to give" : "on"));
                break;
            case "sdk": Sdk.Run(); break;
            case "quit": quit = true; break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
        // Every command that reaches the switch, unknown ones included, is followed by three
        // frames.
        Frames();
    }

    /// <summary>Touch down on the first dot, move across the others a frame each, lift.</summary>
    static void Drag(int[] dots)
    {
        // screen keeps the last dot reached, so the release happens there. If the first dot is
        // missing, screen is still zero.
        Vector3 screen = Vector3.zero;
        foreach (var i in dots)
        {
            var dot = Find("Dot" + i);
            // The first missing dot ends the move, and the numbers after it are skipped.
            if (dot == null) break;
            screen = Camera.main.WorldToScreenPoint(dot.transform.position);
            Input.SetMouse(new Vector3(screen.x, screen.y, 0), true);
            // One tick per dot, so each position is a separate frame with the button held.
            Engine.Tick(Frame);
        }
        Input.SetMouse(new Vector3(screen.x, screen.y, 0), false);
    }

    /// <summary>What a player sees of an object.</summary>
    static void Show(string name)
    {
        var go = Find(name);
        if (go == null) return;
        // This uses activeInHierarchy, so an object under an inactive parent reads hidden.
        var parts = new System.Collections.Generic.List<string> { go.activeInHierarchy ? "active" : "hidden" };
        var text = go.GetComponent<Text>();
        if (text != null) parts.Add("text \"" + text.text + "\"");
        var image = go.GetComponent<Image>();
        if (image != null) parts.Add(image.enabled ? "image shown" : "image off");
        var button = go.GetComponent<Button>();
        if (button != null) parts.Add(button.interactable ? "interactable" : "not interactable");
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) parts.Add("colour " + sprite.color);
        var line = go.GetComponent<LineRenderer>();
        if (line != null) parts.Add("points " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i))));
        var slider = go.GetComponent<Slider>();
        if (slider != null) parts.Add("value " + slider.value.ToString(CultureInfo.InvariantCulture));
        var audio = go.GetComponent<AudioSource>();
        if (audio != null) parts.Add("volume " + audio.volume.ToString(CultureInfo.InvariantCulture) + (audio.mute ? ", muted" : ", not muted"));
        var scale = go.transform.localScale;
        // Scale is listed only when it differs from one on some axis.
        if (scale.x != 1 || scale.y != 1 || scale.z != 1) parts.Add("scale " + scale);
        Console.WriteLine(name + ": " + string.Join(", ", parts));
    }

    static void Save()
    {
        // Prints the player data held in memory; nothing is written to a file here.
        var data = PlayerDataManager.playerData;
        Console.WriteLine("coins " + data.GetCoin() + ", coin points " + data.GetCoinPoints() + ", sign-ins " + data.GetSignedTimes());
        foreach (var mission in data.GetPlayerMissionsData())
        {
            // Each stage prints as its id, its lock state and its star level cast to int, as in "1
            // open 3*".
            Console.WriteLine("mission " + mission.GetId() + (mission.IsLock() ? " locked" : " open") + ", stars " + mission.GetStars() + ": "
                + string.Join(", ", mission.GetPlayerStagesData().Select(s => s.GetId() + (s.IsLock() ? " locked" : " open") + " " + (int)s.GetStarsLevel() + "*")));
        }
    }
}
