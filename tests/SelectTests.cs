/*
 * Tests the select scene through the host: each device's first press joins a player, cursors move
 * over eight masks, and locking both masks loads the battle. Active tells whether a named object
 * is shown by searching the transforms that FindObjectsOfType returns, which cover only active
 * objects. HoverName reads the player's "Name" text, relying on the two texts being found in
 * player order.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

public class SelectTests
{
    /// <summary>
    /// A hidden panel's transform is left out of the search, so Active reads false for it.
    /// </summary>
    private static bool Active(string name) => Object.FindObjectsOfType<Transform>().Any(item => item.name == name);
    private static string HoverName(int player) => Object.FindObjectsOfType<TMP_Text>().Where(item => item.name == "Name").ElementAt(player).text;

    [Fact]
    public void FirstPressOfEachDeviceJoinsTheNextPlayerAndShowsItsSelectionUi()
    {
        Play.ToSelect();
        Assert.True(Active("Player1JoinText") && Active("Player2JoinText"));
        Assert.False(Active("Player1MaskSelection") || Active("Player2MaskSelection"));

        // Heard captures the console, where sounds print as "♪ name". The joining press plays only
        // the join sound and selects nothing.
        var tempSounds = Play.Heard(() => Host.Press(Play.P1, "west"));
        Assert.Contains("♪ sfx_player_joined", tempSounds);
        Assert.DoesNotContain("sfx_cursor_select", tempSounds);
        Assert.False(Active("Player1JoinText"));
        Assert.True(Active("Player1MaskSelection") && Active("Player2JoinText"));
        Assert.False(Active("Player2MaskSelection"));

        Host.Press(Play.P2, "south");
        Assert.False(Active("Player2JoinText"));
        Assert.True(Active("Player2MaskSelection"));
        var tempManagers = Object.FindObjectsOfType<InputManager>();
        // P1's keyboard joined first and got index 0; the pad got index 1. No mask is chosen yet.
        Assert.Equal(new[] { 0, 1 }, tempManagers.Select(item => item.PlayerIndex));
        Assert.Equal(new[] { true, false }, tempManagers.Select(item => item.IsKeyboard));
        Assert.Empty(GameManager.Instance.CharacterSelectMask);
    }

    [Fact]
    public void CursorMovesToTheNextMaskAndThePanelsFollowIt()
    {
        Play.ToSelect();
        // P1's first press here joins it, and its cursor starts on Hacker, mask 0.
        Host.Press(Play.P1, "east");
        Assert.Equal("Hacker", HoverName(0));

        Assert.Contains("♪ sfx_cursor_move", Play.Heard(() => Host.Press(Play.P1, "right")));
        Assert.Equal("Luchador", HoverName(0));
        Assert.True(Play.Shows("Player1MaskSelection/Portrait/Mask: mask_luchador"));
        Assert.True(Play.Shows("Player1MaskSelection/HoverText/Icon: action_luchador_suplex"));
        var tempCursor = Object.FindObjectsOfType<CursorPlacement>()[0].transform.position;
        // Luchador is mask 1 on the top row. The cursor sits at x = -3 + 2 * column and y 2, so
        // column 1 gives (-1, 2).
        Assert.Equal((-1f, 2f), (tempCursor.x, tempCursor.y));
    }

    /// <summary>Masks 0-3 are the top row, 4-7 the bottom one; sideways moves run through the list of eight and wrap at its ends.</summary>
    [Fact]
    public void CursorWrapsAtTheListEndsAndChangesRowsOnlyBetweenTheRows()
    {
        Play.ToSelect();
        Host.Press(Play.P1, "east");
        Host.Press(Play.P2, "east");
        // P1 starts on Hacker (0): left wraps to Tiki (7), down stays on the bottom row, and up
        // rises to Plague Doctor (3). Another up stays, right steps through the list to Pyromancer
        // (4), and up goes back to Hacker. P2 starts on 3: right goes to 4, down stays, left
        // returns to 3, down goes to 7, right wraps to 0, and down goes to 4.
        var tempSteps = new (string Device, string Button, string Mask)[]
        {
            (Play.P1, "left", "Tiki"), (Play.P1, "down", "Tiki"), (Play.P1, "up", "Plague Doctor"),
            (Play.P1, "up", "Plague Doctor"), (Play.P1, "right", "Pyromancer"), (Play.P1, "up", "Hacker"),
            (Play.P2, "right", "Pyromancer"), (Play.P2, "down", "Pyromancer"), (Play.P2, "left", "Plague Doctor"),
            (Play.P2, "down", "Tiki"), (Play.P2, "right", "Hacker"), (Play.P2, "down", "Pyromancer")
        };
        foreach (var tempStep in tempSteps)
        {
            Host.Press(tempStep.Device, tempStep.Button);
            Assert.Equal(tempStep.Mask, HoverName(tempStep.Device == Play.P1 ? 0 : 1));
        }

        // P2's cursor ends on mask 4, the bottom row's first column: x -3, y -2.
        var tempCursor = Object.FindObjectsOfType<CursorPlacement>()[1].transform.position;
        Assert.Equal((-3f, -2f), (tempCursor.x, tempCursor.y));
    }

    [Fact]
    public void LockingBothMasksLoadsTheBattleWithThem()
    {
        Play.ToSelect();
        Host.Press(Play.P1, "east");
        Host.Press(Play.P2, "east");
        Host.Press(Play.P1, "right");
        Assert.Contains("♪ sfx_cursor_select", Play.Heard(() => Host.Press(Play.P1, "north")));
        Host.Press(Play.P1, "west");
        Host.Run(2.5f);
        // With only P1's mask locked, the scene stays at select (build index 1).
        Assert.Equal(1, UnitySceneManager.GetActiveScene().buildIndex);

        // P2's cursor is still on its starting mask, Plague Doctor. This press locks it, and with
        // both masks locked the battle scene, index 2, loads.
        Host.Press(Play.P2, "south");
        Host.Run(2.5f);
        Assert.Equal(2, UnitySceneManager.GetActiveScene().buildIndex);
        // Locked masks are stored by player, in lower case without spaces.
        Assert.Equal("luchador", GameManager.Instance.CharacterSelectMask[0]);
        Assert.Equal("plaguedoctor", GameManager.Instance.CharacterSelectMask[1]);
        Assert.True(Play.Shows("Character1/Sprites/Mask: mask_luchador"));
        Assert.True(Play.Shows("Character2/Sprites/Mask: mask_plaguedoctor"));
    }
}
