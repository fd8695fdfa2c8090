/*
 * Exercises the UI around play: paid hint pages, the coin and advert panels, the sliding options
 * bar, the tool inventory, the Back button with GameController's close-up list, and the timed
 * advert notice. Tests set coins ("Counts") and flags in PlayerPrefs directly, click through the
 * Game helpers, then read saved values, on-screen text and which objects exist. Panels are looked
 * up by clone name, so a panel missing after a wait has been destroyed or hidden, as the
 * individual asserts show.
 */
using System.Globalization;
using GameContent;
using GameFrame;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class FrameTests
{
    [Fact]
    public void HintPagesCostFiveCoinsEachAndEveryThirdCloseShowsTheAdNotice()
    {
        Game.Start();
        // Level 2 starts with 12 coins. After opening, paging forward, back and forward again, the
        // count is 2: two page purchases of five coins each.
        Tips.level = 2;
        PlayerPrefs.SetInt("Counts", 12);
        Game.Click("Canvas/TipsButton", 1);
        Assert.Equal("1/45", Game.Text("TipsPanel(Clone)/Page"));
        Assert.Equal("Put all three keys into the keyholes.", Game.Text("TipsPanel(Clone)/Text"));
        Assert.Null(Game.Find("TipsPanel(Clone)/Last"));
        Game.Click("TipsPanel(Clone)/Next");
        Assert.Equal("2/45", Game.Text("TipsPanel(Clone)/Page"));
        Game.Click("TipsPanel(Clone)/Last");
        Game.Click("TipsPanel(Clone)/Next");
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
        // With only 2 coins the next page is refused. The tips panel closes and the coin advert
        // panel opens under ShopRoot instead.
        Game.Click("TipsPanel(Clone)/Next", 1);
        Assert.Null(Game.Find("TipsPanel(Clone)"));
        Assert.NotNull(Game.Find("Canvas/ShopRoot/UnityADPanel(Clone)"));
        // The tips panel is closed three times in this test, and only the third close brings up
        // the advert notice. The reopened panel also remembers page 2.
        Game.Click("Canvas/TipsButton", 1);
        Game.Click("TipsPanel(Clone)/Close", 1);
        Assert.Null(Game.Find("NowShowADPanel(Clone)"));
        Game.Click("Canvas/TipsButton", 1);
        Assert.Equal("2/45", Game.Text("TipsPanel(Clone)/Page"));
        Game.Click("TipsPanel(Clone)/Close", 1);
        Assert.Null(Game.Find("TipsPanel(Clone)"));
        Assert.NotNull(Game.Find("NowShowADPanel(Clone)"));
    }

    [Fact]
    public void CheckPermissionOpensABoughtPageSpendsFiveCoinsOrRefuses()
    {
        Game.Start();
        // TipsG1T3 = 6 marks page 3 of level 1 as bought, so it opens at no cost. Page 4 with 4
        // coins is refused and nothing is spent.
        PlayerPrefs.SetInt("TipsG1T3", 6);
        PlayerPrefs.SetInt("Counts", 4);
        Assert.True(UIManager.CheckPermission(3));
        Assert.False(UIManager.CheckPermission(4));
        Assert.Equal(4, PlayerPrefs.GetInt("Counts"));
        // With 7 coins, page 4 costs 5 and leaves 2. The page is saved as bought, stored as
        // SaveBuy, and the coin label becomes X2.
        PlayerPrefs.SetInt("Counts", 7);
        Assert.True(UIManager.CheckPermission(4));
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG1T4"));
        Assert.Equal("TipsG1T4", PlayerPrefs.GetString("SaveBuy"));
        Assert.Equal("X2", Game.Text("Canvas/GoldCount"));
        // With TipsG1 set to 6, page 9 opens without spending, so the level-wide value covers
        // pages that were never bought one by one.
        PlayerPrefs.SetInt("TipsG1", 6);
        Assert.True(UIManager.CheckPermission(9));
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
    }

    [Fact]
    public void CoinPanelGivesThreeCoinsAVideoOrTheNoVideoPanel()
    {
        Game.Start();
        // The first Close click leaves the coin panel in place; only the second one removes it.
        Game.Click("Options/GoldButton", 0.1f);
        Game.Click("UnityADPanel(Clone)/Panel/Close", 1);
        Assert.NotNull(Game.Find("UnityADPanel(Clone)"));
        Game.Click("UnityADPanel(Clone)/Panel/Close", 1);
        Assert.Null(Game.Find("UnityADPanel(Clone)"));
        Game.Click("Canvas/UnityADButton", 1);
        Assert.Equal("3", Game.Text("UnityADPanel(Clone)/Getting/Count"));
        Assert.Equal("Watch a video to get 3 coins!", Game.Text("UnityADPanel(Clone)/ExplainText"));
        // Before Advertisement.Initialize is called again with an empty id, Video grants 3 coins
        // and closes the panel. Afterwards the explanation text differs, Video adds nothing, and
        // the no-video panel opens instead.
        Game.Click("UnityADPanel(Clone)/Video", 1);
        Assert.Null(Game.Find("UnityADPanel(Clone)"));
        Assert.Equal(3, PlayerPrefs.GetInt("Counts"));
        Advertisement.Initialize("");
        Game.Click("Canvas/OptionButton", 1);
        Game.Click("Options/ADButton", 1);
        Assert.NotEqual("Watch a video to get 3 coins!", Game.Text("UnityADPanel(Clone)/ExplainText"));
        Game.Click("UnityADPanel(Clone)/Video", 1);
        Assert.Equal(3, PlayerPrefs.GetInt("Counts"));
        Game.Click("Canvas/TipsRoot/noVideoPanel(Clone)/close", 1);
        Assert.Null(Game.Find("noVideoPanel(Clone)"));
        // Closing the no-video panel must also remove the dark backdrop; Unity's bool conversion
        // of the lookup result is false when nothing is found.
        Assert.False(Game.Find("Canvas/BigBlackBG"));
    }

    [Fact]
    public void OptionsBarTogglesHidesItselfAndLeadsToTheMenuAndMoreGames()
    {
        Game.Start();
        Game.Click("Canvas/OptionButton", 1);
        // After this click the bar is inactive. Transform.Find, unlike GameObject.Find, still
        // reaches inactive children, so the hidden bar can be read at x = -12.
        Assert.Null(Game.Find("Canvas/Options"));
        Assert.Equal(-12, Game.Find("Canvas").transform.Find("Options").position.x, 3);
        PlayerPrefs.SetInt("Counts", 8);
        // Reopening the bar slides it to x = -4 and refreshes the coin label from the saved count.
        // After 2.7 s, both the bar and the label have hidden themselves.
        Game.Click("Canvas/OptionButton", 1);
        Assert.Equal(-4, Game.Find("Canvas/Options").transform.position.x, 3);
        Assert.Equal("X8", Game.Text("Canvas/GoldCount"));
        Engine.Wait(2.7f);
        Assert.Null(Game.Find("Canvas/Options"));
        Assert.Null(Game.Find("Canvas/GoldCount"));
        Game.Click("Canvas/OptionButton", 1);
        Game.Click("Options/MoreGameButton");
        // The more-games button is checked only through the [OpenURL] line captured in
        // Game.Output.
        Assert.Contains("[OpenURL] ", Game.Output.ToString());
        Game.Click("Options/MenuButton", 0.1f);
        // Going to the menu unloads the game Canvas, while SoundsManager survives the scene
        // change.
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        Assert.Null(Game.Find("Canvas"));
        Assert.NotNull(Game.Find("SoundsManager"));
    }

    [Fact]
    public void InventoryReadsChoosesUsesAndRemovesToolsAndGrowsWhenFull()
    {
        Game.Start();
        // A new tool's picture stays hidden until about 0.7 s after InitTool, and the tool takes
        // the first slot in Tools.
        Transform key = UIManager.InitTool("Z1_TheKey1", 2, new Vector3(5, 5, 0));
        Assert.False(key.Find("ToolPic").gameObject.activeSelf);
        Engine.Wait(0.7f);
        Assert.True(key.Find("ToolPic").gameObject.activeSelf);
        Assert.Equal("Z1_TheKey1", Game.Find("Tools").transform.GetChild(0).name);
        // ReadTool opens a close-up under UsingRoot, and clicking the backdrop dismisses it.
        Game.Click("Tools/Z1_TheKey1/ReadTool(Clone)", 0.5f);
        Assert.NotNull(Game.Find("Canvas/UsingRoot/Z1_TheKey1"));
        Game.Click("Canvas/BigBlackBG/Backdrop", 0.1f);
        Game.Click("Tools/Z1_TheKey1", 0.1f);
        Assert.Equal("Z1_TheKey1", UIManager.instance.GetCurrentToolName());
        Assert.Equal("Copper key", Game.Text("Canvas/ToolName"));
        // Clicking the chosen tool a second time deselects it, clearing the current name.
        Game.Click("Tools/Z1_TheKey1");
        Assert.Equal(string.Empty, UIManager.instance.GetCurrentToolName());
        bool used = false;
        // UseTool calls its callback once the use finishes and counts one use. DestroyTool empties
        // the slot, which is visible after the next frame.
        key.GetComponent<ClickOnTools>().UseTool(Vector3.zero, Vector3.up, () => used = true);
        Engine.Wait(0.5f);
        Assert.True(used);
        Assert.Equal(1, key.GetComponent<ClickOnTools>().useTimes);
        key.GetComponent<ClickOnTools>().DestroyTool();
        Engine.Frame(0);
        Assert.Equal(0, key.childCount);
        // Five tools give five slots, and the Tools bar ends at y = 4.2 after layout.
        for (int i = 0; i < 5; i++) UIManager.InitTool("Z1_TheKey2", 1);
        Engine.Wait(0.2f);
        Assert.Equal(5, Game.Find("Tools").transform.childCount);
        Assert.Equal(4.2f, Game.Find("Tools").transform.position.y, 3);
    }

    [Fact]
    public void BackUndoesTheNewestCloseUpOrBlacksTheScreenAndCleansTheCloseUps()
    {
        Transform room = Game.Start("Door.xml");
        var view = new GameObject("View");
        // View under secondaryRoot stands in as an open close-up. The delete list holds a drawer,
        // a null entry and a Box, so the cleanup has to cope with null entries.
        view.transform.SetParent(GameController.gameController.secondaryRoot);
        var drawer = new GameObject("Drawer");
        GameController.gameController.deleteList.AddRange(new[] { drawer, null, new GameObject("Box") });
        // The Back click destroys Box, and after No only one list entry remains.
        Game.Click("Door/Back");
        Assert.False(GameObject.Find("Box"));
        Game.Click("Door/No");
        Assert.Single(GameController.gameController.deleteList);
        // DelayBack on the room hides the drawer within 0.3 s. Then BackToMain blacks the screen,
        // hides its own button and destroys the close-up View.
        room.gameObject.AddComponent<DelayBack>();
        Engine.Wait(0.3f);
        Assert.False(drawer.activeSelf);
        Game.Click("Canvas/BackToMain", 0.1f);
        Assert.NotNull(Game.Find("Canvas/ScreenBlack"));
        Assert.Null(Game.Find("Canvas/BackToMain"));
        Assert.True(view == null);
    }

    [Fact]
    public void BackButtonWaitsWhileTheGameIsBusyAndDoesNothingWhileHidden()
    {
        Game.Start();
        // While isFree is false, a Back click brings no black screen. isFree is true again within
        // 1.1 s, and Back then works.
        GameController.gameController.isFree = false;
        Game.Click("Canvas/BackToMain", 1);
        Assert.Null(Game.Find("Canvas/ScreenBlack"));
        Engine.Wait(1.1f);
        Assert.True(GameController.gameController.isFree);
        Game.Click("Canvas/BackToMain");
        Assert.NotNull(Game.Find("Canvas/ScreenBlack"));
        GameController.gameController.deleteList.Add(new GameObject("Drawer"));
        // Called directly while the Back button is hidden, BackToMainDo leaves the new Drawer in
        // place.
        UIManager.instance.BackToMainDo();
        Assert.NotNull(GameObject.Find("Drawer"));
    }

    [Fact]
    public void PanelsPopInReplaceEachOtherAndCloseOnTheBackdrop()
    {
        Game.Start();
        // The shop panel starts at scale 0 with isFree false, and reaches scale 1 with isFree true
        // after 0.5 s.
        UIManager.ShowShopPanel();
        Transform shop = Game.Find("ShopPanel(Clone)").transform;
        Assert.Equal(0, shop.localScale.x);
        Assert.False(UIManager.instance.isFree);
        Engine.Wait(0.5f);
        Assert.Equal(1, shop.localScale.x, 3);
        Assert.True(UIManager.instance.isFree);
        Engine.Wait(3);
        Assert.NotNull(Game.Find("Canvas/Options"));
        // Showing another panel destroys the current one and records the new one's name. Clicking
        // the backdrop closes both the panel and the backdrop.
        UIManager.ShowUnityADPanel();
        Engine.Wait(0.5f);
        Assert.True(shop == null);
        Assert.Equal("UnityADPanel(Clone)", UIManager.instance.GetCurrentPanelName());
        Game.Click("Canvas/BigBlackBG/Backdrop", 0.1f);
        Assert.Null(Game.Find("UnityADPanel(Clone)"));
        Assert.Null(Game.Find("Canvas/BigBlackBG"));
    }

    [Fact]
    public void AdNoticeComesAfterTheIntervalInThreeLanguagesAndPlaysTheAdOnWatch()
    {
        Game.Start();
        // With a 3 s interval, the first room load brings no notice and the load after 3 s shows
        // talkToWatchVideo. The new room also replaces the old one under Main.
        UIManager.instance.showIntersectTime = 3;
        ClickToLoadScene.LoadMain("Z3", "Z3HallRight");
        Assert.Null(Game.Find("talkToWatchVideo(Clone)"));
        Engine.Wait(3);
        ClickToLoadScene.LoadMain("Z5", "Z5LeftRoom");
        Engine.Frame(0);
        Assert.NotNull(Game.Find("GameController/Main/Z5LeftRoom(Clone)"));
        Assert.Null(Game.Find("Z3HallRight(Clone)"));
        Game.Click("Canvas/talkToWatchVideo(Clone)", 0.1f);
        Assert.Null(Game.Find("talkToWatchVideo(Clone)"));
        // Two ShowIntersect calls in a row must still leave exactly one notice on the Canvas.
        ADManager.Instance.ShowIntersect();
        ADManager.Instance.ShowIntersect();
        Engine.Wait(0.5f);
        int notices = 0;
        foreach (Transform t in Game.Find("Canvas").transform) notices += t.name == "NowShowADPanel(Clone)" ? 1 : 0;
        Assert.Equal(1, notices);
        Assert.Equal("The advertising is going to be played!", Game.Text("NowShowADPanel(Clone)/root/taitl"));
        // removeAD opens the shop inside the notice. lookBtn logs the video and shrinks the
        // notice, which is gone after 0.2 s more with its static instance cleared.
        Game.Click("NowShowADPanel(Clone)/root/removeAD");
        Assert.NotNull(Game.Find("NowShowADPanel(Clone)/ShopPanel(Clone)"));
        Game.Click("NowShowADPanel(Clone)/root/lookBtn", 0.3f);
        Assert.Contains("[ad] video", Game.Output.ToString());
        Assert.InRange(Game.Find("NowShowADPanel(Clone)/root").transform.localScale.x, 0.01f, 0.99f);
        Engine.Wait(0.2f);
        Assert.Null(Game.Find("NowShowADPanel(Clone)"));
        Assert.True(NowShowADPanel.instance == null);
        // Each culture restarts the game and calls showADTime directly to check the translated
        // notice title.
        foreach (var (culture, title) in new[] { ("ja-JP", "もうすぐ広告が流れます！"), ("zh-CN", "即将播放广告了！") })
        {
            Game.Start(null, culture);
            UIManager.instance.showADTime(null);
            Assert.Equal(title, Game.Text("NowShowADPanel(Clone)/root/taitl"));
        }
    }
}
