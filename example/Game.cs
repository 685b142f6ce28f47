// The host: it does what the engine's player and the touch screen do for the scripts. It builds
// scene 0, runs frames of 0.02 s and turns typed commands into touches and button clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Counts only the frames run through Wait since the last Launch. Status shows it times 0.02 as
    /// the time, and the modulo in Wait uses it to time the landing events.
    /// </summary>
    static int frames;

    /// <summary>
    /// Blank lines are skipped. Any other line goes to Command trimmed, and its answer is printed.
    /// The loop ends when ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Launch();
        Console.WriteLine("Commands: wait S, hold, release, click Play|Settings|Music|Sound|CloseSettings|CamPos|RateUs|PlayAgain|WatchVideo|Continue|NextLevel");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Console.WriteLine(Command(line.Trim()));
            }
        }
    }
    /// <summary>
    /// Setting the counter to zero goes with PlayerLoop.Start, which throws away every object and
    /// builds scene 0 through Scene.Build. So Launch can also restart a game already in progress.
    /// </summary>
    public static void Launch()
    {
        frames = 0;
        PlayerLoop.Start(Scene.Build);
    }
    public static void Wait(float seconds)
    {
        // The wait is rounded to whole frames: "wait 1" runs 50 frames. A zero or negative wait
        // runs none.
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
        {
            // Read before the frame, so that the comparison below can tell whether Frame replaced
            // the instance by loading a scene.
            TemelHareket ball = TemelHareket.Instance;
            PlayerLoop.Frame();
            // The looping bounce clip's landing event, every 0.4 s while the game is not paused; a
            // scene loaded in this frame has not started yet.
            if (++frames % 20 == 0 && Time.timeScale > 0 && ball == TemelHareket.Instance)
            {
                // SendMessage calls CreateStain on each behaviour of the player object that
                // defines it.
                TemelHareket.Instance.gameObject.SendMessage("CreateStain");
            }
        }
    }
    /// <summary>
    /// The touches and buttons, each with the canvas that must be shown for it to answer.
    /// </summary>
    static Dictionary<string, (Canvas holder, Action act)> Controls()
    {
        // Rebuilt on every command, because a scene load makes new instances; the delegates bind
        // to whichever instances exist now.
        MainScript main = MainScript.Instance;
        Dead dead = Dead.Instance;
        TemelHareket move = TemelHareket.Instance;
        // In the built scene the player object carries TemelHareket, Dead and WonScript together,
        // so this finds the same WonScript that Status gets from Dead.
        WonScript won = move.GetComponent<WonScript>();
        Canvas jumpArea = main.CanvasMainButton.GetComponent<Canvas>();
        return new Dictionary<string, (Canvas, Action)>
        {
            // The mouse press at (540, 900) is set before HeHold runs, so the script sees a
            // pressed point when it starts the hold.
            ["hold"] = (jumpArea, () => { Input.PressMouse(new Vector2(540, 900)); move.HeHold(); }),
            ["release"] = (jumpArea, move.HeHoldEnded),
            ["click Play"] = (jumpArea, main.TabScreen),
            ["click Settings"] = (main.MainCanvas, () => main.OpenSettingsPanel("ForSettings")),
            ["click Music"] = (main.SettingsCanvas, main.MusicOnOff),
            ["click Sound"] = (main.SettingsCanvas, main.SoundOnOff),
            ["click CloseSettings"] = (main.SettingsCanvas, main.CloseSettingsCanvas),
            ["click CamPos"] = (main.SettingsCanvas, main.CamPosChange),
            ["click RateUs"] = (main.MainCanvas, main.RateUs),
            ["click PlayAgain"] = (dead.YanmaCanvas, dead.PlayAgain),
            ["click WatchVideo"] = (dead.WatchVideoCanvas, AdsManager.Instance.RewardedVideoWatch),
            ["click Continue"] = (dead.ContiuneGameCanvas, dead.ContiuneGameButtonClick),
            ["click NextLevel"] = (won.KazanmaCanvas, won.NextLevel),
        };
    }
    /// <summary>
    /// Runs one typed command and answers with the status line, or with why it did nothing.
    /// </summary>
    public static string Command(string line)
    {
        // Empty entries are dropped, so "click   Play" joins back to "click Play" and still
        // matches a key.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture makes "0.5" parse whatever the system locale is. If the number
        // does not parse, the line falls through to the control lookup, misses and is reported
        // unknown.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Wait(seconds);
        }
        else if (Controls().TryGetValue(string.Join(" ", words), out var control))
        {
            // A control answers only while its canvas component is enabled and its object is
            // active through all its parents. For example, the jump area's canvas starts enabled
            // but its object inactive, so hold, release and click Play are refused until a script
            // activates it.
            if (!control.holder.enabled || !control.holder.gameObject.activeInHierarchy)
            {
                // Only button commands begin with "click"; hold and release are answered as the
                // jump area.
                return line + ": " + (words[0] == "click" ? "the button" : "the jump area") + " is not shown";
            }
            control.act();
        }
        else
        {
            return "Unknown command: " + line;
        }
        return Status();
    }
    public static string Status()
    {
        LevelManager levels = LevelManager.Instance;
        Dead dead = Dead.Instance;
        WonScript won = dead.GetComponent<WonScript>();
        Canvas notice = MainScript.Instance.NotificationCanvas;
        // FindObjectsOfType returns canvases on active objects only, and the filter keeps the
        // enabled ones, so this lists the names of what is on screen.
        string shown = string.Join(" ", UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.enabled).Select(c => c.gameObject.name));
        // The time is frames times 0.02 to two decimals: after "wait 3", 150 frames give "t 3.00".
        string status = $"t {frames * 0.02f:0.00} | {shown} | level {levels.NowLevelText.text} next {levels.NextLevelText.text}"
            + $" | score {levels.ScoreText.text} | progress {levels.LevelSeeSlider.value:0.0}/{levels.LevelSeeSlider.maxValue:0.0} | ball {levels.Player.transform.position}";
        if (notice.enabled)
        {
            status += " | notice: " + notice.gameObject.GetComponentInChildren<Text>().text;
        }
        if (dead.YanmaCanvas.enabled)
        {
            status += $" | lose: score {dead.ScoreText.text}, {dead.YouLoseText.text}";
        }
        if (won.KazanmaCanvas.enabled)
        {
            status += " | win: score " + won.ScoreText.text;
        }
        // GetInt gives 0 for a best score never saved and 1 for a level never saved.
        return status + $" | best {PlayerPrefs.GetInt("HigScore")} | saved level {PlayerPrefs.GetInt("PlayerLevel", 1)}";
    }
}
