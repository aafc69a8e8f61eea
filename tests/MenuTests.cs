// Level map, stages, kite shop, options, links and keys; the rules under them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game with preset PlayerPrefs, drives the UI by clicking hierarchy paths,
/// and checks shown objects, texts and the prefs written back.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Scene paths under the root canvas; each later constant builds on an earlier one, so a
    /// renamed parent object needs only one change here.
    /// </summary>
    const string C = "/Canvas", MM = C + "/MainMenu", MB = MM + "/MainButtons", KS = MM + "/KiteSelect",
        SLOTS = KS + "/SelectMask/KiteScroll", NLS = MM + "/newLevelSelect", LS = NLS + "/LevelScreen",
        MAP = NLS + "/ScrollMap/LevelButtons", OPT = C + "/Options";

    // Ten stages: the given ones first, the rest locked.
    static string Levels(params string[] first) =>
        string.Join("|", first.Concat(Enumerable.Repeat("False,0000000,0", 10 - first.Length)));

    // A player who has named themselves already, so the menu is there at the start.
    static void Menu(Action prefs = null) => TestGame.Start(prefs: () =>
    {
        // The options string holds the player name, a pound sign and the mute flag; the options
        // test reads it back as Bia£true after renaming and muting.
        PlayerPrefs.SetString("optionsValues", "Ana£false");
        PlayerPrefs.SetInt("showTutorial2", 0);
        // A test's own prefs run after these two, so they can add keys or overwrite these
        // defaults.
        prefs?.Invoke();
    });

    /// <summary>
    /// Looked up again on each use, so it follows the game started by the current test.
    /// </summary>
    static ScrMenu Scr => TestGame.Get<ScrMenu>(C + "/_MainScript");
    /// <summary>
    /// Reads the Image component's enabled flag, not whether the object is shown; the stage lock
    /// icons are checked this way.
    /// </summary>
    static bool Enabled(string path) => TestGame.Get<Image>(path).enabled;
    static bool Interactable(string path) => TestGame.Get<Button>(path).interactable;

    [Fact]
    public void LevelMapShowsTheEventTimerAndAStageScreenWithItsBestTimeAndScore()
    {
        Menu(() =>
        {
            PlayerPrefs.SetString("LevelData", Levels("True,00:01:05.2000000,7"));
            DateTime now = DateTime.Now;
            PlayerPrefs.SetString("dayEvent", now.AddMinutes(70).Ticks + "|" + now.AddMinutes(10).Ticks + "|1|12");
        });

        TestGame.Click(MB + "/bt_Play");
        Assert.True(TestGame.Shown(NLS));
        Assert.True(TestGame.Shown(MM + "/Confetti"));
        // About ten minutes are left, matching the second ticks value, now plus 10 minutes; 09:5x
        // is allowed because time passes between setting the pref and reading the text.
        Assert.Matches(@"^Event's End\n(09:5\d|10:00)$", TestGame.Text(NLS + "/ScrollMap/txt_EventTimer"));
        Assert.True(TestGame.Shown(MAP + "/1/event"));
        Assert.False(TestGame.Shown(MAP + "/2/event"));

        TestGame.Click(MAP + "/1");
        // The saved time 00:01:05.2 shows as minutes and seconds only, 01'05'', with the fraction
        // dropped; the score field 7 is shown as it is.
        Assert.Equal("01'05''", TestGame.Text(LS + "/levelImage/txt_Time"));
        Assert.Equal("7", TestGame.Text(LS + "/levelImage/txt_Score"));
        // Stage 1 takes index 0 of the menu script's stage images and skyboxes.
        Assert.Same(Scr.levelImages[0], TestGame.Get<Image>(LS + "/levelImage/background").sprite);
        Assert.Same(Scr.skyboxLevel[0], RenderSettings.skybox);
        // An unlocked stage offers the game modes and neither buying nor the free first stage.
        Assert.True(TestGame.Shown(LS + "/GameMode/bt_Time"));
        Assert.True(TestGame.Shown(LS + "/GameMode/bt_Event"));
        Assert.False(TestGame.Shown(LS + "/bt_BuyLevel"));
        Assert.False(TestGame.Shown(LS + "/bt_FirstLevel"));

        TestGame.Click(LS + "/bt_Close");
        Assert.False(TestGame.Shown(LS));
        Assert.True(TestGame.Shown(NLS + "/bt_Back"));
        TestGame.Click(NLS + "/bt_Back");
        Assert.False(TestGame.Shown(NLS));
        Assert.True(TestGame.Shown(MB));
    }

    [Fact]
    public void TheFirstStageIsFreeAndALaterOneIsBoughtForItsPrice()
    {
        // The server makes the connection check succeed; without it the free stage is refused, as
        // the no-connection test shows.
        using var server = new WebServer();
        Menu(() => PlayerPrefs.SetInt("PlayerMoney", 200));

        TestGame.Click(MB + "/bt_Play");
        TestGame.Click(MAP + "/3");
        // With no LevelData saved, stage 3 can be taken as the free first stage, so the free stage
        // need not be stage 1.
        TestGame.Click(LS + "/bt_FirstLevel");
        Assert.True(TestGame.Shown(LS + "/ConfirmFirstLevel/Content"));
        // Clicked on the Button itself to assert that onClick really ran: Click returns false when
        // the button is inactive, disabled, not interactable or covered.
        Assert.True(TestGame.Get<Button>(LS + "/ConfirmFirstLevel/Content/bt_Confirm").Click());
        // The chosen stage is stored by zero-based index, stage 3 giving 2, and it is already set
        // before the run below.
        Assert.Equal(2, PlayerPrefs.GetInt("2fase"));
        Engine.Run(0.6f);
        // After the run LevelData holds ten entries with only the third unlocked, each with an
        // empty time and a zero score.
        Assert.Equal(Levels("False,0000000,0", "False,0000000,0", "True,0000000,0"), PlayerPrefs.GetString("LevelData"));
        Assert.False(TestGame.Shown(LS + "/ConfirmFirstLevel"));
        Assert.True(TestGame.Shown(LS + "/GameMode"));
        // activeSelf reads the text's own flag, not its parents', so this checks that the text
        // itself was switched off.
        Assert.False(TestGame.Find(NLS + "/ScrollMap/txt_LevelChose").activeSelf);
        Assert.False(Enabled(MAP + "/3/lockImage"));
        Assert.True(Enabled(MAP + "/5/lockImage"));

        TestGame.Click(LS + "/bt_Close");
        TestGame.Click(MAP + "/5");
        // Stage 5 costs 150 and the player has 200, so the purchase goes through and leaves 50.
        Assert.Equal("150", TestGame.Text(LS + "/bt_BuyLevel/txt_LevelPrice/Text"));
        Assert.Equal("200", TestGame.Text(LS + "/bt_BuyLevel/txt_myMoney/Text"));
        TestGame.Click(LS + "/bt_BuyLevel/txt_LevelPrice");
        TestGame.Click(LS + "/ConfirmPurchase/Content/bt_Confirm");
        Engine.Run(0.6f);
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerMoney"));
        // Only the start is checked, through stage 5's unlocked flag; the rest of its entry and
        // the later stages are not pinned.
        Assert.StartsWith("False,0000000,0|False,0000000,0|True,0000000,0|False,0000000,0|True,",
            PlayerPrefs.GetString("LevelData"));
        Assert.False(TestGame.Shown(LS + "/bt_BuyLevel"));
        Assert.False(TestGame.Shown(LS + "/levelImage/Locked"));
        Assert.True(TestGame.Shown(LS + "/GameMode"));
    }

    [Fact]
    public void WithoutAConnectionTheStageIsNotOfferedAndTheNoticeCloses()
    {
        // No WebServer runs here, so the connection check fails.
        Menu();
        TestGame.Click(MB + "/bt_Play");
        TestGame.Click(MAP + "/3");
        TestGame.Click(LS + "/bt_FirstLevel");

        Assert.True(TestGame.Shown(LS + "/ConfirmFirstLevel/NoConnection"));
        Assert.False(TestGame.Shown(LS + "/ConfirmFirstLevel/Content"));
        TestGame.Click(LS + "/ConfirmFirstLevel/NoConnection/bt_Ok");
        Engine.Run(0.6f);
        Assert.False(TestGame.Shown(LS + "/ConfirmFirstLevel"));
        // Closing the notice writes no LevelData at all.
        Assert.False(PlayerPrefs.HasKey("LevelData"));
    }

    [Fact]
    public void ALockedStageCannotBeBoughtWithoutTheCoins()
    {
        Menu(() =>
        {
            PlayerPrefs.SetString("LevelData", Levels("True,0000000,0"));
            PlayerPrefs.SetInt("PlayerMoney", 149);
        });
        TestGame.Click(MB + "/bt_Play");
        TestGame.Click(MAP + "/2");

        Assert.True(TestGame.Shown(LS + "/levelImage/Locked"));
        Assert.False(TestGame.Shown(LS + "/GameMode"));
        // The price button is not interactable, so TestGame.Click reports that no click happened
        // and no purchase confirmation opens.
        Assert.False(Interactable(LS + "/bt_BuyLevel/txt_LevelPrice"));
        Assert.False(TestGame.Click(LS + "/bt_BuyLevel/txt_LevelPrice"));
        Assert.False(TestGame.Shown(LS + "/ConfirmPurchase"));
    }

    [Fact]
    public void TheLevelDataStringIsReadBackAndSavedTheSame()
    {
        // Both time forms, the seven zeros and a TimeSpan such as 00:00:40, must come back
        // unchanged.
        string saved = Levels("True,00:01:05.2000000,7", "False,0000000,0", "True,00:00:40,3");
        Menu(() => PlayerPrefs.SetString("LevelData", saved));
        var saveLoad = TestGame.Get<SaveLoad>(C + "/_MainScript");

        // Stages 1 and 3 are unlocked, so the count is 2 even though stage 2 between them is
        // locked; stage 3's best time 00:00:40 reads as 00'40''.
        Assert.Equal(2, saveLoad.unlockedLevelCount);
        Assert.Equal("00'40''", ((LevelData)saveLoad.levelArray[2]).getBestTime());
        Assert.False(Enabled(MAP + "/3/lockImage"));
        Assert.True(Enabled(MAP + "/2/lockImage"));
        // The key is deleted first, so the equality shows that SaveLevel wrote the string itself
        // rather than leaving the old value in place.
        PlayerPrefs.DeleteKey("LevelData");
        saveLoad.SaveLevel();
        Assert.Equal(saved, PlayerPrefs.GetString("LevelData"));
    }

    [Fact]
    public void KiteShopShowsAKiteThenBuysSellsAndChoosesIt()
    {
        Menu(() =>
        {
            PlayerPrefs.SetInt("PlayerMoney", 20);
            PlayerPrefs.SetInt("Tickets", 3);
            // Each entry is an owned flag and a count joined by a dash; kite 0's count of 999
            // shows as the infinity sign.
            PlayerPrefs.SetString("KiteInventory", "True-999/True-1/True-0/False-0/True-2");
        });

        TestGame.Click(MB + "/bt_Kites");
        Assert.True(TestGame.Shown(KS));
        Assert.Equal("20", TestGame.Text(KS + "/myMoney/money"));
        Assert.Equal("3", TestGame.Text(KS + "/totalTicketsIcon/txt_QuantTickets"));
        Assert.Equal("∞", TestGame.Text(SLOTS + "/0/Panel/Text"));

        // Kite 1: "Star", model 0 (with a tail), pattern 1, stats 5+4+4 = price 13, sold for 13 - 50% rounded up = 6.
        TestGame.Click(SLOTS + "/1/clickBt");
        Engine.Run(0.3f);
        Assert.Equal("Star", TestGame.Text(KS + "/txt_KiteName"));
        Assert.Equal("$13", TestGame.Text(KS + "/kitePrice/bkg/money"));
        Assert.Equal("$6", TestGame.Text(KS + "/kitePrice/bkgSell/moneySell"));
        Assert.False(TestGame.Shown(KS + "/isRare"));
        Assert.True(Interactable(KS + "/bt_Buy") && Interactable(KS + "/bt_Sell") && Interactable(KS + "/bt_SelectConfirm"));
        Assert.True(TestGame.Shown("/KiteMenu3D/Kite0"));
        // The kite model and the line renderer under p7 both use the texture named 1, the kite's
        // pattern.
        Assert.Equal("1", TestGame.Get<Renderer>("/KiteMenu3D/Kite0/Render").material.mainTexture.name);
        Assert.Equal("1", TestGame.Get<LineRenderer>("/KiteMenu3D/p7/lineRender").material.mainTexture.name);

        // Buying at 13 takes the money from 20 to 7 and the count from 1 to 02, written with two
        // digits; 7 is below the price and the buy button turns off.
        TestGame.Click(KS + "/bt_Buy");
        Assert.Equal("7", TestGame.Text(KS + "/myMoney/money"));
        Assert.Equal("02", TestGame.Text(SLOTS + "/1/Panel/Text"));
        Assert.False(Interactable(KS + "/bt_Buy"));

        // Selling pays 6, so the money goes from 7 to 13 and the count drops back to 01.
        TestGame.Click(KS + "/bt_Sell");
        Assert.Equal(13, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal("01", TestGame.Text(SLOTS + "/1/Panel/Text"));

        // The rare kite 4 has no buying price.
        TestGame.Click(SLOTS + "/4/clickBt");
        Assert.Equal("---", TestGame.Text(KS + "/kitePrice/bkg/money"));
        Assert.True(TestGame.Shown(KS + "/isRare"));

        TestGame.Click(SLOTS + "/1/clickBt");
        TestGame.Click(KS + "/bt_SelectConfirm");
        Assert.Equal(1, PlayerPrefs.GetInt("lastKite"));
        // The saved inventory keeps the five given entries unchanged and goes on with more entries
        // after them.
        Assert.StartsWith("True-999/True-1/True-0/False-0/True-2/", PlayerPrefs.GetString("KiteInventory"));
        Assert.False(TestGame.Shown(KS));
        Assert.True(TestGame.Shown(MB));
        // After leaving, the shop texts still show the chosen kite 1.
        Assert.Equal("Star", TestGame.Text(KS + "/txt_KiteName"));
        Assert.Equal("$13", TestGame.Text(KS + "/kitePrice/bkg/money"));
    }

    [Fact]
    public void SellingTheLastKiteClearsTheChoiceToTheFreeKite()
    {
        Menu(() =>
        {
            // Kite 1 is owned once and is the chosen kite.
            PlayerPrefs.SetString("KiteInventory", "True-999/True-1");
            PlayerPrefs.SetInt("lastKite", 1);
        });
        TestGame.Click(MB + "/bt_Kites");
        TestGame.Click(SLOTS + "/1/clickBt");
        TestGame.Click(KS + "/bt_Sell");

        Assert.Equal(0, PlayerPrefs.GetInt("lastKite"));
        // The 6 matches kite 1's sell price in the shop test.
        Assert.Equal(6, PlayerPrefs.GetInt("PlayerMoney"));
        // With the count at 00 the kite can be neither sold nor chosen, and the choice falls back
        // to kite 0.
        Assert.Equal("00", TestGame.Text(SLOTS + "/1/Panel/Text"));
        Assert.False(Interactable(KS + "/bt_Sell"));
        Assert.False(Interactable(KS + "/bt_SelectConfirm"));
        TestGame.Click(KS + "/bt_Back");
        // Back on the main buttons, the shop shows kite 0's name.
        Assert.Equal("Recycled", TestGame.Text(KS + "/txt_KiteName"));
    }

    [Fact]
    public void TheKiteListPutsOwnedKitesWithStockFirstThenOwnedWithoutThenTheRest()
    {
        Menu(() => PlayerPrefs.SetString("KiteInventory", "True-999/False-0/True-0/True-3/False-0/True-1"));
        TestGame.Click(MB + "/bt_Kites");

        Transform scroll = TestGame.Find(SLOTS).transform;
        // Slots are read in screen order: higher rows first, then left to right within a row.
        var order = Enumerable.Range(0, scroll.childCount).Select(i => scroll.GetChild(i))
            .OrderByDescending(t => t.GetComponent<Image>().rectTransform.anchoredPosition.y)
            .ThenBy(t => t.GetComponent<Image>().rectTransform.anchoredPosition.x)
            .Select(t => t.name).Take(7);
        // Owned with stock come first as 0, 3 and 5; owned without stock is 2; then the rest, 1, 4
        // and 6, where 6 has no entry in the string. Each group keeps index order.
        Assert.Equal(new[] { "0", "3", "5", "2", "1", "4", "6" }, order);
    }

    [Fact]
    public void OptionsSaveTheNameAndMuteAndPauseStopsTimeUntilResumed()
    {
        // Stage 1 is unlocked so that the pause part below can start a time run.
        Menu(() => PlayerPrefs.SetString("LevelData", Levels("True,0000000,0")));
        var audio = TestGame.Get<AudioSource>(C + "/_MainScript");

        TestGame.Click(MB + "/bt_Options");
        Assert.True(TestGame.Shown(OPT));
        TestGame.Click(OPT + "/bt_Info");
        // The Info button toggles: a second click plays the back state on the same animator.
        Assert.Equal("infoScreen", TestGame.Get<Animator>(OPT).currentState);
        TestGame.Click(OPT + "/bt_Info");
        Assert.Equal("infoScreenBack", TestGame.Get<Animator>(OPT).currentState);
        // The console command types Bia into the name field in place of Ana.
        Commands.Execute("type " + OPT + "/InputName Bia");
        TestGame.Click(OPT + "/bt_Mute");
        Assert.True(audio.mute);
        // Muting swaps the sprite on both mute buttons, the one in the options and the one on the
        // pause screen.
        Assert.Same(Scr.muteTexture[1], TestGame.Get<Image>(OPT + "/bt_Mute").sprite);
        Assert.Same(Scr.muteTexture[1], TestGame.Get<Image>(C + "/Pause/bt_Mute").sprite);
        TestGame.Click(OPT + "/bt_Back");
        Engine.Run(0.6f);
        Assert.False(TestGame.Shown(OPT));
        // Leaving the options saves the new name and the mute flag in lower case.
        Assert.Equal("Bia£true", PlayerPrefs.GetString("optionsValues"));

        TestGame.Click(MB + "/bt_Play");
        TestGame.Click(MAP + "/1");
        TestGame.Click(LS + "/GameMode/bt_Time");
        TestGame.Click(C + "/GamePlay/bt_Pause");
        // Pausing stops time entirely, and resuming brings the scale back to 1 after the 0.6 s
        // run.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(TestGame.Shown(C + "/Pause"));
        TestGame.Click(C + "/Pause/bt_Resume");
        Engine.Run(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TestGame.Shown(C + "/Pause"));
        Assert.True(TestGame.Shown(C + "/GamePlay"));
    }

    [Theory]
    [InlineData("Ana£False", false)] // as the name prompt writes it
    [InlineData("Ana£false", false)]
    [InlineData("Ana£true", true)]
    public void TheSavedOptionsStringSetsMuteAndTheMuteButtonTogglesIt(string saved, bool muted)
    {
        // Started directly rather than through Menu, so each case sets its own options string.
        TestGame.Start(prefs: () =>
        {
            PlayerPrefs.SetString("optionsValues", saved);
            PlayerPrefs.SetInt("showTutorial2", 0);
        });
        var audio = TestGame.Get<AudioSource>(C + "/_MainScript");

        // False and false both read as unmuted.
        Assert.Equal(muted, audio.mute);
        Assert.Same(Scr.muteTexture[muted ? 1 : 0], TestGame.Get<Image>(OPT + "/bt_Mute").sprite);
        // The handler flips the flag and always saves it in lower case, so Ana£False comes back as
        // Ana£true.
        Scr.bt_Mute();
        Assert.Equal(!muted, audio.mute);
        Assert.Equal("Ana£" + (muted ? "false" : "true"), PlayerPrefs.GetString("optionsValues"));
    }

    [Fact]
    public void TheLinksOpenTheirAddresses()
    {
        // The video address is built from the server's default video code, so the server must be
        // running.
        using var server = new WebServer();
        Menu();
        TestGame.Click(MB + "/bt_Options");
        TestGame.Click(OPT + "/bt_Info");
        foreach (var link in new[] { "bt_faceReal", "bt_faceAnim", "bt_welnoTra", "bt_credit1", "bt_credit2" })
            TestGame.Click(OPT + "/Info/" + link);
        Scr.bt_youtube(); // the game hides its button; the handler still opens the video it is told of
        Engine.Run(0.1f);

        // Only printed OpenURL lines are compared: the five Info links in the order they were
        // clicked, then the video.
        Assert.Equal(new[]
        {
            "OpenURL: https://www.facebook.com/example-kite-app", "OpenURL: https://www.facebook.com/example-studio",
            "OpenURL: http://www.studio.example", "OpenURL: http://creativecommons.org/licenses/by-sa/2.0/fr/",
            "OpenURL: https://soundcloud.com/example-musician", "OpenURL: https://www.youtube.com/watch?v=kT3xVid0001",
        }, TestGame.Printed.Where(p => p.StartsWith("OpenURL")));
    }

    [Fact]
    public void KeysTakeScreenshotsClearTheSavesAndEscapeGoesBackOnAndroid()
    {
        Menu(() => PlayerPrefs.SetInt("PlayerMoney", 30));
        // Each P press writes a screenshot with the next number, starting at 1.
        Commands.Execute("key P");
        Commands.Execute("key P");
        Assert.Equal(new[] { "Screenshot: ScreenShot-1.png", "Screenshot: ScreenShot-2.png" },
            TestGame.Printed.Where(p => p.StartsWith("Screenshot")));

        TestGame.Click(MB + "/bt_Kites");
        Commands.Execute("key Escape");
        Assert.True(TestGame.Shown(KS)); // not on the desktop
        // Escape acts once the platform is Android: it first closes the shop, then from the main
        // buttons it opens the quit prompt.
        Application.platform = RuntimePlatform.Android;
        Commands.Execute("key Escape");
        Assert.False(TestGame.Shown(KS));
        Assert.True(TestGame.Shown(MB));
        Commands.Execute("key Escape");
        Assert.True(TestGame.Shown(C + "/QuitGame"));
        // Cancel closes the prompt, and a further Escape opens it again for Quit.
        TestGame.Click(C + "/QuitGame/Cancel");
        Assert.False(TestGame.Shown(C + "/QuitGame"));
        Commands.Execute("key Escape");
        TestGame.Click(C + "/QuitGame/Quit");
        Assert.True(Engine.QuitRequested);

        // C clears the saves, so the money and options keys are gone.
        Commands.Execute("key C");
        Assert.False(PlayerPrefs.HasKey("PlayerMoney"));
        Assert.False(PlayerPrefs.HasKey("optionsValues"));
        // The default 5 would be returned if the key were missing, so 0 shows that showTutorial is
        // written as 0 after clearing.
        Assert.Equal(0, PlayerPrefs.GetInt("showTutorial", 5));
    }
}
