/*
 * Loads puzzle scenes (abacus door, turning tiles, shop marker, tile wall, clue notebook) and
 * checks that the right taps solve them. It also checks that solving saves state and logs the
 * solve sound, and that the Steps and GameSave helpers gate and restore progress. Sound checks
 * read SoundsManager's log lines from Game.Output.
 */
using GameContent;
using GameFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    [Fact]
    public void SoundsPlayOnceWhateverTheScenes()
    {
        Game.Start();
        Assert.Contains("[sound] PlayDelayed 2s Music", Game.Output.ToString());
        // A second SoundsManager is destroyed within a frame, leaving the first as the only
        // player.
        var copy = new GameObject("SoundsManager2").AddComponent<SoundsManager>();
        Engine.Frame(0);
        Assert.True(copy == null);
        SoundsManager.Play_magic();
        SoundsManager.PlaySound_Key();
        SoundsManager.instance.PauseMusic();
        // The three lines must be consecutive. Carriage returns are stripped so the check holds
        // with either line ending.
        Assert.Contains("[sound] PlayOneShot magic\n[sound] PlayOneShot KeySound\n[sound] Stop Music", Game.Output.ToString().Replace("\r", ""));
        UnityEngine.SceneManagement.SceneManager.LoadScene("MenuScene");
        Engine.Frame(0);
        // After MenuScene loads, the static helpers still play through the surviving instance.
        SoundsManager.PlaySound_Back();
        Assert.Contains("[sound] PlayOneShot Back", Game.Output.ToString());
    }

    [Fact]
    public void AbacusDoorOpensWhenTheBeadsAreTappedIntoItsOrder()
    {
        Transform abacus = Game.Start("AbacusDoor.xml");
        // The door stays shut after two taps and opens on the third, Bead0 again.
        Game.Click("Abacus/Bead0");
        Game.Click("Abacus/Bead2");
        Assert.False(abacus.Find("OpenDoor").gameObject.activeSelf);
        Game.Click("Abacus/Bead0", 0.2f);
        // Solving moves Bead0 to x = 1, saves OpenDoor as shown, and logs puzzleSolve.
        Assert.Equal(1, abacus.Find("Bead0").position.x, 3);
        Assert.Equal(-1, abacus.Find("Bead1").position.x, 3);
        Assert.True(abacus.Find("OpenDoor").gameObject.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("OpenDoor"));
        Assert.Contains("[sound] PlayOneShot puzzleSolve", Game.Output.ToString());
        // Once solved, tapping Bead1 no longer moves it.
        Game.Click("Abacus/Bead1", 0.2f);
        Assert.Equal(-1, abacus.Find("Bead1").position.x, 3);
    }

    [Fact]
    public void StepsAreNeededEachAndGameSaveShowsAndHidesMarkedObjects()
    {
        Transform abacus = Game.Start("AbacusDoor.xml");
        // An empty requirement passes. AddStep takes a comma list, and CheckStep needs every
        // listed step, in any order.
        Assert.True(Steps.CheckStep(""));
        Steps.AddStep("keys,clock");
        Assert.True(Steps.CheckStep("clock,keys"));
        Assert.False(Steps.CheckStep("clock,door"));
        PlayerPrefs.SetInt("OpenDoor", 6);
        PlayerPrefs.SetInt("Bead1", -6);
        // OpenHideObjs shows children saved as 6 and hides those saved as -6. Bead2, with no saved
        // value, stays active.
        GameSave.OpenHideObjs(abacus);
        Assert.True(abacus.Find("OpenDoor").gameObject.activeSelf);
        Assert.False(abacus.Find("Bead1").gameObject.activeSelf);
        Assert.True(abacus.Find("Bead2").gameObject.activeSelf);
    }

    [Fact]
    public void FourTilesTurnAroundTheTappedPoint()
    {
        Transform turn = Game.Start("Turn.xml");
        Game.Click("Turn/T0");
        // After the taps on T0, A sits at (1, 1) and D at (-1, 1).
        Game.Click("Turn/T0", 0.5f);
        Assert.Equal(new[] { 1f, 1f }, new[] { turn.Find("A").position.x, turn.Find("A").position.y });
        Assert.Equal(new[] { -1f, 1f }, new[] { turn.Find("D").position.x, turn.Find("D").position.y });
        var c4 = turn.GetComponent<Change4Positions>();
        Assert.Equal("A", c4[53].name);
        Assert.Equal("D", c4[74].name);
    }

    [Fact]
    public void ShopMarkerWrapsAtBothEndsAndEachIndexSolvesOnce()
    {
        Transform shop = Game.Start("Shop.xml");
        // Up from the start wraps the marker to y = -1.5, and Down from there wraps it to 1.5.
        Game.Click("Shop/Up");
        Assert.Equal(-1.5f, shop.Find("Marker").position.y, 3);
        Game.Click("Shop/Down");
        Assert.Equal(1.5f, shop.Find("Marker").position.y, 3);
        // Confirming at the wrong index hides Card. One step down, confirming shows it, saves
        // Z2Shop1 and logs puzzleSolve. The repeat confirm logs nothing new, so the split gives
        // two parts.
        Game.Click("Shop/Confirm", 0.5f);
        Assert.False(shop.Find("Card").gameObject.activeSelf);
        Game.Click("Shop/Down");
        Game.Click("Shop/Confirm");
        Assert.True(shop.Find("Card").gameObject.activeSelf);
        Assert.Equal("Soloved", PlayerPrefs.GetString("Z2Shop1"));
        Game.Click("Shop/Confirm");
        Assert.Equal(2, Game.Output.ToString().Split("puzzleSolve").Length);
    }

    [Fact]
    public void TileRowShiftsLeftAndTheWallOpensOnTheRightNumbers()
    {
        Transform wall = Game.Start("Tiles.xml");
        // One shift left puts Z3Num1 at x = 8 and Z3Num3 at 0, and Secret opens.
        Game.Click("Wall/ClickLeft", 0.3f);
        Assert.Equal(8, wall.Find("Z3Num1").position.x, 3);
        Assert.Equal(0, wall.Find("Z3Num3").position.x, 3);
        Assert.True(wall.Find("Secret").gameObject.activeSelf);
    }

    [Fact]
    public void CluesCombineByRecipeIntoNewCluesAndEndings()
    {
        Transform book = Game.Start("Notebook.xml");
        Engine.Wait(0.5f);
        // Clicking a clue on the Right adds it to the Left list. Combine with XS1 and XS2 shows
        // XS13, hides the used clues and saves them as -6.
        Game.Click("Right/XSB_XS1_");
        Game.Click("Right/XSB_XS2_");
        Assert.Equal(2, book.Find("Left").childCount);
        Game.Click("Notebook/Combine", 1);
        Assert.True(book.Find("Right/XSB_XS13_").gameObject.activeSelf);
        Assert.False(book.Find("Right/XSB_XS1_").gameObject.activeSelf);
        Assert.Equal(-6, PlayerPrefs.GetInt("XSB_XS1_"));
        // The new clue joins a larger recipe: these four clues give XS16 and empty the Left list.
        foreach (string n in new[] { "XSB_XS13_", "XSB_XS3_", "XSB_XS4_", "XSB_XS5_" }) Game.Click("Right/" + n);
        Game.Click("Notebook/Combine", 1);
        Assert.Equal(6, PlayerPrefs.GetInt("XSB_XS16_"));
        Assert.Equal(0, book.Find("Left").childCount);
        // Activating Pages and then Ending runs their scripts. With XS1 used and XS16 saved, XS1's
        // page is hidden, XS16's page and End2 show, and End1 does not.
        book.Find("Pages").gameObject.SetActive(true);
        Assert.False(book.Find("Pages/XSB_XS1_p").gameObject.activeSelf);
        Assert.True(book.Find("Pages/XSB_XS16_p").gameObject.activeSelf);
        book.Find("Ending").gameObject.SetActive(true);
        Engine.Frame(0);
        Assert.True(book.Find("Ending/End2").gameObject.activeSelf);
        Assert.False(book.Find("Ending/End1").gameObject.activeSelf);
    }

    [Fact]
    public void AWrongSetOfCluesGoesBackAndLocksCombineForASecond()
    {
        Transform book = Game.Start("Notebook.xml");
        Engine.Wait(0.5f);
        foreach (string n in new[] { "XSB_XS1_", "XSB_XS2_", "XSB_XS3_" }) Game.Click("Right/" + n);
        // Clicking a clue on the Left sends it back.
        Game.Click("Left/XSB_XS3_");
        Assert.Equal(2, book.Find("Left").childCount);
        Game.Click("Right/XSB_XS3_");
        // A set with no recipe returns every clue and produces nothing. Combine is replaced by a
        // Remain counter that shows 0 after 0.3 s, and one second later Combine is back and Remain
        // is gone.
        Game.Click("Notebook/Combine", 0.3f);
        Assert.Equal(0, book.Find("Left").childCount);
        Assert.False(book.Find("Right/XSB_XS13_").gameObject.activeSelf);
        Assert.Null(Game.Find("Notebook/Combine"));
        Assert.Equal("0", Game.Text("Notebook/Remain"));
        Engine.Wait(1);
        Assert.NotNull(Game.Find("Notebook/Combine"));
        Assert.Null(Game.Find("Notebook/Remain"));
    }
}
