// The stand-in host's loop: Unity's part of running the game, on the stand-in in stubs/. It steps the
// frame loop in fixed frames of game time, turns lines into button presses and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One step advances game time by 0.02 s, so one second of game time is 50 steps.
    /// </summary>
    public const float FRAME_TIME = 0.02f;
    /// <summary>
    /// Each press is followed by 0.1 s of game time, which Run turns into 5 steps.
    /// </summary>
    private const float PRESS_TIME = 0.1f;
    /// <summary>
    /// The second word of any line other than a wait must be one of these; the first word, the
    /// device, is not checked here.
    /// </summary>
    private static readonly string[] Buttons = { "up", "down", "left", "right", "north", "south", "east", "west", "shoulder" };

    /// <summary>A fresh game on the title scene, its first frame run.</summary>
    public static void Start()
    {
        // The order matters: the engine is reset, the builders are registered, and only then is
        // scene 0 requested.
        EngineLoop.Reset();
        Application.version = typeof(GameManager).Assembly.GetName().Version.ToString(3);
        // Clearing first keeps repeated Start calls from appending duplicate builders, so builder
        // i stays scene i.
        UnityEngine.SceneManagement.SceneManager.SceneBuilders.Clear();
        UnityEngine.SceneManagement.SceneManager.SceneBuilders.AddRange(new Action[] { Scenes.BuildTitle, Scenes.BuildSelect, Scenes.BuildBattle });
        // LoadScene only records the index as pending, so the zero-length step that follows is
        // what builds the title scene.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        EngineLoop.Step(0f);
        Run(FRAME_TIME);
    }

    public static void Press(string device, string button)
    {
        InputSystem.Press(device, button);
        Run(PRESS_TIME);
    }

    public static void Run(float seconds)
    {
        // The step count is rounded to whole frames: for example, 2.5 s gives 125 steps, and a
        // negative time gives none.
        for (var i = 0; i < Math.Round(seconds / FRAME_TIME); i++) EngineLoop.Step(FRAME_TIME);
    }

    /// <summary>Runs one typed line; false when it is not one.</summary>
    public static bool Execute(string line)
    {
        // Runs of spaces count as one separator, and case is ignored, so "  Keyboard   EAST "
        // means "keyboard east".
        var tempWords = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (tempWords.Length != 2) return false;
        if (tempWords[0] == "wait")
        {
            // The invariant culture makes the decimal separator a dot; a negative or unreadable
            // time rejects the line.
            if (!float.TryParse(tempWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var tempSeconds) || tempSeconds < 0f) return false;
            Run(tempSeconds);
            return true;
        }

        if (!Buttons.Contains(tempWords[1])) return false;
        Press(tempWords[0], tempWords[1]);
        return true;
    }

    /// <summary>The game time and scene, then a line for each active thing that shows something.</summary>
    public static string Screen()
    {
        var tempScreen = new StringBuilder();
        tempScreen.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- {0:0.00}s, scene {1}",
            Time.time, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex));
        foreach (var tempComponent in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            var tempX = tempComponent.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture);
            var tempPath = Path(tempComponent.transform);
            switch (tempComponent)
            {
                // Disabled renderers are skipped, and the angle is printed only when it is not
                // zero, for example "x=2.50 angle=90".
                case SpriteRenderer tempRenderer when tempRenderer.enabled:
                    var tempAngle = tempComponent.transform.rotation.eulerAngles.z;
                    tempScreen.AppendLine($"  {tempPath}: {Name(tempRenderer.sprite)} x={tempX}" + (tempAngle != 0f ? $" angle={tempAngle:0}" : ""));
                    break;
                case Image tempImage when tempImage.enabled:
                    // The dissolve is printed only for images that have a material, and a value
                    // that was never set reads as 0.00.
                    var tempDissolve = tempImage.material ? string.Format(CultureInfo.InvariantCulture, " dissolve={0:0.00}", tempImage.material.GetFloat(Keys.DissolveAmount)) : "";
                    tempScreen.AppendLine($"  {tempPath}: {Name(tempImage.sprite)} x={tempX}{tempDissolve}");
                    break;
                case TMP_Text tempText when tempText.enabled:
                    tempScreen.AppendLine($"  {tempPath}: \"{tempText.text}\"");
                    break;
            }
        }

        return tempScreen.ToString();
    }

    private static string Name(Sprite sprite) => sprite ? sprite.name : "-";
    /// <summary>
    /// Builds the name path from the root down by recursion, for example "Character1/Sprites/Body".
    /// </summary>
    private static string Path(Transform transform) => transform.parent ? Path(transform.parent) + "/" + transform.name : transform.name;
}
