// Scene "Online", reached from the menu's online button and played over the Photon stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : IDisposable
{
    /// <summary>
    /// Paths come from OnlineScene, so these tests and that helper always point at the same
    /// objects.
    /// </summary>
    const string NM = OnlineScene.NM, GP = OnlineScene.GP, PCM = OnlineScene.PCM;
    /// <summary>
    /// Field initializers run before the constructor body, so this keeps the value from before the
    /// test replaced it.
    /// </summary>
    readonly string lang = Environment.GetEnvironmentVariable("LC_ALL");
    /// <summary>
    /// The expected texts are the English ones, which is why the constructor sets LC_ALL to an
    /// English locale.
    /// </summary>
    readonly TranslatedTexts en = new TranslatedTexts("English");

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with the English locale.
    /// </summary>
    public OnlineTests() { Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8"); }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("LC_ALL", lang);
        // Cleared after every test, even one that never set it, so no test sees another's offline
        // setting.
        Environment.SetEnvironmentVariable("PHOTON_OFFLINE", null);
    }

    // From scene "Game": a player named Ana owning `quant` of kite 1 (and stages 1 and 2) clicks the online button.
    static void GoOnline(string lastServer = "4", int quant = 2)
    {
        TestGame.Start("Game", () =>
        {
            PlayerPrefs.SetString("optionsValues", "Ana£false");
            PlayerPrefs.SetString("KiteInventory", "True-999/True-" + quant);
            PlayerPrefs.SetInt("lastKite", 1);
            PlayerPrefs.SetInt("showTutorial", 0);
            // Stages 1 and 2 are unlocked and stage 3 is locked, which the lobby test relies on.
            PlayerPrefs.SetString("LevelData", "True,0000000,00|True,0000000,00|False,0000000,00");
            // Passing null leaves lastServer unsaved.
            if (lastServer != null) PlayerPrefs.SetString("lastServer", lastServer);
        });
        Assert.True(TestGame.Click(GameScene.MB + "/bt_Online"));
        // 0.2 s lets the scene switch and the connection finish before the caller looks at the
        // screen.
        Engine.Run(0.2f);
    }

    // Online, stage 1, quick match: in a new room with the own kite and three bots.
    static void InRoom(int quant = 2)
    {
        GoOnline(quant: quant);
        TestGame.Click(NM + "/LevelSelect/buttonsBackground/1");
        TestGame.Click(NM + "/GameMode/bt_QuickMatch");
        Engine.Run(0.3f);
    }

    static GameObject[] Kites(string tag) => GameObject.FindGameObjectsWithTag(tag);
    /// <summary>
    /// First throws if no player kite belongs to this client.
    /// </summary>
    static GameObject OwnKite() => Kites("Player").First(k => k.GetComponent<PhotonView>().isMine);

    // A kite's rope engaged with another's (as its radar would), then its life run out.
    static void Cut(GameObject kite, GameObject by, bool byBot)
    {
        // Sent to all clients with the cutter's view ID, so every copy of the kite records who cut
        // it.
        kite.GetComponent<PhotonView>().RPC("cutEngage", PhotonTargets.All, by.GetComponent<PhotonView>().viewID, true, byBot);
        // Setting life to zero after the engage is what cuts the kite on the next update.
        kite.GetComponent<KiteControl>().life = 0;
        Engine.Run(0.1f);
    }

    [Fact]
    public void SavedServerReconnectsAtStartAndTheServerCanBeChanged()
    {
        GoOnline(lastServer: "4");
        Assert.Equal("Online", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(TestGame.Shown(NM + "/LevelSelect"));
        Assert.False(TestGame.Shown(NM + "/TestConnection"));
        // The dropdown starts at the saved server index 4.
        Assert.Equal(4, TestGame.Get<Dropdown>(NM + "/TestConnection/ChooseHostServer/Dropdown").value);

        Assert.True(TestGame.Click(NM + "/LevelSelect/bt_Server"));
        Assert.Equal(en.txtChooseServer, TestGame.Text(NM + "/TestConnection/ChooseHostServer/Text"));
        TestGame.Get<Dropdown>(NM + "/TestConnection/ChooseHostServer/Dropdown").value = 2;
        Assert.True(TestGame.Click(NM + "/TestConnection/ChooseHostServer/bt_Connect"));
        Assert.True(TestGame.Shown(NM + "/LevelSelect"));
        Assert.Equal("2", PlayerPrefs.GetString("lastServer"));
        // A switch the player asked for must not show the disconnected panel.
        Assert.False(TestGame.Shown(NM + "/TestConnection/Disconnected")); // a chosen switch is no lost connection
    }

    [Fact]
    public void StageLobbyShowsItsImageAndSceneryAndCloses()
    {
        GoOnline();
        Assert.False(TestGame.Get<Button>(NM + "/LevelSelect/buttonsBackground/3").interactable); // locked offline
        Assert.True(TestGame.Click(NM + "/LevelSelect/buttonsBackground/2"));

        Assert.True(TestGame.Shown(NM + "/GameMode"));
        // The image name counts from 0, so stage 2 shows levelImage1, and its ambient colour is
        // levelAmbient[1].
        Assert.Equal("levelImage1", TestGame.Get<Image>(NM + "/GameMode/BkgBig").sprite.name);
        Assert.True(TestGame.Shown("/LevelObjects/Level_2"));
        Assert.False(TestGame.Shown("/LevelObjects/Level_1"));
        Assert.Equal(TestGame.Get<BuildGame>(NM).levelAmbient[1], RenderSettings.ambientLight);
        // Opening a stage joins the lobby, and closing it leaves the lobby.
        Assert.True(PhotonNetwork.insideLobby);

        Assert.True(TestGame.Click(NM + "/GameMode/bt_Close"));
        Assert.True(TestGame.Shown(NM + "/LevelSelect"));
        Assert.False(TestGame.Shown(NM + "/GameMode"));
        Assert.False(PhotonNetwork.insideLobby);
    }

    [Fact]
    public void QuickMatchWithNoRoomCreatesAPublicRoomWithTheStageTheme()
    {
        InRoom();
        // The name is publicRoom, the stage's theme and a number, which is 0 when no rooms are
        // listed.
        Assert.Equal("publicRoomFavela0", PhotonNetwork.room.name);
        Assert.True(PhotonNetwork.room.visible);
        Assert.True(TestGame.Shown(GP));
        Assert.False(TestGame.Shown(NM + "/GameMode"));
        Assert.Equal("levelTheme0", TestGame.Get<AudioSource>(OnlineScene.MS).clip.name);
    }

    [Fact]
    public void QuickMatchSkipsARoomNameThatTheRoomCountGivesWhenItIsTaken()
    {
        GoOnline();
        TestGame.Click(NM + "/LevelSelect/buttonsBackground/1");
        // Room 0 has closed; room 1 is still there, full, so the random join fails and one room is listed.
        PhotonNetwork.AddRemoteRoom("publicRoomFavela1", new TypedLobby("Favela", LobbyType.Default), 6, 6);
        TestGame.Click(NM + "/GameMode/bt_QuickMatch");
        Engine.Run(0.3f);
        // One room is listed, so the count would give publicRoomFavela1; that name is taken and
        // full, so the next number, 2, is used.
        Assert.Equal("publicRoomFavela2", PhotonNetwork.room?.name);
        Assert.True(TestGame.Shown(GP));
    }

    [Theory]
    [InlineData("", 0, "bt_Join", "unnamed")]
    [InlineData("kites", 0, "bt_Join", "missing")]
    [InlineData("kites", 6, "bt_Join", "full")]
    [InlineData("kites", 1, "bt_Create", "exists")]
    public void CustomRoomErrorsShowTheirText(string name, int playersInRoom, string button, string error)
    {
        GoOnline();
        TestGame.Click(NM + "/LevelSelect/buttonsBackground/1");
        // Custom rooms are named with the stage theme in front of the typed name; a count of 0
        // adds no room.
        if (playersInRoom > 0) PhotonNetwork.AddRemoteRoom("Favela" + name, new TypedLobby("Favela", LobbyType.Default), playersInRoom, 6, false);
        TestGame.Click(NM + "/GameMode/bt_CustomMatch");
        Commands.Type(PCM + "/nRoomName/InputField", name);
        Assert.True(TestGame.Click(PCM + "/" + button));

        // Every error except the unnamed one reads as the room text, then the typed name, then the
        // reason.
        string expected = error == "unnamed" ? en.roomUnnamed : en.txtTheRoom + name +
            (error == "missing" ? en.roomDoesntExist : error == "full" ? en.roomIsFull : en.roomAlreadyExist);
        Assert.Equal(expected, TestGame.Text(PCM + "/textError"));
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void InARoomKitesSpawnACutScoresAndALeaversSlotIsFreed()
    {
        InRoom();
        var net = TestGame.Get<NetworkManager>(NM);
        GameObject own = OwnKite();
        // Slot entries hold player IDs, and this client's player has ID 1.
        Assert.Equal(1, net.checkLineSlot[own.GetComponent<KiteControl>().lineSlotIndex]); // its rope slot taken
        Assert.Equal(3, Kites("BootKite").Length);
        Assert.Equal("Ana", TestGame.Text(GP + "/Scoreboard/0/name"));
        PhotonView pv = own.GetComponent<PhotonView>();
        // Name labels are named ownerId-viewID.
        Assert.Equal("Ana", TestGame.Text(GP + "/guiNames/" + pv.ownerId + "-" + pv.viewID));

        GameObject bot = Kites("BootKite")[0];
        Cut(bot, own, false);
        Assert.Equal("1", TestGame.Text(GP + "/Scoreboard/0/points"));
        Assert.Equal("KiteCut", bot.tag);
        Assert.Equal(3, Kites("BootKite").Length); // the master sends a new bot

        PhotonNetwork.AddRemotePlayer(2, "Bob");
        Engine.Run(0.1f);
        // A joining player takes a slot holding its ID 2, and that slot is freed when it leaves.
        Assert.Contains(2, net.checkLineSlot);
        PhotonNetwork.RemoveRemotePlayer(2);
        Engine.Run(0.1f);
        Assert.DoesNotContain(2, net.checkLineSlot);
        // After the leave, the first row still shows Ana, now with 0 points.
        Assert.Equal("0", TestGame.Text(GP + "/Scoreboard/0/points"));
        Assert.Equal("Ana", TestGame.Text(GP + "/Scoreboard/0/name"));
    }

    [Fact]
    public void TheMatchGoalEndsTheMatchAndTheNextMatchResetsPoints()
    {
        InRoom();
        var build = TestGame.Get<BuildGame>(NM);
        // Every point goes to this client's player, so reaching pointsToWin makes Ana the winner.
        for (int i = 0; i < build.pointsToWin; i++) build.getPoint(PhotonNetwork.player.ID);

        Assert.True(build.waitingNewMatch);
        Assert.True(TestGame.Shown(GP + "/txt_Match"));
        Assert.Equal(en.txtWinner + "\nAna " + en.txtChamp + "\n" + en.txtWaitingNewMatch, TestGame.Text(GP + "/txt_Match"));

        // Just past the delay the next match starts and points are back at zero.
        Engine.Run(build.nextMatchDelay + 0.1f);
        Assert.False(build.waitingNewMatch);
        Assert.Equal("0", TestGame.Text(GP + "/Scoreboard/0/points"));
        Assert.Equal(en.txtNextMatch, TestGame.Text(GP + "/txt_Match"));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void OwnKiteCutContinuesWithAKiteLeftElseOnlineGameOver(int quant, bool continues)
    {
        InRoom(quant);
        GameObject own = OwnKite();
        int slot = own.GetComponent<KiteControl>().lineSlotIndex;
        Cut(own, Kites("BootKite")[0], true);

        Assert.Equal("KiteCut", own.tag);
        // Kite 1 loses one; with only one left it drops to 0, and no kite remains to continue
        // with.
        Assert.StartsWith("True-999/True-" + (quant - 1) + "/", PlayerPrefs.GetString("KiteInventory"));
        Assert.Equal(continues, TestGame.Shown(NM + "/KiteSelect"));
        Assert.Equal(!continues, TestGame.Shown(NM + "/OnlineGameOver"));
        if (!continues)
        {
            Assert.Equal(en.onlineGameOver, TestGame.Text(NM + "/OnlineGameOver/Text"));
            return;
        }
        Assert.Equal(en.txtContinueAnotherKite, TestGame.Text(NM + "/KiteSelect/txt_Continue"));
        Assert.True(TestGame.Click(NM + "/KiteSelect/bt_Start"));
        Assert.False(TestGame.Shown(NM + "/KiteSelect"));
        GameObject next = Assert.Single(Kites("Player"), k => k.GetComponent<PhotonView>().isMine);
        Assert.Equal(slot, next.GetComponent<KiteControl>().lineSlotIndex); // the continued kite keeps its rope slot
    }

    [Fact]
    public void InterstitialOnlineSkyboxAndLostConnection()
    {
        // The server answers only inside the using block, which covers going online and loading
        // stage 1; the quick match runs after it is gone.
        using (new WebServer())
        {
            GoOnline();
            Assert.Contains(TestGame.Printed, p => p.Contains("Interstitial ad shown"));
            TestGame.Click(NM + "/LevelSelect/buttonsBackground/1");
            Engine.Run(0.3f);
            Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox.name);
        }
        TestGame.Click(NM + "/GameMode/bt_QuickMatch");
        Engine.Run(0.3f);

        Application.platform = RuntimePlatform.Android;
        // The platform is set to Android before the focus loss is raised.
        Engine.ApplicationFocus(false); // the app goes to the background: the connection drops
        Engine.Run(0.1f);
        Assert.True(TestGame.Shown(NM + "/TestConnection/Disconnected"));
        Assert.Equal(en.txtDisconnect, TestGame.Text(NM + "/TestConnection/Disconnected/Text"));
        Assert.True(TestGame.Shown(NM + "/TestConnection/ChooseHostServer"));
        Assert.False(TestGame.Shown(GP));
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void AfterEverySourceFailedAnotherStageLoadsNoStaleBundle()
    {
        // The stage buttons and the close button are reused across three servers, each with its
        // own failing sources.
        const string LS = NM + "/LevelSelect/buttonsBackground/", Close = NM + "/GameMode/bt_Close";
        using (new WebServer())
        {
            GoOnline();
            TestGame.Click(LS + "1");
            TestGame.Click(Close);
        }
        using (new WebServer("root,mirror1,mirror2"))
        {
            // The listed sources fail, so stage 2's download never completes.
            TestGame.Click(LS + "2"); // stage 2 fails on the root and both mirrors
            TestGame.Click(Close);
        }
        using (new WebServer())
        {
            TestGame.Click(LS + "1");
            Engine.Run(0.3f);
        }
        // The skybox must be stage 1's, with nothing left over from the failed stage 2 attempt.
        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox?.name);
    }

    // Scene "Game": the first skybox and a pending stage download (CachingLoadExample), the same sources.
    static CachingLoadExample Caching() => TestGame.Get<CachingLoadExample>(GameScene.MS);
    static void Player() => PlayerPrefs.SetString("optionsValues", "Ana£False");

    [Fact]
    public void WhenEveryFirstSkyboxSourceFailsTheLoadingScreenStaysWithTryAgain()
    {
        using var server = new WebServer("root,mirror1,mirror2");
        TestGame.Start(prefs: Player);
        // 9 s covers three tries spaced 2 s apart, with time to spare.
        Engine.Run(9f); // three tries, 2 s apart
        Assert.True(TestGame.Shown("/Canvas/FirstLoadingScreen"));
        Assert.Equal("No Connection", TestGame.Text("/Canvas/FirstLoadingScreen/txt_Percent"));
        Assert.True(TestGame.Shown("/Canvas/FirstLoadingScreen/btTryAgain"));
        // With every source failing, the first skybox is never marked as loaded.
        Assert.False(Caching().defaultSkyboxLoaded);
    }

    [Fact]
    public void AFailedStageDownloadStaysPendingAndLaterLoadsNoStaleBundle()
    {
        using (new WebServer())
        {
            TestGame.Start(prefs: Player);
            // 2.5 s with a working server is enough for the first skybox to load.
            Engine.Run(2.5f);
        }
        using (new WebServer("root,mirror1,mirror2"))
        {
            PlayerPrefs.SetInt("2fase", 2);
            Caching().LocateStageDownload(true); // stage 3 fails on the root and both mirrors
            Engine.Run(0.5f);
        }
        // The pending stage number stays at 2 after the failed download.
        Assert.Equal(2, PlayerPrefs.GetInt("2fase"));

        using (new WebServer("net"))
        {
            // The connection test is started directly with argument 0, with the net source
            // failing.
            Caching().StartCoroutine(Caching().ConnTest(0)); // offline check: stage 1 from what is at hand
            Engine.Run(0.5f);
        }
        Assert.Equal("lvl1_FavelaRoff", RenderSettings.skybox?.name);
    }

    // Keeps the capture message a cut kite sends to the other clients (a [PunRPC] twin on the same object).
    class SentCapture : MonoBehaviour
    {
        public int[] sent;
        /// <summary>
        /// Has the same name as the kite's capture RPC, so a capture sent to this object is also
        /// recorded here.
        /// </summary>
        [PunRPC] void captureEngage(int captor, int part) { sent = new[] { captor, part }; }
    }

    [Fact]
    public void ACutKiteIsHeldByTheSameKiteOnAClientWhoseKiteListRunsTheOtherWay()
    {
        InRoom();
        GameObject own = OwnKite();
        KiteControl kite = own.GetComponent<KiteControl>();

        // Two other players' kites come (their clients ask every client to renew its kite lists).
        PhotonNetwork.AddRemotePlayer(2, "Bob");
        PhotonNetwork.AddRemotePlayer(3, "Cid");
        Engine.Run(0.1f);
        GameObject[] others = new GameObject[2];
        for (int n = 0; n < 2; n++)
        {
            others[n] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("kiteOnline0"), new Vector3(20 * n - 10, 5, 40), Quaternion.identity);
            // View IDs 2001 and 3001 follow PUN's owner × 1000 numbering, giving these kites to
            // players 2 and 3.
            others[n].GetComponent<PhotonView>().viewID = (2 + n) * 1000 + 1;
        }
        Engine.Run(0.1f);
        // Run after both kites exist, so the kite lists include them.
        TestGame.Get<NetworkManager>(NM).resetCutRelationship();

        // The own kite is cut and drifts until its tail (or centre) is under the second one's crosshair.
        var wire = own.AddComponent<SentCapture>();
        Cut(own, Kites("BootKite")[0], true);
        Transform cross = others[1].transform.Find("cutArea/crosshair");
        // With a tail, the point held is p5 of the object named PlayerTail, this kite's owner ID
        // and its view ID; otherwise it is the kite itself.
        Transform held = kite.hasTail ? GameObject.Find("/PlayerTail 1-" + own.GetComponent<PhotonView>().viewID + "/p5").transform : own.transform;
        // Stops once the capture message has been recorded, after at most 20 one-second steps.
        for (int i = 0; i < 20 && wire.sent == null; i++) { own.transform.position += cross.position - held.position; Engine.Run(1); }
        Assert.Same(cross, TestGame.Get<SmoothLook>("/_MainCamera").target);

        // The same message where the list of player kites runs the other way names the same kite.
        var list = typeof(KiteControl).GetField("players", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // The private players array is reversed in place, as if on a client that lists the kites
        // the other way round.
        list.SetValue(kite, ((GameObject[])list.GetValue(kite)).Reverse().ToArray());
        // The recorded captor and part are replayed directly on the kite with the reversed list.
        kite.captureEngage(wire.sent[0], wire.sent[1]);
        Assert.Same(cross, TestGame.Get<SmoothLook>("/_MainCamera").target);
    }
}
