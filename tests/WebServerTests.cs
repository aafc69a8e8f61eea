// What the game asks its web servers (the stand-in in its own process).
using System;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WebServerTests
{
    /// <summary>
    /// Scene paths shared by the tests; each builds on the one before it.
    /// </summary>
    const string MM = "/Canvas/MainMenu", NLS = MM + "/newLevelSelect", LS = NLS + "/LevelScreen", RK = LS + "/Ranking",
        FLS = "/Canvas/FirstLoadingScreen";
    /// <summary>
    /// The prefix of the bundle URLs the game requests first; the cache checks use it to tell the
    /// root's copy from a mirror's.
    /// </summary>
    const string Root = "http://www.kitegame.example/projects/realkite/bundles/";

    // A player past the name prompt and the tutorial, with the given stages ("unlocked,time,score" each).
    static void Player(string name, params string[] stages)
    {
        // A saved name and showTutorial2 at 0 take the start past the name prompt and the
        // tutorial.
        PlayerPrefs.SetString("optionsValues", name + "£False");
        PlayerPrefs.SetInt("showTutorial2", 0);
        // LevelData always holds ten stages joined by '|': two given stages get eight
        // "False,0000000,0" after them; more than ten makes the Repeat count negative and throws.
        if (stages.Length > 0)
            PlayerPrefs.SetString("LevelData", string.Join("|", stages.Concat(Enumerable.Repeat("False,0000000,0", 10 - stages.Length))));
    }

    static void OpenStage(int stage)
    {
        // Play opens the stage map, whose buttons are named by stage number.
        TestGame.Click(MM + "/MainButtons/bt_Play");
        TestGame.Click(NLS + "/ScrollMap/LevelButtons/" + stage);
    }

    /// <summary>
    /// Each ranking row becomes "number name value" from its three texts in child order, e.g. "#1
    /// Rita 30"; the third text shows the score or the time, depending on the list.
    /// </summary>
    static string[] Lines() =>
        Enumerable.Range(0, TestGame.Find(RK + "/mask_Ranking/List").transform.childCount)
            .Select(i => TestGame.Find(RK + "/mask_Ranking/List").transform.GetChild(i))
            .Select(l => string.Join(" ", new[] { "txt_Number", "txt_Name", "txt_Time" }.Select(t => l.Find(t).GetComponent<Text>().text)))
            .ToArray();

    static void AsDevice(string id, Action run)
    {
        // DEVICE_ID names the device the game reports as; clearing it in finally keeps the next
        // start from reusing the id even when run throws.
        Environment.SetEnvironmentVariable("DEVICE_ID", id);
        try { run(); }
        finally { Environment.SetEnvironmentVariable("DEVICE_ID", null); }
    }

    [Theory]
    [InlineData("", "Content")]
    [InlineData("net", "NoConnection")]
    public void TheFirstStageUnlockAsksTheConnectionFirst(string down, string shown)
    {
        using var server = new WebServer(down);
        TestGame.Start(prefs: () => Player("Ana"));
        OpenStage(1);
        TestGame.Click(LS + "/bt_FirstLevel");

        // Exactly one of the two answers shows, and the loading kite is gone once the check has
        // answered.
        Assert.True(TestGame.Shown(LS + "/ConfirmFirstLevel/" + shown));
        Assert.False(TestGame.Shown(LS + "/ConfirmFirstLevel/" + (shown == "Content" ? "NoConnection" : "Content")));
        Assert.False(TestGame.Shown(LS + "/ConfirmFirstLevel/kiteLoading"));
    }

    [Fact]
    public void TheStageRankingListsEveryDeviceBestFirstWithTheOwnLineHighlighted()
    {
        using var server = new WebServer();
        // The rival's start and stage opening happen first, so the ranking Ana opens afterwards
        // holds Rita's stage 1 record beside her own.
        AsDevice("rival", () =>
        {
            TestGame.Start(prefs: () => Player("Rita", "True,00:00:50.500,30", "True,00:01:10.000,4"));
            OpenStage(2);
        });
        AsDevice("mine", () =>
        {
            TestGame.Start(prefs: () => Player("Ana", "True,00:01:05.250,12", "True,00:00:40.000,9"));
            OpenStage(1);

            // The survivor list shows first and orders by score, highest first: 30 above 12.
            Assert.Equal(new[] { "#1 Rita 30", "#2 Ana 12" }, Lines());
            var own = TestGame.Find(RK + "/mask_Ranking/List").transform.GetChild(1);
            // Ana's row is the second and gets the highlight (227,187,67) with a white name, while
            // Rita's row keeps another color.
            Assert.Equal(new Color32(227, 187, 67, 255), (Color32)own.GetComponent<Image>().color);
            Assert.Equal(Color.white, own.Find("txt_Name").GetComponent<Text>().color);
            Assert.NotEqual(new Color32(227, 187, 67, 255), (Color32)TestGame.Find(RK + "/mask_Ranking/List").transform.GetChild(0).GetComponent<Image>().color);

            TestGame.Click(RK + "/bt_TimeList");
            // The time list puts the shorter time first: 00:00:50.500 is shown as 00'50''500,
            // ahead of 01'05''250.
            Assert.Equal(new[] { "#1 Rita 00'50''500", "#2 Ana 01'05''250" }, Lines());
            TestGame.Click(RK + "/bt_SurvivorList");
            // Switching back gives the score order again.
            Assert.Equal(new[] { "#1 Rita 30", "#2 Ana 12" }, Lines());
        });
    }

    [Fact]
    public void AStageNobodyPlayedGivesEmptyListsAndNoLines()
    {
        using var server = new WebServer();
        TestGame.Start(prefs: () => Player("Ana", "True,00:01:05.250,12"));
        // Nobody has a stage 3 record, so both lists come back empty, and an empty answer shows
        // neither the loader nor the error.
        OpenStage(3);

        Assert.Empty(Lines());
        Assert.False(TestGame.Shown(RK + "/kiteLoader"));
        Assert.False(TestGame.Shown(RK + "/txt_Error"));
        TestGame.Click(RK + "/bt_TimeList");
        Assert.Empty(Lines());
    }

    [Fact]
    public void WithTheRankingServerDownTheErrorTextShows()
    {
        // With only the ranking service down, the error text replaces the loader and no rows are
        // built.
        using var server = new WebServer("ranking");
        TestGame.Start(prefs: () => Player("Ana"));
        OpenStage(1);

        Assert.True(TestGame.Shown(RK + "/txt_Error"));
        Assert.False(TestGame.Shown(RK + "/kiteLoader"));
        Assert.Empty(Lines());
    }

    // A time mode round on stage 1, then the game over screen the round ends on.
    static void GameOver()
    {
        // The round is not played; EnableGameOverScreen is called directly after choosing time
        // mode on stage 1.
        OpenStage(1);
        TestGame.Click(LS + "/GameMode/bt_Time");
        TestGame.Get<ScrMenu>("/Canvas/_MainScript").EnableGameOverScreen();
    }

    [Theory]
    [InlineData("en_US.UTF-8", "Tip: cut the other kites' lines by crossing them from above.", "Tips> Watch a small video and get some rare kites or coins!")]
    [InlineData("pt_BR.UTF-8", "Dica: corte as linhas das outras pipas cruzando-as por cima.", "Dica> Assista a um pequeno vídeo e ganhe pipas raras ou moedas!")]
    [InlineData("es_ES.UTF-8", "Consejo: corta los hilos de las otras cometas cruzándolos por arriba.", "Consejos> Vea un video corto y gane monedas o cometas raras!")]
    public void TheGameOverScreenShowsTheOnlineTipInThePlayersLanguageThenTheLocalTips(string culture, string online, string local)
    {
        using var server = new WebServer();
        string saved = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", culture);
        // These statics outlive a TestGame.Start inside one process; resetting them makes the
        // online tip load and show again as at a fresh launch.
        SaveLoad.tipOnlineLoaded = ScrMenu.tipOnlineShowed = false; // a new run of the app
        try
        {
            TestGame.Start(prefs: () => Player("Ana", "True,0000000,0"));
            GameOver();
            Assert.True(TestGame.Shown("/Canvas/Tips"));
            // The first game over shows the online tip in the player's language; the second one,
            // after going home, shows a local tip, so the online tip shows once a run.
            Assert.Equal(online, TestGame.Text("/Canvas/Tips/Text"));
            TestGame.Click("/Canvas/GameOver/bt_Home");
            GameOver();
            Assert.Equal(local, TestGame.Text("/Canvas/Tips/Text"));
        }
        finally { Environment.SetEnvironmentVariable("LC_ALL", saved); }
    }

    [Fact]
    public void WithoutTheOnlineTipTheLocalTipsComeInTurn()
    {
        using var server = new WebServer("tip");
        // The tip service is down and the statics are reset, so only local tips can show.
        SaveLoad.tipOnlineLoaded = ScrMenu.tipOnlineShowed = false;
        // Starting from nextTip 11, the game over shows the expected tip and saves nextTip as 1,
        // so the local tips wrap around.
        TestGame.Start(prefs: () => { Player("Ana", "True,0000000,0"); PlayerPrefs.SetInt("nextTip", 11); });

        GameOver();
        Assert.Equal("Tips> Pay attention to the Special Events, they give you great prizes!", TestGame.Text("/Canvas/Tips/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("nextTip"));
    }

    [Fact]
    public void TheVideoLinkOpensTheAddressWithTheServersCode()
    {
        using var server = new WebServer();
        TestGame.Start(prefs: () => Player("Ana"));
        // The game hides bt_Youtube when it lays out its texts; its handler is the game's own.
        TestGame.Get<ScrMenu>("/Canvas/_MainScript").bt_youtube();
        // The short run lets the handler print; Printed holds every Engine.Print line since Start.
        Engine.Run(0.1f);

        Assert.Contains("OpenURL: https://www.youtube.com/watch?v=kT3xVid0001", TestGame.Printed);
    }

    static string Stats(WebServer server)
    {
        using var http = new HttpClient();
        return http.GetStringAsync(server.Base + "/www.games-portal.example/projects/general/interGamesStats.php").Result;
    }

    [Theory]
    [InlineData("", 1, "dev1,1,1")]
    [InlineData("promo", 0, "")]
    public void ThePromotionCheckRecordsTheInstallWhenThePromotionIsOn(string down, int asked, string stats)
    {
        using var server = new WebServer(down);
        // The static survives between tests, so it is cleared as a fresh launch would have it
        // before the check runs.
        UnityAdsManager.btPromoEnabled = false; // as a new process has it
        AsDevice("dev1", () => TestGame.Start(prefs: () => Player("Ana")));

        Assert.Equal(asked, PlayerPrefs.GetInt("askPromotion"));
        // With the promotion on, askPromotion becomes 1 and one line "dev1,1,1" is recorded; with
        // the promotion service down, askPromotion stays 0 and nothing is recorded.
        Assert.Equal(stats, Stats(server));
    }

    static CachingLoadExample Caching() => TestGame.Get<CachingLoadExample>("/Canvas/_MainScript");

    // DefaultSkybox waits 2 s per try: three tries and the no-connection screen take about 8 s.
    const float AllTries = 9f;

    [Fact]
    public void TheFirstSkyboxHidesTheLoadingScreen()
    {
        using var server = new WebServer();
        TestGame.Start(prefs: () => Player("Ana"));
        // 2.5 s covers the first 2 s try, after which the root's bundle is cached at version 1.
        Engine.Run(2.5f);

        Assert.False(TestGame.Shown(FLS));
        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox.name);
        Assert.True(Caching().defaultSkyboxLoaded);
        Assert.True(UnityEngine.Caching.IsVersionCached(Root + "lvl1_FavelaRoff.unity3d", 1));
    }

    [Theory]
    [InlineData("root", "https://mirror1.example/lvl1_FavelaRoff.unity3d?dl=1")]
    [InlineData("root,mirror1", "https://mirror2.example/lvl1_FavelaRoff.unity3d?dl=1")]
    public void AFailingRootFallsBackToTheMirrorsInTurn(string down, string served)
    {
        using var server = new WebServer(down);
        TestGame.Start(prefs: () => Player("Ana"));
        // AllTries covers every try, and each failing source passes the request to the next: root
        // down gives mirror1, root and mirror1 down give mirror2.
        Engine.Run(AllTries);

        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox.name);
        Assert.True(UnityEngine.Caching.IsVersionCached(served, 1));
        Assert.False(TestGame.Shown(FLS + "/btTryAgain"));
    }

    [Fact]
    public void WithNoServerTheLoadingScreenSaysNoConnectionAndTryAgainStartsOver()
    {
        using (new WebServer("all"))
        {
            TestGame.Start(prefs: () => Player("Ana"));
            Engine.Run(AllTries);
        }
        Assert.True(TestGame.Shown(FLS));
        Assert.Equal("No Connection", TestGame.Text(FLS + "/txt_Percent"));
        Assert.True(TestGame.Shown(FLS + "/btTryAgain"));
        Assert.False(TestGame.Shown(FLS + "/firstSkyboxLoader"));
        // The skybox may still be null here, hence the null-conditional.
        Assert.NotEqual("lvl1_FavelaRoff", RenderSettings.skybox?.name);

        // Starting this server sets WWW_BASE again before the click, so the retry reaches it.
        using var online = new WebServer();
        TestGame.Click(FLS + "/btTryAgain");
        Engine.Run(2.5f);
        Assert.False(TestGame.Shown(FLS));
        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox.name);
    }

    [Fact]
    public void APendingStageDownloadsAtTheStartAndIsMarkedDone()
    {
        using var server = new WebServer();
        // 2fase at 2 marks the pending download; after the start the stage 3 bundle is cached, its
        // skybox applied and 2fase set to 1.
        TestGame.Start(prefs: () => { Player("Ana", "False,0000000,0", "False,0000000,0", "True,0000000,0"); PlayerPrefs.SetInt("2fase", 2); });
        Engine.Run(3f);

        Assert.Equal(1, PlayerPrefs.GetInt("2fase"));
        Assert.True(UnityEngine.Caching.IsVersionCached(Root + "lvl3_JapanBridge.unity3d", 1));
        Assert.Equal("lvl3_JapanBridge", RenderSettings.skybox.name);
    }

    [Fact]
    public void ApplyChangesTakesTheCachedBundleAndKeyBClearsTheCache()
    {
        using (new WebServer())
        {
            TestGame.Start(prefs: () => Player("Ana"));
            Engine.Run(2.5f);
        }
        // From here on only the cache can serve.
        RenderSettings.skybox = null;

        // The server is gone and the skybox cleared, so the skybox ApplyChanges(0) applies can
        // only come from the cache.
        Caching().ApplyChanges(0);
        Engine.Run(0.5f);
        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox.name);

        // The B key clears the cache the previous step relied on.
        Commands.Execute("key B");
        Assert.False(UnityEngine.Caching.IsVersionCached(Root + "lvl1_FavelaRoff.unity3d", 1));
    }

    [Fact]
    public void OnlineTheStageSkyboxComesFromTheMirrorWhenTheRootFails()
    {
        using var server = new WebServer("root");
        TestGame.Start(prefs: () =>
        {
            Player("Ana", "True,0000000,0");
            // Slot 1 of the inventory is owned and lastKite points at it, set before the start
            // like lastServer.
            PlayerPrefs.SetString("KiteInventory", "True-999/True-2");
            PlayerPrefs.SetInt("lastKite", 1);
            PlayerPrefs.SetString("lastServer", "4");
        });
        TestGame.Click(GameScene.MB + "/bt_Online");
        // Clearing the skybox after the menu opens means the one checked below must come from the
        // stage load.
        RenderSettings.skybox = null;
        TestGame.Click(OnlineScene.NM + "/LevelSelect/buttonsBackground/1");
        TestGame.Click(OnlineScene.NM + "/GameMode/bt_QuickMatch");
        Engine.Run(0.5f);

        // Quick match loads the Online scene; with the root down, the bundle is cached under the
        // mirror's address.
        Assert.Equal("Online", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox.name);
        Assert.True(UnityEngine.Caching.IsVersionCached("https://www.dropbox.com/s/examplea01/lvl1_FavelaRoff.unity3d?dl=1", 1));
    }
}
