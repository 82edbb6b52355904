using System;
using System.Collections.Generic;
using System.IO;
using Object = UnityEngine.Object;

/// <summary>Drives the game through the host as its players would, and reads what they see.</summary>
public static class Play
{
    public const string P1 = "keyboard", P2 = "pad1";

    public static Character C1 => Object.FindObjectsOfType<Character>()[0];
    public static Character C2 => Object.FindObjectsOfType<Character>()[1];
    public static BattleManager Battle => Object.FindObjectsOfType<BattleManager>()[0];

    /// <summary>P1's platform and health, then P2's.</summary>
    public static (int, int, int, int) State() => (C1.PlatformIndex, C1.Health, C2.PlatformIndex, C2.Health);

    public static void ToSelect()
    {
        Host.Start();
        Host.Press(P1, "east");
        Host.Run(2f);
    }

    /// <summary>Both devices join, each cursor goes right from its start to the mask and locks it, then the battle loads.</summary>
    public static void ToBattle(string mask1, string mask2)
    {
        ToSelect();
        Host.Press(P1, "east");
        Host.Press(P2, "east");
        Pick(P1, 0, mask1);
        Pick(P2, 3, mask2);
        Host.Run(2.5f);
    }

    private static void Pick(string device, int start, string mask)
    {
        var tempIndex = Array.FindIndex(Scenes.MaskObjectNames, item => item.ToLower() == mask);
        for (var i = 0; i < (tempIndex - start + 8) % 8; i++) Host.Press(device, "right");
        Host.Press(device, "west");
    }

    /// <summary>Presses the space-separated buttons on the device.</summary>
    public static void Queue(string device, string buttons)
    {
        foreach (var tempButton in buttons.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Host.Press(device, tempButton);
    }

    /// <summary>Both players queue their three actions, then the whole turn plays out.</summary>
    public static void Turn(string p1, string p2)
    {
        Queue(P1, p1);
        Queue(P2, p2);
        Host.Run(10f);
    }

    public static bool Shows(string line) => Host.Screen().Contains(line);

    /// <summary>Runs frames until the condition holds, for at most 10 s of game time.</summary>
    public static bool Until(Func<bool> condition)
    {
        for (var i = 0; i < 500 && !condition(); i++) Host.Run(Host.FRAME_TIME);
        return condition();
    }

    /// <summary>Runs the 10 s that a turn takes and gives what the probe reads at each frame.</summary>
    public static List<T> Watch<T>(Func<T> probe)
    {
        var tempReadings = new List<T>();
        for (var i = 0; i < 500; i++)
        {
            Host.Run(Host.FRAME_TIME);
            tempReadings.Add(probe());
        }

        return tempReadings;
    }

    /// <summary>The sounds played ("♪ name" lines) while the action runs.</summary>
    public static string Heard(Action action)
    {
        var tempOut = Console.Out;
        var tempWriter = new StringWriter();
        Console.SetOut(tempWriter);
        try { action(); }
        finally { Console.SetOut(tempOut); }
        return tempWriter.ToString();
    }
}
