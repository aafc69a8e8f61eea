// Layout of scene "Game", as its scene file would hold it: objects, attached scripts, inspector
// references, placeholders for art and sounds, prefabs, and each button's onClick.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Layout;

public static class GameScene
{
    /// <summary>
    /// Paths are built by joining, so LS reads "/Canvas/MainMenu/newLevelSelect/LevelScreen". The
    /// leading slash puts /Canvas at the scene root, and the methods below address canvas objects
    /// through these constants.
    /// </summary>
    public const string C = "/Canvas", MS = C + "/_MainScript", MM = C + "/MainMenu", MB = MM + "/MainButtons",
        KS = MM + "/KiteSelect", NLS = MM + "/newLevelSelect", LS = NLS + "/LevelScreen", GP = C + "/GamePlay",
        GO = C + "/GameOver", OPT = C + "/Options", PAUSE = C + "/Pause", PRIZE = C + "/PrizeScreen";

    public static void Build()
    {
        // Begin is called first, before any object is made or looked up by path.
        Begin();
        CameraRig();
        // The EventSystem gets its own root object, apart from /Canvas and the camera.
        Make("/EventSystem").AddComponent<EventSystem>();
        // The canvas objects come before the scripts, so the paths that the inspector fields below
        // name under /Canvas are already laid out in drawing order.
        CanvasObjects();

        // The scripts on the main script object, in the scene's order.
        var atributes = Add<Atributes>(MS);
        // The scripts kept in locals get their inspector fields further down. atributes also gives
        // MainScriptFields its kite catalogue.
        var saveLoad = Add<SaveLoad>(MS);
        var menu = Add<ScrMenu>(MS);
        var main = Add<mainScript>(MS);
        Add<TouchCommands>(MS);
        var caching = Add<CachingLoadExample>(MS);
        Add<Stats>(MS);
        // The main script object's AudioSource is fetched with Get, not Add, and is handed to
        // ScrMenu as myAudioSource.
        var audio = Get<AudioSource>(MS);

        // KiteMenu3D returns the Kite3DMenu script. Its camera and tail part are filled in later,
        // once the prefab helpers have run.
        var kite3D = KiteMenu3D();
        // Four scripts share /UnityAds. The manager gets the call and helper scripts as
        // references, and SortKite is given the Congratulation panel.
        var ads = Add<UnityAdsManager>("/UnityAds");
        var sortKite = Add<SortKite>("/UnityAds");
        var adsHelper = Add<UnityAdsHelper>("/UnityAds");
        var adsCall = Add<UnityAdsCall>("/UnityAds");
        LevelObjects();
        Add<clearTrash>("/Trash");
        var lockScr = Add<Lock>("/Lock");
        // The lock panel is the last canvas child, so it is drawn above everything. A
        // raycast-target image on it catches pointer input meant for the UI below.
        lockScr.lockPanel = Make(C + "/LockPanel");
        var lockImage = Get<Image>(C + "/LockPanel");
        lockImage.fullScreen = true;
        lockImage.raycastTarget = true;

        // Placeholders.
        Texture2D[] patterns = Art.KitePatterns();
        // There are six masks, the same count as the kite models built in KiteMenu3D and
        // MainScriptFields. ScrMenu gets them as buttonMask.
        Sprite[] modelMasks = Art.Many(6, "kiteMask", Art.Sprite);

        // ScrMenu's inspector.
        menu.skyboxLevel = Art.Many(10, "skybox", Art.Material);
        // skyBoxMaterial gets the same array object as skyboxLevel, not a copy, so a change to one
        // array's elements shows in both fields.
        menu.skyBoxMaterial = menu.skyboxLevel;
        menu.mainMenu = Make(MM);
        menu.gamePlay = Make(GP);
        menu.mainButtons = Make(MB);
        menu.levelSelect = Make(MM + "/LevelSelect");
        menu.kiteSelectMenu = Make(KS);
        menu.gameOverMenu = Make(GO);
        menu.quitGameWindow = Make(C + "/QuitGame");
        menu.enterNameWindow = Make(MM + "/EnterName");
        menu.tutorialWindow = Make(MM + "/Tutorial");
        menu.eventContinue = Make(C + "/EventContinue");
        menu.screenEventOver = Make(C + "/EventOver");
        menu.popupEventPrizes = Make(C + "/EventOver/PopupPrizes");
        menu.eventLoader = Make(NLS + "/ScrollMap/eventLoader");
        // Txt returns the Text component at a path; here it is the first loading screen's label.
        menu.firstLoad = Txt(C + "/FirstLoadingScreen/txt_Loading");
        menu.btKitePrefab = KiteSlotPrefab();
        menu.buttonMask = modelMasks;
        menu.myAudioSource = audio;
        menu.levelTheme = Art.Many(10, "levelTheme", Art.Clip);
        menu.acButton = Art.Clip("acButton");
        menu.acCoin = Art.Clip("acCoin");
        menu.acConfirmButton = Art.Clip("acConfirmButton");
        menu.tutorialConfirm = Art.Clip("tutorialConfirm");
        // Index 0 is the sound-on sprite and index 1 the sound-off sprite.
        menu.muteTexture = new[] { Art.Sprite("soundOn"), Art.Sprite("soundOff") };
        menu.confettiObj = Make(MM + "/Confetti");
        // The ten skyboxes, level themes and level images match the ten level buttons and the ten
        // level objects built below.
        menu.birdTexture = Art.Many(4, "bird", Art.Texture);
        menu.newLevelSelect = Make(NLS);
        menu.levelScreen = Make(LS);
        menu.btBackFromMapScreen = Make(NLS + "/bt_Back");
        menu.levelImages = Art.Many(10, "levelImage", Art.Sprite);

        // SaveLoad's inspector.
        saveLoad.timeGold = "01:00";
        // The trophy times are minutes and seconds as text: gold is one minute, silver one and a
        // half, bronze two.
        saveLoad.timeSilver = "01:30";
        saveLoad.timeBronze = "02:00";
        // The ranking's loader and error text sit under LevelScreen/Ranking, next to the ranking
        // list's mask.
        saveLoad.kiteLoader = Make(LS + "/Ranking/kiteLoader");
        saveLoad.linePrefab = RankingLinePrefab();
        saveLoad.txtError = Txt(LS + "/Ranking/txt_Error");
        // This is the money label inside the kite shop's myMoney counter.
        saveLoad.txtMoney = Txt(KS + "/myMoney/money");
        saveLoad.img_ButtonlockedLevel = Art.Sprite("lockedLevel");

        // The first stage skybox download.
        caching.version = 1;
        // Every platform URL below is set to this one root.
        caching.RootURL = "http://www.kitegame.example/projects/realkite/bundles";
        caching.androidURL = caching.RootURL;
        caching.iosURL = caching.RootURL;
        caching.wp8URL = caching.RootURL;
        // This is the stage screen's own percent label, which InitialStates hides at the start.
        caching.txtPercent = Txt(LS + "/txt_Percent");
        caching.imgLoadingBarDefaultSkybox = Get<Image>(C + "/FirstLoadingScreen/firstSkyboxLoader/loadingBar");
        // Beside the loader, not in it: DefaultSkybox writes "No Connection" here and then hides the loader.
        caching.txtPercentDefaultSkybox = Txt(C + "/FirstLoadingScreen/txt_Percent");

        // mainScript's inspector.
        MainScriptFields(main, patterns, atributes);

        // The ads' objects.
        ads.UnityAds = adsCall;
        // The manager shares saveLoad, atributes and main with the other scripts here. The prize
        // screen's parts that follow all sit under PRIZE.
        ads.UnityAdsHelper = adsHelper;
        ads.saveLoad = saveLoad;
        ads.scrAtribute = atributes;
        ads.mainScr = main;
        ads.buttonPrizeHome = Make(MB + "/bt_VideoPrize");
        ads.buttonPrizeGameOver = Make(GO + "/bt_VideoPrize");
        ads.noConnectionHome = Make(MB + "/noConnection");
        ads.noConnectionGameOver = Make(GO + "/noConnection");
        ads.btBack = Make(PRIZE + "/bt_Back");
        ads.handObj = Make(PRIZE + "/hand");
        ads.bkgButton = Make(PRIZE + "/bkg/bkgButton");
        ads.bkgAnim = Get<Animator>(PRIZE + "/bkg");
        Get<Image>(PRIZE + "/bkg");
        ads.kiteObj = Make(PRIZE + "/bkg/kite");
        ads.kiteAnim = Get<Animator>(PRIZE + "/bkg/kite");
        ads.kiteTexture = Get<RawImage>(PRIZE + "/bkg/kite/imgKite");
        ads.kiteMask = Get<Image>(PRIZE + "/bkg/kite/mask");
        ads.coinObj = Make(PRIZE + "/bkg/coin");
        ads.coinAnim = Get<Animator>(PRIZE + "/bkg/coin");
        ads.coinText = Txt(PRIZE + "/bkg/coin/txt_Coins");
        ads.ticketObj = Make(PRIZE + "/bkg/ticket");
        ads.winFx = Make(PRIZE + "/winFx");
        // CoinFx builds the coin effect under the prize screen, takes its audio source from
        // /UnityAds, and returns the effect's object.
        ads.coinFx = CoinFx(PRIZE + "/coinFx", "/UnityAds");
        ads.prizeButton = Get<Button>(PRIZE + "/bkg/bkgButton");
        ads.prizeScreen = Make(PRIZE);
        ads.myAudioSource = Get<AudioSource>("/UnityAds");
        ads.clickPrizeSound = Art.Clip("clickPrize");
        ads.winPrizeSound = Art.Clip("winPrize");
        ads.rollSound = Art.Clip("roll");
        ads.btPromo = Make(MB + "/bt_Promo");
        ads.promoUI = Make(C + "/PromoUI");
        ads.winPromo = Make(C + "/WinPromo");
        // SortKite gets the Congratulation panel, its message text, and the same main and saveLoad
        // as the ads manager.
        sortKite.congratulation = Make(C + "/Congratulation");
        sortKite.txt_Msg2 = Txt(C + "/Congratulation/txt_Msg2");
        sortKite.mainScr = main;
        sortKite.saveLoad = saveLoad;

        // The kite menu's 3D preview.
        kite3D.mainCamera = Make("/_MainCamera");
        // The menu's tail is a separate prefab from the flying kites' tail made in
        // MainScriptFields.
        kite3D.tailPart = MenuTailPartPrefab().transform;

        // Wiring runs after every script and object above exists, because it looks objects up by
        // path and hands their methods to buttons. InitialStates follows it.
        Wiring(menu, main, ads, sortKite);
        InitialStates();
        // Ten top-level screens are marked as holders for Engine, each by its path.
        foreach (var h in new[] { MM, GP, GO, OPT, PAUSE, C + "/Tips", C + "/EventContinue", C + "/EventOver",
                     C + "/FirstLoadingScreen", PRIZE })
            Engine.MarkHolder(Make(h));
    }

    static void CameraRig()
    {
        // Tagging the camera MainCamera lets Unity's Camera.main return it.
        var cam = Get<UnityEngine.Camera>("/_MainCamera");
        cam.tag = "MainCamera";
        // The camera sits at (0, 1, -10). The four reels below sit at local x -3, -1, 1 and 3,
        // from -3 + 2 * (i - 1).
        cam.transform.position = new Vector3(0, 1, -10);
        Add<SmoothLook>("/_MainCamera");
        // The rope reels, one slot a kite (KiteControl takes its reel by lineSlotIndex, BotScr Carretel2/3).
        for (int i = 1; i <= 4; i++) Make("/_MainCamera/Carretel" + i).transform.localPosition = new Vector3(-3 + 2 * (i - 1), -2, 3);
    }

    // Everything under /Canvas, in drawing order (later siblings are drawn above).
    static void CanvasObjects()
    {
        // MS is made first, so it is the first child of Canvas and is drawn below every screen.
        Make(MS);
        // Main menu.
        MakeAll(MB, "bt_Play", "bt_Kites", "bt_Online", "bt_Options", "bt_Tutorial", "bt_Youtube", "bt_VideoPrize",
            "noConnection", "bt_Promo");
        // Each name is a path under KS and slashes nest it, so "myMoney/money" is the money label
        // that SaveLoad gets as txtMoney.
        MakeAll(KS, "txt_KiteName", "bt_SelectConfirm/Text", "bt_Buy/Text", "bt_Sell/Text", "bt_Back",
            "myMoney/money", "myMoney/coinFxIn1", "myMoney/coinFxIn2", "myMoney/coinFxIn3",
            "myMoney/coinFxOut1", "myMoney/coinFxOut2", "myMoney/coinFxOut3",
            "totalKitesIcon/txt_UnlockedKites", "totalTicketsIcon/txt_QuantTickets",
            "Skills/Speed/Speed_bar", "Skills/Power/Power_bar", "Skills/Resistance/Resistance_bar",
            "SelectMask/KiteScroll", "isRare/Text", "kitePrice/bkg/money", "kitePrice/bkgSell/moneySell");
        Get<Image>(KS + "/myMoney");
        Get<Image>(KS + "/totalKitesIcon");
        Get<Image>(KS + "/totalTicketsIcon");
        // The kite scroll area is 440 by 400 units.
        Get<Image>(KS + "/SelectMask/KiteScroll").rectTransform.sizeDelta = new Vector2(440, 400);

        MakeAll(NLS, "battleMsg/bt_Close", "timeMsg/bt_Close", "ScrollMap/txt_LevelChose/Text", "ScrollMap/txt_EventTimer",
            "ScrollMap/eventLoader", "bt_Back");
        // There are ten level buttons, each with a lock image and an event marker. Every marker is
        // hidden at the start, and each button is wired to btLevelCountry with its own transform.
        for (int i = 1; i <= 10; i++) MakeAll(NLS + "/ScrollMap/LevelButtons/" + i, "lockImage", "event");
        MakeAll(LS, "levelImage/background", "levelImage/uncolorBackground", "levelImage/txt_Time", "levelImage/txt_Score",
            "levelImage/Locked", "BkgBig", "txt_Loading", "txt_Percent",
            "GameMode/bt_Time/txt", "GameMode/bt_Time/description", "GameMode/bt_Battle/txt", "GameMode/bt_Battle/description",
            "GameMode/bt_Event/txt", "GameMode/bt_Event/description",
            "bt_BuyLevel/txt_LevelPrice/txt", "bt_BuyLevel/txt_LevelPrice/description", "bt_BuyLevel/txt_LevelPrice/Text",
            "bt_BuyLevel/txt_myMoney/Text", "bt_FirstLevel/Text", "bt_Close");
        // Both confirmation popups share one layout. Wiring and InitialStates use the same two
        // names, so renaming a popup means changing it in all three places.
        foreach (var popup in new[] { "ConfirmPurchase", "ConfirmFirstLevel" })
            MakeAll(LS + "/" + popup, "kiteLoading", "Content/descr", "Content/bt_Confirm/Text", "Content/bt_No/Text",
                "NoConnection/Text", "NoConnection/bt_Ok");
        MakeAll(LS + "/EventPopup", "payment/descr", "payment/bt_Ticket/Bkg/Text", "payment/bt_Cash/Bkg/Text", "payment/bt_Close",
            "doNotHaveKites/descr", "doNotHaveKites/bt_Ok");
        MakeAll(LS, "LockPurchasePopup", "Ranking/txt_Ranking", "Ranking/bt_TimeList/Text", "Ranking/bt_SurvivorList/Text",
            "Ranking/txt_Error", "Ranking/kiteLoader", "Ranking/mask_Ranking/List");

        // The earlier level select (trophy times), kept in the scene but not shown.
        for (int i = 1; i <= 10; i++)
            MakeAll(MM + "/LevelSelect/buttonsBackground/" + i, "GUI/Gold/Text", "GUI/Silver/Text", "GUI/Bronze/Text",
                "GUI/Text", "GUI/txt_Score", "GUI/bt_Battle", "block");

        MakeAll(MM + "/EnterName", "playerName/Placeholder", "playerName/Text", "bt_Ok");
        // The input field shows its text in this Text child. Commands.Type sets the field's text,
        // e.g. "type /Canvas/MainMenu/EnterName/playerName Player1".
        Get<InputField>(MM + "/EnterName/playerName").textComponent = Txt(MM + "/EnterName/playerName/Text");
        MakeAll(MM + "/Tutorial", "Title", "bt_Back");
        // There are six tutorial screens. Only screens 1 and 2 get scripts, tuto1 and tuto2, in
        // InitialStates.
        for (int i = 1; i <= 6; i++) MakeAll(MM + "/Tutorial/Screens/" + i, "Text", "part1", "part2");
        Make(MM + "/Confetti");

        // Game play.
        MakeAll(GP, "touchL", "touchR", "click_kiteCut", "guiCaptureButtons", "guiLifes", "GameTime", "EventScoreboard",
            "txt_KitesCutted", "KiteIcon", "bt_Pause", "bt_Home", "txt_GameOver", "txt_Corte");
        // Game over repeats the main menu's pair of video prize and noConnection objects, and the
        // ads manager gets both pairs.
        MakeAll(GO, "txt_Score", "bt_TryAgain", "bt_Home", "bt_Kites", "bt_Options", "bt_VideoPrize", "noConnection");
        MakeAll(C + "/EventContinue", "GameOver/txtGameOver", "GameOver/txtDescr", "GameOver/bt_Home",
            "Continue/txtContinue", "Continue/bt_Yes/Text", "Continue/bt_No/Text");
        MakeAll(C + "/EventOver/PopupPrizes", "PrizesPanel/txt_Prizes", "PrizesPanel/txt_Position", "bt_Home");
        // Six prize positions times three kite kinds, each with an image and six masks, gives 6 ×
        // 3 × 7 = 126 objects.
        for (int p = 1; p <= 6; p++)
            foreach (var kind in new[] { "prizeKiteExclusive", "prizeKiteRare", "prizeKiteRegular" })
            {
                string k = C + "/EventOver/PopupPrizes/PrizesPanel/" + p + "/" + kind;
                Make(k + "/imgKite");
                for (int m = 1; m <= 6; m++) Make(k + "/mask" + m);
            }

        // Options, pause, tips, tutorial hand, windows.
        MakeAll(OPT, "txt_Name", "InputName/Placeholder", "InputName/Text", "bt_Mute", "bt_Info", "bt_Back",
            "Info/bt_faceReal", "Info/bt_faceAnim", "Info/bt_welnoTra", "Info/bt_credit1", "Info/bt_credit2");
        // Like the name input, the options input shows its text in its own Text child.
        Get<InputField>(OPT + "/InputName").textComponent = Txt(OPT + "/InputName/Text");
        MakeAll(PAUSE, "bt_Mute", "bt_Resume", "bt_Home"); // no options here: bt_Options has no way back to the pause
        MakeAll(C + "/QuitGame", "Text", "Quit/Text", "Cancel/Text");
        Make(C + "/Tips/Text");
        MakeAll(C + "/HandTutorial", "touching", "slideUp", "slideDown");
        Make(C + "/noKiteForOnline/doNotHaveKites/descr");
        // The first loading screen's percent label is separate from the stage screen's
        // txt_Percent, and CachingLoadExample gets both.
        MakeAll(C + "/FirstLoadingScreen", "firstSkyboxLoader/loadingBar", "txt_Percent", "txt_Loading",
            "btTryAgain/Text");
        MakeAll(C + "/PromoVersion", "Panel/Txt", "bt_Close");
        MakeAll(C + "/PromoUI", "bt_Open", "bt_Later", "bt_Never");
        MakeAll(C + "/WinPromo", "bt_Close");
        MakeAll(C + "/Congratulation", "txt_Msg2", "bt_Video", "bt_Close");
        MakeAll(PRIZE, "bkg/bkgButton", "bkg/kite/imgKite", "bkg/kite/mask", "bkg/coin/txt_Coins", "bkg/ticket", "winFx",
            "hand", "bt_Back");
        Make(C + "/LockPanel"); // last: drawn above everything
    }

    static Kite3DMenu KiteMenu3D()
    {
        var models = new GameObject[6];
        // There are six menu models. Only Kite0 stays active; the other five are set inactive
        // after their parts are made.
        for (int m = 0; m < 6; m++)
        {
            string path = "/KiteMenu3D/Kite" + m;
            models[m] = Make(path);
            Get<Renderer>(path + "/Render");
            // Only models marked in Art.ModelHasTail get a tailCenter here, unlike the flying
            // kites, where every model has one.
            if (Art.ModelHasTail[m]) Make(path + "/tailCenter");
            if (m > 0) models[m].SetActive(false);
        }
        var k = Add<Kite3DMenu>("/KiteMenu3D");
        k.kiteModels = models;
        return k;
    }

    static void LevelObjects()
    {
        // There are ten level objects, each with three crows in its flock. Each level is set
        // inactive after its crows' renderers exist.
        for (int l = 1; l <= 10; l++)
        {
            string level = "/LevelObjects/Level_" + l;
            for (int b = 0; b < 3; b++) Get<Renderer>(level + "/Crow Flock - Wild Few/Crow" + b + "/Model/Pivot");
            Make(level).SetActive(false);
        }
    }

    // A coin effect: coins that show one by one (coinFX), then hide.
    static GameObject CoinFx(string path, string audioPath)
    {
        // Five coins are made, each inactive, before coinFX is added to their parent.
        for (int i = 0; i < 5; i++) Make(path + "/coin" + i).SetActive(false);
        var fx = Add<coinFX>(path);
        fx.soundCoin = Art.Clip("coin");
        fx.myAudioSource = Get<AudioSource>(audioPath);
        return fx.gameObject;
    }

    // ---- prefabs ----

    // The kite menu's slot button (ScrMenu.AddKiteSlots / InstantiateButton wire its clickBt).
    public static GameObject KiteSlotPrefab()
    {
        // The parts are addressed by /_Prefabs/btKite, the path built from the name given to
        // Prefab.
        var slot = Prefab("btKite");
        string p = "/_Prefabs/btKite";
        Get<Image>(p);
        // clickBt is the slot's only Button; the slot root carries just an Image.
        Get<Button>(p + "/clickBt");
        Get<Image>(p + "/maskTop");
        Get<RawImage>(p + "/imgKite");
        Txt(p + "/Panel/Text");
        Get<Image>(p + "/Panel/Quad");
        Get<Image>(p + "/Panel/lock");
        Get<RawImage>(p + "/mask/button");
        return slot;
    }

    // A line of the stage ranking (SaveLoad.FillRankingList).
    public static GameObject RankingLinePrefab()
    {
        var line = Prefab("rankingLine");
        string p = "/_Prefabs/rankingLine";
        Get<Image>(p);
        Txt(p + "/txt_Number");
        Txt(p + "/txt_Name");
        Txt(p + "/txt_Time");
        Get<Image>(p + "/bkgTime");
        return line;
    }

    // The kite menu's tail part (tailScript with its points and three lines).
    public static GameObject MenuTailPartPrefab()
    {
        var part = Prefab("tailPart3D");
        string p = "/_Prefabs/tailPart3D";
        Make(p + "/pointL");
        Make(p + "/pointR");
        Get<LineRenderer>(p + "/lineRender");
        Get<LineRenderer>(p + "/lineRender2");
        Get<LineRenderer>(p + "/lineCenter");
        // tailScript goes on the root, after the two points and three line renderers below it.
        part.AddComponent<tailScript>();
        return part;
    }

    // A flying kite's tail part (KiteControl / BotScr paint Pivot/p1..p4).
    public static GameObject TailPartPrefab()
    {
        var part = Prefab("tailPart");
        // Four renderers, Pivot/p1 to p4, are the only parts of the flying tail.
        for (int i = 1; i <= 4; i++) Get<Renderer>("/_Prefabs/tailPart/Pivot/p" + i);
        return part;
    }

    // Effects: the cut (fades out and goes, cutFX) and the catch (hides itself, autoDisable).
    public static GameObject CutFxPrefab()
    {
        var fx = Prefab("cutFX");
        // cutFX's rend is the renderer on the effect's own root.
        var scr = fx.AddComponent<cutFX>();
        scr.rend = Get<Renderer>("/_Prefabs/cutFX");
        return fx;
    }

    public static GameObject GotFxPrefab()
    {
        var fx = Prefab("gotFX");
        fx.AddComponent<autoDisable>();
        return fx;
    }

    // The catch button KiteControl puts under /Canvas/GamePlay/guiCaptureButtons.
    public static GameObject CatchButtonPrefab()
    {
        var bt = Prefab("catchButton");
        Get<Image>("/_Prefabs/catchButton");
        Get<Button>("/_Prefabs/catchButton");
        return bt;
    }

    // A kite model as it flies (player or bot): the model with its render, rope point and tail
    // centre, the cut area with its crosshair, the rope line, body and animator.
    public static GameObject KitePrefab(string name, int model, string tag)
    {
        var kite = Prefab(name);
        string p = "/_Prefabs/" + name;
        // MainScriptFields passes "Player" for player kites and "BootKite" for bots.
        kite.tag = tag;
        Get<LineRenderer>(p).SetVertexCount(2); // the rope: Unity's default two positions
        Get<Rigidbody>(p);
        Get<Animator>(p);
        Get<Renderer>(p + "/kiteNew/Render");
        Make(p + "/kiteNew/LinePosition");
        Make(p + "/kiteNew/tailCenter"); // every model carries it (OnStartGame, BotScr.MoveTail turn it)
        // cutArea holds the area object and the crosshair renderer. SetKiteParts reads both
        // cutArea and its crosshair; SetBotParts reads neither.
        Make(p + "/cutArea/area");
        Get<Renderer>(p + "/cutArea/crosshair");
        // cutPos is read by both SetKiteParts and SetBotParts.
        Make(p + "/cutPos");
        return kite;
    }

    public static void SetKiteParts(KiteControl k, int model, Dictionary<string, Object> shared)
    {
        // Every part is found relative to the kite's root, using the paths that KitePrefab made.
        // Rigidbody and Animator come from the root itself.
        Transform t = k.transform;
        k.kiteObj = t.Find("kiteNew");
        // If kiteNew/Render is missing, Find returns null and this GetComponent call throws
        // NullReferenceException.
        k.kiteRender = t.Find("kiteNew/Render").GetComponent<Renderer>();
        k.kiteR = k.GetComponent<Rigidbody>();
        k.anim = k.GetComponent<Animator>();
        k.hasTail = Art.ModelHasTail[model];
        k.tailCenter = t.Find("kiteNew/tailCenter");
        // Shared entries are looked up by key and cast. A key missing from MainScriptFields'
        // dictionary throws KeyNotFoundException, and a stored object of the wrong type throws
        // InvalidCastException.
        k.tailPart = ((GameObject)shared["tailPart"]).transform;
        k.cutArea = t.Find("cutArea");
        k.crosshair = t.Find("cutArea/crosshair");
        k.cutPos = t.Find("cutPos");
        k.cutFX = ((GameObject)shared["cutFX"]).transform;
        k.gotFX = ((GameObject)shared["gotFX"]).transform;
        k.textureCrossGreen = (Texture2D)shared["crossGreen"];
        k.textureCrossRed = (Texture2D)shared["crossRed"];
        k.audioCut = (AudioClip)shared["audioCut"];
        k.audioGotcha = (AudioClip)shared["audioGotcha"];
        k.prefCatchButton = (GameObject)shared["catchButton"];
    }

    static void SetBotParts(BotScr b, int model, Dictionary<string, Object> shared)
    {
        Transform t = b.transform;
        b.kiteObj = t.Find("kiteNew");
        // kiteObj and kiteCenter both point at kiteNew.
        b.kiteCenter = t.Find("kiteNew");
        b.kiteRenderer = t.Find("kiteNew/Render").GetComponent<Renderer>();
        b.anim = b.GetComponent<Animator>();
        b.hasTail = Art.ModelHasTail[model];
        b.tailCenter = t.Find("kiteNew/tailCenter");
        b.tailPart = ((GameObject)shared["tailPart"]).transform;
        b.cutPos = t.Find("cutPos");
        b.cutFX = ((GameObject)shared["cutFX"]).transform;
        b.gotFX = ((GameObject)shared["gotFX"]).transform;
        b.audioCut = (AudioClip)shared["audioCut"];
        b.audioGotcha = (AudioClip)shared["audioGotcha"];
        // Unlike the shared cut and catch sounds, the three cut-progress clips are fetched from
        // Art for each bot.
        b.cutProg1 = Art.Clip("cutProg1");
        b.cutProg2 = Art.Clip("cutProg2");
        b.cutProg3 = Art.Clip("cutProg3");
    }

    // mainScript's inspector: patterns, prize pools from the catalogue, the promo panel, the kite
    // models it spawns (player and tutorial bot: KiteControl; bot: BotScr), crosshair, life bar, event slot.
    static void MainScriptFields(mainScript main, Texture2D[] patterns, Atributes atributes)
    {
        var normal = new List<int>();
        var bonus = new List<int>();
        var exclusive = new List<int>();
        // Each catalogue entry is cast to string and split on '|', and its sixth field is read as
        // the rarity.
        for (int i = 0; i < atributes.kiteList.length; i++)
        {
            // int.Parse throws if the sixth field is not a whole number. An entry with fewer than
            // six fields throws IndexOutOfRangeException.
            int rarity = int.Parse(((string)atributes.kiteList[i]).Split('|')[5]);
            // Rarity 9 goes to bonus, 7 to exclusive, and any other to normal except entry 0. For
            // example, index 3 with rarity 2 lands in normal, while index 0 with rarity 2 goes
            // into no pool.
            if (rarity == 9) bonus.Add(i);
            else if (rarity == 7) exclusive.Add(i);
            else if (i != 0) normal.Add(i);
        }
        main.allKitePatterns = patterns;
        main.normalKites = normal.ToArray();
        main.bonusKites = bonus.ToArray();
        // Each ToArray call makes a new array, so newRareKites and bonusKites hold separate arrays
        // with the same indices.
        main.newRareKites = bonus.ToArray();
        main.exclusiveKites = exclusive.ToArray();
        main.promoVersion = Make(C + "/PromoVersion");

        // These are made once and handed to all twelve flying kites, so every player and bot model
        // refers to the same tail, effects, catch button, crosshair textures and sounds.
        var shared = new Dictionary<string, Object>
        {
            ["tailPart"] = TailPartPrefab(), ["cutFX"] = CutFxPrefab(), ["gotFX"] = GotFxPrefab(),
            ["catchButton"] = CatchButtonPrefab(), ["crossGreen"] = Art.Texture("crossGreen"),
            ["crossRed"] = Art.Texture("crossRed"), ["audioCut"] = Art.Clip("audioCut"), ["audioGotcha"] = Art.Clip("audioGotcha"),
        };
        main.kiteModels = new GameObject[6];
        main.botModels = new GameObject[6];
        for (int m = 0; m < 6; m++)
        {
            // For m = 2 this builds "kitePlayer2" tagged Player with KiteControl and "kiteBot2"
            // tagged BootKite with BotScr.
            main.kiteModels[m] = KitePrefab("kitePlayer" + m, m, "Player");
            // The script is added to the prefab root first, and then its fields are filled from
            // the shared set.
            SetKiteParts(main.kiteModels[m].AddComponent<KiteControl>(), m, shared);
            main.botModels[m] = KitePrefab("kiteBot" + m, m, "BootKite");
            SetBotParts(main.botModels[m].AddComponent<BotScr>(), m, shared);
        }
        // Three more prefabs follow: a crosshair image, a life bar image, and an event slot with
        // name and points texts.
        main.prefCrosshair = Prefab("crosshair");
        Get<Image>("/_Prefabs/crosshair");
        main.prefLifeBar = Prefab("lifeBar");
        Get<Image>("/_Prefabs/lifeBar");
        main.prefEventSlot = Prefab("eventSlot");
        Get<Image>("/_Prefabs/eventSlot");
        Txt("/_Prefabs/eventSlot/name");
        Txt("/_Prefabs/eventSlot/points");
    }

    // Each scene button's onClick, as the scene holds it.
    static void Wiring(ScrMenu menu, mainScript main, UnityAdsManager ads, SortKite sortKite)
    {
        // Main menu.
        Wire(MB + "/bt_Play", menu.bt_Play);
        Wire(MB + "/bt_Kites", menu.bt_KiteSelectMenu);
        Wire(MB + "/bt_Online", menu.bt_Online);
        Wire(MB + "/bt_Options", menu.bt_Options);
        Wire(MB + "/bt_Tutorial", menu.bt_Tutorial);
        Wire(MB + "/bt_Youtube", menu.bt_youtube);
        // Both video-prize buttons, this one and the one on game over, call ads.CallVideo.
        Wire(MB + "/bt_VideoPrize", ads.CallVideo);
        Wire(MB + "/bt_Promo", ads.ShowPromoWindow);
        Wire(MM + "/EnterName/bt_Ok", menu.bt_EnterNameOk);
        Wire(C + "/QuitGame/Quit", menu.bt_Quit);
        Wire(C + "/QuitGame/Cancel", menu.bt_Cancel);
        // The tutorial, kite shop, level map and options back buttons, and the pause screen's
        // resume button, all call the same bt_Back handler.
        Wire(MM + "/Tutorial/bt_Back", menu.bt_Back);

        // Kite shop.
        Wire(KS + "/bt_SelectConfirm", menu.bt_Confirm);
        Wire(KS + "/bt_Buy", menu.bt_Buy);
        Wire(KS + "/bt_Sell", menu.bt_Sell);
        Wire(KS + "/bt_Back", menu.bt_Back);

        // Level map and stage screen.
        Wire(NLS + "/bt_Back", menu.bt_Back);
        Wire(NLS + "/battleMsg/bt_Close", menu.close_bt_Battle);
        Wire(NLS + "/timeMsg/bt_Close", menu.close_bt_Time);
        for (int i = 1; i <= 10; i++)
        {
            // bt is declared inside the loop, so each lambda keeps its own button's transform.
            // Capturing i instead would give every button the loop's final value, 11.
            Transform bt = Make(NLS + "/ScrollMap/LevelButtons/" + i).transform;
            Wire(NLS + "/ScrollMap/LevelButtons/" + i, () => menu.btLevelCountry(bt));
        }
        Wire(LS + "/bt_Close", menu.bt_CloseLevelScreen);
        Transform time = Make(LS + "/GameMode/bt_Time").transform, battle = Make(LS + "/GameMode/bt_Battle").transform;
        // The mode buttons pass their own transforms, which are captured into locals before the
        // lambdas.
        Wire(LS + "/GameMode/bt_Time", () => menu.bt_Time(time));
        Wire(LS + "/GameMode/bt_Battle", () => menu.bt_Battle(battle));
        Transform eventPopup = Make(LS + "/EventPopup").transform;
        Transform purchase = Make(LS + "/ConfirmPurchase").transform, first = Make(LS + "/ConfirmFirstLevel").transform;
        // Three buttons open confirmation screens through one handler, each passing the popup it
        // opens.
        Wire(LS + "/GameMode/bt_Event", () => menu.bt_OpenConfirmationScreen(eventPopup));
        Wire(LS + "/bt_BuyLevel/txt_LevelPrice", () => menu.bt_OpenConfirmationScreen(purchase));
        Wire(LS + "/bt_FirstLevel", () => menu.bt_OpenConfirmationScreen(first));
        Wire(LS + "/ConfirmPurchase/Content/bt_Confirm", menu.bt_ConfirmPurchase);
        Wire(LS + "/ConfirmFirstLevel/Content/bt_Confirm", menu.bt_ConfirmFirstLevel);
        // Each iteration has its own popup variable, so both closures for a popup close that
        // popup. Its path is rebuilt from the popup's object name.
        foreach (var popup in new[] { purchase, first })
        {
            string path = LS + "/" + popup.name;
            Wire(path + "/Content/bt_No", () => menu.bt_CloseConfirmationScreen(popup));
            Wire(path + "/NoConnection/bt_Ok", () => menu.bt_CloseConfirmationScreen(popup));
        }
        // The event popup's two payment buttons differ only in the string they pass, "Ticket" or
        // "Cash".
        Wire(LS + "/EventPopup/payment/bt_Ticket", () => menu.bt_ConfirmEvent("Ticket"));
        Wire(LS + "/EventPopup/payment/bt_Cash", () => menu.bt_ConfirmEvent("Cash"));
        Wire(LS + "/EventPopup/payment/bt_Close", () => menu.bt_CloseConfirmationScreen(eventPopup));
        Wire(LS + "/EventPopup/doNotHaveKites/bt_Ok", () => menu.bt_CloseConfirmationScreen(eventPopup));
        Transform timeList = Make(LS + "/Ranking/bt_TimeList").transform, survivorList = Make(LS + "/Ranking/bt_SurvivorList").transform;
        Wire(LS + "/Ranking/bt_TimeList", () => menu.ChangeList(timeList));
        Wire(LS + "/Ranking/bt_SurvivorList", () => menu.ChangeList(survivorList));

        // Game play, pause, game over, event screens.
        var touch = Make(MS).GetComponent<TouchCommands>();
        // touch is the TouchCommands script added to MS in Build. The left and right touch areas
        // pass "left" and "right".
        Wire(GP + "/touchL", () => touch.TouchButton("left"));
        Wire(GP + "/touchR", () => touch.TouchButton("right"));
        Wire(GP + "/click_kiteCut", main.CaptureClick);
        Wire(GP + "/bt_Pause", menu.bt_Pause);
        // Game play, pause, game over, both event screens and the prize popup all return home
        // through bt_BackHome.
        Wire(GP + "/bt_Home", menu.bt_BackHome);
        Wire(PAUSE + "/bt_Resume", menu.bt_Back);
        Wire(PAUSE + "/bt_Home", menu.bt_BackHome);
        Wire(PAUSE + "/bt_Mute", menu.bt_Mute);
        Wire(GO + "/bt_TryAgain", menu.bt_TryAgain);
        Wire(GO + "/bt_Home", menu.bt_BackHome);
        Wire(GO + "/bt_Kites", menu.bt_gameOverToKitesMenu);
        // The game-over options button calls the same options handler as the main menu's.
        Wire(GO + "/bt_Options", menu.bt_Options);
        Wire(GO + "/bt_VideoPrize", ads.CallVideo);
        Wire(C + "/EventContinue/Continue/bt_Yes", menu.bt_eventSelectNewKite);
        Wire(C + "/EventContinue/Continue/bt_No", menu.bt_BackHome);
        Wire(C + "/EventContinue/GameOver/bt_Home", menu.bt_BackHome);
        Wire(C + "/EventOver/PopupPrizes/bt_Home", menu.bt_BackHome);

        // Options, info and links, first loading screen.
        Wire(OPT + "/bt_Mute", menu.bt_Mute);
        Wire(OPT + "/bt_Info", menu.bt_Info);
        Wire(OPT + "/bt_Back", menu.bt_Back);
        Wire(OPT + "/Info/bt_faceReal", menu.bt_faceReal);
        Wire(OPT + "/Info/bt_faceAnim", menu.bt_faceAnim);
        Wire(OPT + "/Info/bt_welnoTra", menu.bt_welnoTra);
        Wire(OPT + "/Info/bt_credit1", menu.bt_credit1);
        Wire(OPT + "/Info/bt_credit2", menu.bt_credit2);
        Wire(C + "/FirstLoadingScreen/btTryAgain", menu.bt_TryAgainLoadFirstLevel);

        // Rewards and promotion.
        Wire(PRIZE + "/bkg/bkgButton", ads.ClickOnPrize);
        Wire(PRIZE + "/bt_Back", ads.CloseWindow);
        Wire(C + "/PromoUI/bt_Open", ads.OpenDeadChristmas);
        Wire(C + "/PromoUI/bt_Later", ads.ShowPromoLater);
        Wire(C + "/PromoUI/bt_Never", ads.DisablePromo);
        Wire(C + "/WinPromo/bt_Close", ads.ClosePromoWindow);
        // The two Congratulation buttons are wired by method name through WireMethod; every other
        // button here uses Wire with a delegate.
        WireMethod(C + "/Congratulation/bt_Video", sortKite, "Clicked");
        WireMethod(C + "/Congratulation/bt_Close", sortKite, "PanelClicked");
        // The promo version panel has no script handler, so its close button hides the panel
        // directly.
        Wire(C + "/PromoVersion/bt_Close", () => Make(C + "/PromoVersion").SetActive(false));
    }

    // What the scene holds hidden at its start (the scripts hide or show the rest themselves).
    static void InitialStates()
    {
        // Hide takes any number of paths, and objects under the main menu, level map and stage
        // screen start hidden here.
        Hide(MB + "/bt_VideoPrize", MB + "/noConnection", MB + "/bt_Promo", MM + "/LevelSelect", MM + "/Tutorial",
            C + "/QuitGame", NLS + "/ScrollMap/eventLoader", LS + "/LockPurchasePopup", LS + "/Ranking/kiteLoader",
            LS + "/txt_Percent");
        foreach (var popup in new[] { "ConfirmPurchase", "ConfirmFirstLevel" })
            Hide(LS + "/" + popup + "/Content", LS + "/" + popup + "/NoConnection");
        // Every level button's event marker starts hidden; there are ten, matching the buttons
        // made in CanvasObjects.
        for (int i = 1; i <= 10; i++) Hide(NLS + "/ScrollMap/LevelButtons/" + i + "/event");
        // GamePlay's home button and its game-over and cut texts are hidden along with GamePlay
        // itself.
        Hide(GP + "/bt_Home", GP + "/txt_GameOver", GP + "/txt_Corte", GP);
        Hide(GO + "/bt_VideoPrize", GO + "/noConnection", GO);
        Hide(C + "/EventContinue", C + "/EventOver/PopupPrizes", C + "/EventOver");
        for (int p = 1; p <= 6; p++)
        {
            // 6 positions × 3 kinds × 6 masks = 108 masks are hidden, then each position's panel
            // itself.
            string panel = C + "/EventOver/PopupPrizes/PrizesPanel/" + p;
            foreach (var kind in new[] { "prizeKiteExclusive", "prizeKiteRare", "prizeKiteRegular" })
                for (int m = 1; m <= 6; m++) Hide(panel + "/" + kind + "/mask" + m);
            Hide(panel);
        }
        Hide(C + "/HandTutorial/touching", C + "/HandTutorial/slideUp", C + "/HandTutorial/slideDown", C + "/HandTutorial");
        Hide(C + "/FirstLoadingScreen/btTryAgain", C + "/PromoVersion", C + "/PromoUI", C + "/WinPromo", C + "/Congratulation");
        Hide(PRIZE + "/bkg/kite", PRIZE + "/bkg/coin", PRIZE + "/bkg/ticket", PRIZE + "/winFx", PRIZE + "/coinFx", PRIZE);
        // The lock panel starts hidden, even though it is the topmost canvas child.
        Hide(C + "/LockPanel");
        // Only tutorial screens 1 and 2 get a script, and each is given its part1 and part2
        // children.
        var tuto = Make(MM + "/Tutorial/Screens/1").AddComponent<tuto1>();
        tuto.part1 = Make(MM + "/Tutorial/Screens/1/part1");
        tuto.part2 = Make(MM + "/Tutorial/Screens/1/part2");
        var tuto2 = Make(MM + "/Tutorial/Screens/2").AddComponent<tuto2>();
        tuto2.part1 = Make(MM + "/Tutorial/Screens/2/part1");
        tuto2.part2 = Make(MM + "/Tutorial/Screens/2/part2");
    }
}
