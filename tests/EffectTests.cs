/*
 * Drives the door and effects scenes through Game.Start and simulated clicks, then checks the
 * scene tree, saved PlayerPrefs values and the inventory after waits of game time. Each test
 * begins from a reset engine, so its assertions depend only on its own steps.
 */
using GameFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    [Fact]
    public void AKeyToolPutInTheKeyholeShowsTheNextKeyAndIsUsedUp()
    {
        Transform door = Game.Start("Door.xml");
        UIManager.InitTool("Z1_TheKey2", 1);
        // Choosing the tool first makes it the current tool. The keyhole click then uses it up, so
        // the tool's slot ends with no children and the current tool name is empty.
        Game.Click("Tools/Z1_TheKey2");
        Game.Click("Door/Keyhole", 0.5f);
        Assert.True(door.Find("Key3").gameObject.activeSelf);
        Assert.False(door.Find("Key2").gameObject.activeSelf);
        Assert.False(door.Find("Keyhole").gameObject.activeSelf);
        // Saved values record visibility: 6 for an object now shown and -6 for one now hidden.
        // These are the same values GameSave.OpenHideObjs reads in PuzzleTests.
        Assert.Equal(6, PlayerPrefs.GetInt("Key3"));
        Assert.Equal(-6, PlayerPrefs.GetInt("Keyhole"));
        Assert.Equal(0, Game.Find("Tools/Z1_TheKey2").transform.childCount);
        Assert.Equal(string.Empty, UIManager.instance.GetCurrentToolName());
    }

    [Fact]
    public void TheRightToolOnTheClockAndTheSceneScriptsLoadTheNextRooms()
    {
        Transform door = Game.Start("Door.xml");
        UIManager.InitTool("Z1_TheKey1", 1);
        UIManager.InitTool("Z1_TheKey2", 1);
        // Clicking the slot with no tool chosen must not advance the clock, so the hand is still
        // absent.
        Game.Click("Door/Clock/Slot");
        Assert.Null(Game.Find("Door/Clock/Hand"));
        Game.Click("Tools/Z1_TheKey1");
        Game.Click("Door/Clock/Slot", 0.5f);
        Assert.NotNull(Game.Find("GameController/Main/Z3HallRight(Clone)"));
        Assert.NotNull(Game.Find("TimeChange(Clone)"));
        Assert.Equal(0, Game.Find("Tools/Z1_TheKey2").transform.childCount);
        // Waits add up. After 1.7 s the first time-change effect has been replaced by the XS one.
        // After 2.1 s more, that one is gone too and the clock has been destroyed.
        Engine.Wait(1.7f);
        Assert.NotNull(Game.Find("TimeChangeXS(Clone)"));
        Assert.Null(Game.Find("TimeChange(Clone)"));
        Engine.Wait(2.1f);
        Assert.Null(Game.Find("TimeChangeXS(Clone)"));
        Assert.True(door.Find("Clock") == null);
        // Adding these components at run time starts their scripts as a scene would. ShowToLoad
        // brings in the left room behind a black screen, and Z2SetMMFinish returns to the hall
        // room and removes the left room.
        new GameObject("ShowToLoad").AddComponent<ShowToLoad>();
        Engine.Wait(1.1f);
        Assert.NotNull(Game.Find("GameController/Main/Z5LeftRoom(Clone)"));
        Assert.NotNull(Game.Find("Canvas/ScreenBlack"));
        new GameObject("Finish").AddComponent<Z2SetMMFinish>();
        Engine.Wait(0.1f);
        Assert.NotNull(Game.Find("GameController/Main/Z3HallRight(Clone)"));
        Assert.Null(Game.Find("Z5LeftRoom(Clone)"));
    }

    [Fact]
    public void ACardFlipsToItsOtherSideAndBack()
    {
        Transform effects = Game.Start("Effects.xml");
        Game.Click("Effects/Card");
        // Half a second after the second click the card shows its other sprite and has scaled back
        // to x = 1. One more click flips it back to no sprite.
        Game.Click("Effects/Card", 0.5f);
        Assert.Equal("Paper", effects.Find("Card").GetComponent<Image>().sprite.name);
        Assert.Equal(1, effects.Find("Card").localScale.x, 3);
        Game.Click("Effects/Card", 0.5f);
        Assert.Null(effects.Find("Card").GetComponent<Image>().sprite);
    }

    [Fact]
    public void ScoreTypesOutFadesGoBeforeDestroyAndANoteClosesOnClick()
    {
        Transform effects = Game.Start("Effects.xml");
        Engine.Wait(0.5f);
        string typed = Game.Text("Effects/Score");
        // Halfway through, Score must hold a non-empty proper prefix of the final text, which
        // shows that it types out rather than appearing at once.
        Assert.True(typed.Length > 0 && typed.Length < 9 && "Score 100".StartsWith(typed), typed);
        Engine.Wait(0.5f);
        Assert.Equal("Score 100", Game.Text("Effects/Score"));
        Assert.NotNull(Game.Find("Effects/Medal"));
        Engine.Wait(1.3f);
        // At 1.8 s in total the fade's alpha is strictly between opaque and clear. By 2.2 s the
        // Fade object has been destroyed.
        Assert.InRange(effects.Find("Fade/Light").GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
        Engine.Wait(0.4f);
        Assert.Null(Game.Find("Effects/Fade"));
        Game.Click("Effects/Note", 0);
        // A zero-length frame lets the destroy caused by the click take effect before the check.
        Engine.Frame(0);
        Assert.Null(Game.Find("Effects/Note"));
    }
}
