// Layout of scene "Online", as its scene file would hold it: the network menu (NetworkManager, BuildGame
// and its PhotonView), the main script object, the game play screen, the camera with its reels, the
// kite prefabs registered for PhotonNetwork.Instantiate, and each button's onClick.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// Lays out scene "Online" when the scene loader asks for it; Build is the only entry, and the
/// private steps below are called from it in a fixed order.
/// </summary>
public static class OnlineScene
{
    /// <summary>
    /// Each path is built from its parent's constant. BuildGame finds these objects by names
    /// relative to NetworkMenu, for example "TestConnection/..." and
    /// "GameMode/panelCustomMatch/...", so renaming a level here also means changing those strings.
    /// </summary>
    public const string C = "/Canvas", MS = C + "/MainScript", NM = C + "/NetworkMenu", TC = NM + "/TestConnection",
        LSel = NM + "/LevelSelect", GM = NM + "/GameMode", PCM = GM + "/panelCustomMatch", KS = NM + "/KiteSelect",
        OGO = NM + "/OnlineGameOver", GP = C + "/GamePlay";

    // The rope reels under the camera, one a rope slot (NetworkManager gives slots 0 to 4).
    public const int Reels = 5;

    public static void Build()
    {
        // Clears the cached roots so that every Make below builds new objects instead of reusing
        // ones left from an earlier layout.
        Begin();
        var cam = Get<Camera>("/_MainCamera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1, -10);
        Add<SmoothLook>("/_MainCamera");
        // The reels must be the camera's only children. BuildGame makes one scoreboard line per
        // camera child (5), and its spawnPosition takes GetChild(slot). Slot 0 is Carretel1 at x =
        // -4, and each reel sits 2 further, so slot 4 is Carretel5 at x = 4.
        for (int i = 1; i <= Reels; i++) Make("/_MainCamera/Carretel" + i).transform.localPosition = new Vector3(-4 + 2 * (i - 1), -2, 3);
        Make("/EventSystem").AddComponent<EventSystem>();
        Get<CanvasScaler>(C).referenceResolution = new Vector2(800, 480);
        // The canvas objects come before any script is added. BuildGame's Awake, which runs as
        // soon as the script is added, finds "/Canvas" and GamePlay.
        CanvasObjects();

        // The scripts on the main script object, in the scene's order.
        var atributes = Add<Atributes>(MS);
        // Atributes, SaveLoad and MainOnline go on MainScript before BuildGame is added, because
        // BuildGame's Awake reads all three from there.
        Add<SaveLoad>(MS);
        var mainOnline = Add<MainOnline>(MS);
        var audio = Get<AudioSource>(MS);
        var touch = Add<TouchCommands>(MS);
        var caching = Add<CachingLoadOnline>(MS);

        // The network menu's scripts.
        var net = Add<NetworkManager>(NM);
        var build = Add<BuildGame>(NM);
        Get<PhotonView>(NM).viewID = 1; // the scene's view (RPCs of NetworkManager and BuildGame)

        // All stages start hidden. BuildGame.LoadLevel shows only the child named "Level_" +
        // level.
        for (int l = 1; l <= 10; l++) Make("/LevelObjects/Level_" + l).SetActive(false);
        Add<clearTrash>("/Trash");

        // MainOnline's inspector: the kite pools from the catalogue, the patterns.
        var normal = new List<int>();
        var bonus = new List<int>();
        // Entry 0 of the catalogue is skipped. Field 5 after splitting on '|' is parsed, so an
        // entry with fewer fields or a non-number there throws and stops Build. For example,
        // "...|9" goes to bonus, 7 goes to neither pool, and any other value goes to normal.
        for (int i = 1; i < atributes.kiteList.length; i++)
        {
            int rarity = int.Parse(((string)atributes.kiteList[i]).Split('|')[5]);
            if (rarity == 9) bonus.Add(i);
            else if (rarity != 7) normal.Add(i);
        }
        // SpawBot draws bots from normalKites and falls back to kite 0 when it is empty.
        mainOnline.normalKites = normal.ToArray();
        mainOnline.bonusKites = bonus.ToArray();
        // showKite indexes this array with kite.textureIndex, so every catalogue textureIndex must
        // be below 148.
        mainOnline.allKitePatterns = Art.KitePatterns();

        // NetworkManager's inspector.
        Set(net, "levelImages", Art.Many(10, "levelImage", Art.Sprite));
        Set(net, "audioSource", audio);
        Set(net, "buttonSound", Art.Clip("buttonSound"));
        Set(net, "levelTheme", Art.Many(10, "levelTheme", Art.Clip));

        // BuildGame's inspector.
        build.kitePrefabs = KitePrefabs();
        build.prefabLife = Prefab("lifeOnline");
        // These Image components exist so that addKiteGui finds the Image on the life display and
        // on its "lifeBar" and "enemyLifeBar" children.
        Get<Image>("/_Prefabs/lifeOnline");
        Get<Image>("/_Prefabs/lifeOnline/lifeBar");
        Get<Image>("/_Prefabs/lifeOnline/enemyLifeBar");
        build.prefabScoreSlot = Prefab("scoreSlot");
        Get<Image>("/_Prefabs/scoreSlot");
        Txt("/_Prefabs/scoreSlot/name");
        Txt("/_Prefabs/scoreSlot/points");
        // One colour per scoreboard slot. showKite reads slotColors[scoreSlot] for slots 0 to 4,
        // so adding a reel needs another colour.
        build.slotColors = new Color32[] { new Color32(230, 60, 60, 255), new Color32(60, 120, 230, 255), new Color32(60, 200, 90, 255),
            new Color32(240, 200, 40, 255), new Color32(170, 80, 200, 255) };
        build.buttonMask = Art.Many(6, "kiteMask", Art.Sprite);
        build.levelAmbient = new Color[10];
        // Ambient runs from white to gray in ninths: stage 1 (l = 0) is white and stage 10 is
        // gray.
        for (int l = 0; l < 10; l++) build.levelAmbient[l] = Color.Lerp(Color.white, Color.gray, l / 9f);
        build.adUnitId = "ca-app-pub-0000000000000000/0000000000";

        // The stage skybox download (same servers as scene "Game").
        caching.version = 1;
        caching.RootURL = "http://www.kitegame.example/projects/realkite/bundles";
        caching.androidURL = caching.RootURL;
        caching.iosURL = caching.RootURL;
        caching.wp8URL = caching.RootURL;

        Wiring(net, touch);
        InitialStates();
        foreach (var h in new[] { GP, KS + "/SelectMask/KiteScroll" }) Engine.MarkHolder(Make(h));
    }

    // Everything under /Canvas, in drawing order.
    static void CanvasObjects()
    {
        Make(MS);
        MakeAll(GP, "Scoreboard", "guiNames", "guiLifes", "guiCaptureButtons", "txt_Match", "txt_GameOver", "txt_Corte",
            "touchL", "touchR");
        // Txt adds the Text components that BuildGame.setText and its other GetComponent<Text>
        // calls expect.
        foreach (var t in new[] { "txt_Match", "txt_GameOver", "txt_Corte" }) Txt(GP + "/" + t);
        Txt(GP + "/txt_GameOver").text = "CUT!";
        Txt(GP + "/txt_Corte").text = "CUT!";

        MakeAll(TC, "TryingConnection/Text", "TryingConnection/bt_Cancel", "ConnectionFailed/Text", "ConnectionFailed/bt_Retry/Text",
            "ChooseHostServer/Text", "ChooseHostServer/bt_Connect/Text", "Disconnected/Text");
        foreach (var t in new[] { "TryingConnection/Text", "ConnectionFailed/Text", "ConnectionFailed/bt_Retry/Text",
                     "ChooseHostServer/Text", "ChooseHostServer/bt_Connect/Text", "Disconnected/Text" }) Txt(TC + "/" + t);
        // The server chooser holds its eight regions (BuildGame writes their names).
        var drop = Get<Dropdown>(TC + "/ChooseHostServer/Dropdown");
        // Eight placeholder options. BuildGame.Start overwrites their texts in its server order
        // and only adds an option if fewer are present.
        for (int i = 0; i < 8; i++) drop.options.Add(new Dropdown.OptionData("server" + i));

        // Only the Image is added here. Wiring adds the Button, whose interactable flag
        // LockUnableLevels sets.
        for (int l = 1; l <= 10; l++) Get<Image>(LSel + "/buttonsBackground/" + l);
        Make(LSel + "/bt_Server");

        Get<Image>(GM + "/BkgBig");
        Get<Image>(GM + "/BkgBig/levelImage/background");
        foreach (var t in new[] { "bt_QuickMatch/txt", "bt_QuickMatch/description", "bt_CustomMatch/txt", "bt_CustomMatch/description" })
            Txt(GM + "/" + t);
        Make(GM + "/bt_Close");
        // The InputField's text is what roomError puts in its messages.
        Get<InputField>(PCM + "/nRoomName/InputField").textComponent = Txt(PCM + "/nRoomName/InputField/Text");
        Txt(PCM + "/nRoomName/InputField/Placeholder");
        foreach (var t in new[] { "bt_Create/Text", "bt_Join/Text", "textError" }) Txt(PCM + "/" + t);
        Make(PCM + "/bt_Close");

        foreach (var t in new[] { "txt_SelectKite", "bt_Start/Text", "txt_Continue", "myMoney/money", "totalKitesIcon/txt_UnlockedKites",
                     "totalTicketsIcon/txt_QuantTickets" }) Txt(KS + "/" + t);
        Get<Image>(KS + "/myMoney");
        Get<Image>(KS + "/totalKitesIcon");
        Get<Image>(KS + "/totalTicketsIcon");
        Make(KS + "/SelectMask/KiteScroll");
        Txt(OGO + "/Text");
    }

    // The kite models as they fly online (KiteControl, KiteSync, PhotonView), each registered under its name.
    static GameObject[] KitePrefabs()
    {
        // One set of tail, effects, crosses and sounds, shared by all six models.
        var shared = new Dictionary<string, Object>
        {
            ["tailPart"] = GameScene.TailPartPrefab(), ["cutFX"] = GameScene.CutFxPrefab(), ["gotFX"] = GameScene.GotFxPrefab(),
            ["catchButton"] = GameScene.CatchButtonPrefab(), ["crossGreen"] = Art.Texture("crossGreen"),
            ["crossRed"] = Art.Texture("crossRed"), ["audioCut"] = Art.Clip("audioCut"), ["audioGotcha"] = Art.Clip("audioGotcha"),
        };
        var label = Prefab("kiteName");
        Txt("/_Prefabs/kiteName");
        var prefabs = new GameObject[6];
        for (int m = 0; m < 6; m++)
        {
            string name = "kiteOnline" + m;
            // Tag "Player" is one of the two tags nextMatch searches for to put kites back on
            // their start.
            var kite = GameScene.KitePrefab(name, m, "Player");
            Get<PhotonView>("/_Prefabs/" + name);
            GameScene.SetKiteParts(kite.AddComponent<KiteControl>(), m, shared);
            kite.AddComponent<KiteSync>().prefabKiteName = label;
            // Registered under its own name because BuildGame spawns it with
            // PhotonNetwork.Instantiate(kitePrefabs[model].name).
            Resources.Register(name, kite);
            prefabs[m] = kite;
        }
        return prefabs;
    }

    // Each scene button's onClick, as the scene holds it.
    static void Wiring(NetworkManager net, TouchCommands touch)
    {
        Wire(TC + "/TryingConnection/bt_Cancel", net.cancelConnection);
        Wire(TC + "/ConnectionFailed/bt_Retry", net.RetryConnection);
        Wire(TC + "/ChooseHostServer/bt_Connect", net.connectToServer);
        Wire(LSel + "/bt_Server", net.openServerSettings);
        for (int l = 1; l <= 10; l++)
        {
            // A copy for each button. The lambdas would otherwise share l and, after the loop,
            // every button would pass 11.
            int level = l;
            Wire(LSel + "/buttonsBackground/" + l, () => net.ConnectToLobby(level));
        }
        Wire(GM + "/bt_Close", net.closeWindow);
        Wire(GM + "/bt_QuickMatch", () => net.connectRoom(false));
        // The panel is found once and shared by the open and close handlers.
        GameObject panel = Make(PCM);
        Wire(GM + "/bt_CustomMatch", () => panel.SetActive(true));
        Wire(PCM + "/bt_Create", net.createCustomRoom);
        Wire(PCM + "/bt_Join", net.connectCustomRoom);
        Wire(PCM + "/bt_Close", () => panel.SetActive(false));
        // The start button uses the same quick-match call. checkContinue relies on it to respawn
        // the player's next kite.
        Wire(KS + "/bt_Start", () => net.connectRoom(false));
        Wire(GP + "/touchL", () => touch.TouchButton("left"));
        Wire(GP + "/touchR", () => touch.TouchButton("right"));
    }

    // What the scene holds hidden at its start (NetworkManager and BuildGame show the rest).
    static void InitialStates()
    {
        // The TestConnection panels are hidden along with TestConnection itself, so showing it
        // later shows only the panel that is then activated.
        Hide(TC + "/TryingConnection", TC + "/ConnectionFailed", TC + "/ChooseHostServer", TC + "/Disconnected", TC,
            LSel, PCM, GM, KS, OGO);
        Hide(GP + "/txt_Match", GP + "/txt_GameOver", GP + "/txt_Corte", GP);
    }
}
