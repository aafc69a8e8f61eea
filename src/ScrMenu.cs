using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[Serializable]
public class ScrMenu : MonoBehaviour
{
    /// <summary>
    /// Skybox per level, indexed by the 1-based level number minus one, so level 1 uses element 0.
    /// </summary>
    public Material[] skyboxLevel;
    /// <summary>
    /// Sibling components fetched in Awake from this same GameObject; scrPlayer is not among them
    /// and is looked up again from /_playerKite each time a player kite is spawned.
    /// </summary>
    private SaveLoad scrSaveLoad;
    private Atributes scrAtributes;
    private KiteControl scrPlayer;
    private mainScript mainScr;
    /// <summary>
    /// Tips label and its parent panel; Awake hides the panel, and ShowTip, bt_Online and the
    /// tutorial show it again.
    /// </summary>
    private Text tipText;
    private GameObject tipObj;
    /// <summary>
    /// Screen roots assigned in the inspector; mainMenu is overwritten in Awake by a path lookup.
    /// </summary>
    public GameObject mainMenu;
    public GameObject gamePlay;
    public GameObject mainButtons;
    public GameObject levelSelect;
    public GameObject kiteSelectMenu;
    public GameObject gameOverMenu;
    public GameObject quitGameWindow;
    public GameObject enterNameWindow;
    public GameObject tutorialWindow;
    public GameObject eventContinue;
    public GameObject popupEventPrizes;
    public GameObject screenEventOver;
    public GameObject eventLoader;
    public Text firstLoad;
    /// <summary>
    /// 1-based level number taken from the name of the clicked map button; arrays indexed by level
    /// read element indexLevelSelected - 1, and bt_StartGame activates the LevelObjects child with
    /// that same index.
    /// </summary>
    private int indexLevelSelected;
    public GameObject btKitePrefab;
    /// <summary>
    /// Sprites for a slot's maskTop, indexed by the kite's modelIndex.
    /// </summary>
    public Sprite[] buttonMask;
    private Animator options;
    private Animator pauseAnim;
    private Animator rankingAnim;
    private Animator popBattleAnim;
    private Animator popTimeAnim;
    /// <summary>
    /// Screen flags read by bt_Back and bt_Options. Only inMainMenu starts true. Each screen's
    /// entry method sets its own flag and bt_Back clears it, so a flag left set would make the next
    /// back press also run that screen's exit branch.
    /// </summary>
    private bool inMainMenu = true;
    private bool inOptions;
    private bool inLevelSelect;
    private bool inKiteSelect;
    public bool inGame;
    private bool inGameOver;
    private bool inPause;
    private bool inTutorial;
    private bool inEventContinue;
    private bool inEventSelectKite;
    private bool inEventSelectNewKite;
    private bool showingInfo;
    /// <summary>
    /// Static, so it keeps its value when Application.LoadLevel reloads the scene; ShowTip uses it
    /// to show the downloaded tip once and clears it when the local tip list wraps around.
    /// </summary>
    [NonSerialized]
    public static bool tipOnlineShowed;
    /// <summary>
    /// Record which screen Options was opened from, so that bt_Back can restore that screen's flag
    /// when Options closes.
    /// </summary>
    private bool backOptionsGamePlay;
    private bool backOptionsMenu;
    private bool backOptionsGameOver;
    /// <summary>
    /// Set while the kite shop was reached from the game-over screen; bt_Back and bt_Confirm then
    /// return to game over instead of the main menu.
    /// </summary>
    private bool inGameOverKiteSelect;
    public bool unlockedKite;
    /// <summary>
    /// Kite shown in the shop detail panel; while barsAnimation is true, Update moves the stat bars
    /// toward this kite's values.
    /// </summary>
    private Kite kiteSel;
    private bool barsAnimation;
    private Image speedBar;
    private Image powerBar;
    private Image resistenceBar;
    private Kite3DMenu kiteViewScr;
    private Button btSelect;
    private Button btBuy;
    private Button btSell;
    private Text btSelectTxt;
    private Text btBuyTxt;
    private Text btSellTxt;
    private RawImage btImage;
    /// <summary>
    /// Original maskTop and Quad colors, captured the first time they are read while these fields
    /// still hold the default all-zero Color; they are used later to restore a slot's normal look.
    /// </summary>
    private Color bkgDefaultColor;
    private Color bkgDefaultColor2;
    public Material[] skyBoxMaterial;
    public AudioSource myAudioSource;
    public AudioClip[] levelTheme;
    public AudioClip acButton;
    public AudioClip acCoin;
    public AudioClip acConfirmButton;
    public AudioClip tutorialConfirm;
    /// <summary>
    /// Set by bt_Confirm so the bt_Back call it makes next skips the normal click sound; bt_Back
    /// clears it again.
    /// </summary>
    private bool confirmAudio;
    public Sprite[] muteTexture;
    /// <summary>
    /// Snapshot of the kite last shown by New_BtKite. bt_Buy, bt_Sell, bt_Confirm and bt_Back act
    /// on tempKiteIndex and tempKitePrice, not on the button that was clicked.
    /// </summary>
    public int tempKiteIndex;
    public Texture2D tempKitePattern;
    public float[] tempKiteAtributes;
    public int tempKitePrice;
    private GameObject kiteScroll;
    private Image panelKiteScroll;
    /// <summary>
    /// Four cut labels, indexed 0 to 3 for single, double, triple and multi cut, filled in by
    /// newLanguageSetup.
    /// </summary>
    public string[] CutBonusText = new string[4];
    /// <summary>
    /// 0 is English, 1 is Portuguese and 2 is Spanish. New_BtKite uses it to pick the kite name
    /// field, and ShowTip uses it as the index of the downloaded tip segment.
    /// </summary>
    public int languageNumber;
    /// <summary>
    /// Element 0 is a prefix placed before every local tip; ShowTip cycles through elements 1 to
    /// Length - 1.
    /// </summary>
    public string[] TipArray;
    public TranslatedTexts translate;
    private GameObject coinIn1;
    private GameObject coinIn2;
    private GameObject coinIn3;
    private GameObject coinOut1;
    private GameObject coinOut2;
    private GameObject coinOut3;
    private GameObject rareObj;
    /// <summary>
    /// Percentage of the price held back when a kite is sold. With 50 and a price of 75, Ceil(3750
    /// / 100f) = 38 is held back and 37 is paid out.
    /// </summary>
    public int lostOnSell = 50;
    private GameObject btTutorial;
    private GameObject btYoutube;
    public int totalKites;
    /// <summary>
    /// Counter appended to screenshot file names; it starts at 1 in every session.
    /// </summary>
    private int shotNumber = 1;
    public GameObject confettiObj;
    public Texture2D[] birdTexture;
    private Transform noKiteForOnline;
    /// <summary>
    /// -1 means no tutorial is running. nextTutorialStep increments before it switches, so the
    /// first call shows step 0.
    /// </summary>
    public int tutorialStep = -1;
    public int touchCount;
    public float timerTouchHold;
    public GameObject newLevelSelect;
    public GameObject levelScreen;
    public GameObject btBackFromMapScreen;
    public Sprite[] levelImages;
    /// <summary>
    /// "Cash" or "Ticket", stored by bt_ConfirmEvent so that bt_Back can refund the same kind of
    /// fee.
    /// </summary>
    private string paymentType;
    /// <summary>
    /// Slot buttons in creation order, so index n holds the button for kite n. AddKiteSlots builds
    /// them once, and orderBy moves these same objects instead of creating new ones.
    /// </summary>
    private Transform[] defaultButtonArray;
    /// <summary>
    /// Scroll state used by ResetKiteButtons and OnRollList: initPosList is the panel's y when the
    /// list was reset, lineSize is the height of one row, buttonArray holds the buttons in display
    /// order, totalLines is the row count, and oldLine is the last row index OnRollList handled.
    /// </summary>
    private float initPosList;
    private float lineSize;
    private Transform[] buttonArray;
    private int totalLines;
    private float oldLine;
    
    public virtual void Awake()
    {
        // GetComponent with a string name followed by an as cast yields null when the component is
        // missing, so the first use of the field would throw.
        scrAtributes = (this.transform.GetComponent("Atributes")) as Atributes;
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        scrSaveLoad = (this.transform.GetComponent("SaveLoad")) as SaveLoad;
        // All of these lookups use absolute hierarchy paths. Renaming or moving one of these
        // canvas objects makes GameObject.Find return null, and the member access that follows
        // throws.
        mainMenu = GameObject.Find("/Canvas/MainMenu");
        pauseAnim = (Animator) GameObject.Find("/Canvas/Pause").GetComponent("Animator");
        options = (Animator) GameObject.Find("/Canvas/Options").GetComponent("Animator");
        btTutorial = GameObject.Find("/Canvas/MainMenu/MainButtons/bt_Tutorial");
        btYoutube = GameObject.Find("/Canvas/MainMenu/MainButtons/bt_Youtube");
        tipText = GameObject.Find("/Canvas/Tips/Text").GetComponent("Text") as Text;
        tipObj = tipText.transform.parent.gameObject;
        // GameObject.Find only returns active objects, so each object is found first and hidden
        // afterwards; once hidden, it can only be reached through the stored reference.
        tipObj.SetActive(false);
        popBattleAnim = (Animator) GameObject.Find("/Canvas/MainMenu/newLevelSelect/battleMsg").GetComponent("Animator");
        popTimeAnim = (Animator) GameObject.Find("/Canvas/MainMenu/newLevelSelect/timeMsg").GetComponent("Animator");
        btSelect = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_SelectConfirm").GetComponent<Button>();
        btBuy = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_Buy").GetComponent<Button>();
        btSell = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_Sell").GetComponent<Button>();
        // The label texts of the three shop buttons are kept so that CheckBtDisable can fade them
        // and newLanguageSetup can translate them.
        btSelectTxt = (Text) btSelect.transform.FindChild("Text").GetComponent(typeof(Text));
        btBuyTxt = (Text) btBuy.transform.FindChild("Text").GetComponent(typeof(Text));
        btSellTxt = (Text) btSell.transform.FindChild("Text").GetComponent(typeof(Text));
        // Coin effect objects shown one after another by MoneyInAnimation on a sale and by
        // MoneyOutAnimation on a purchase.
        coinIn1 = GameObject.Find("/Canvas/MainMenu/KiteSelect/myMoney/coinFxIn1");
        coinIn2 = GameObject.Find("/Canvas/MainMenu/KiteSelect/myMoney/coinFxIn2");
        coinIn3 = GameObject.Find("/Canvas/MainMenu/KiteSelect/myMoney/coinFxIn3");
        coinIn1.SetActive(false);
        coinIn2.SetActive(false);
        coinIn3.SetActive(false);
        coinOut1 = GameObject.Find("/Canvas/MainMenu/KiteSelect/myMoney/coinFxOut1");
        coinOut2 = GameObject.Find("/Canvas/MainMenu/KiteSelect/myMoney/coinFxOut2");
        coinOut3 = GameObject.Find("/Canvas/MainMenu/KiteSelect/myMoney/coinFxOut3");
        coinOut1.SetActive(false);
        coinOut2.SetActive(false);
        coinOut3.SetActive(false);
        // Stat bars in the shop panel, whose fillAmount Update animates.
        speedBar = (Image)GameObject.Find("/Canvas/MainMenu/KiteSelect/Skills/Speed/Speed_bar").GetComponent("Image") as Image;
        powerBar = (Image)GameObject.Find("/Canvas/MainMenu/KiteSelect/Skills/Power/Power_bar").GetComponent("Image") as Image;
        resistenceBar = (Image)GameObject.Find("/Canvas/MainMenu/KiteSelect/Skills/Resistance/Resistance_bar").GetComponent("Image") as Image;
        kiteViewScr = GameObject.Find("/KiteMenu3D").GetComponent("Kite3DMenu") as Kite3DMenu;
        // Number of kite definitions; the shop layout uses totalKites / 4 (integer division) as
        // its row count.
        totalKites = scrAtributes.kiteList.length;
        confettiObj.SetActive(false);
        noKiteForOnline = GameObject.Find("/Canvas/noKiteForOnline").transform;
        noKiteForOnline.gameObject.SetActive(false);
    }
    
    public virtual void Start()
    {
        // Any system language other than Portuguese or Spanish falls back to English, together
        // with the matching tip list.
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            languageNumber = 1;
            translate = new TranslatedTexts("Portuguese");
            TipArray = scrAtributes.Dicas;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            languageNumber = 2;
            translate = new TranslatedTexts("Spanish");
            TipArray = scrAtributes.Consejos;
        }
        else
        {
            languageNumber = 0;
            translate = new TranslatedTexts("English");
            TipArray = scrAtributes.Tips;
        }
        // newLanguageSetup needs translate, which is set just above, and the button texts found in
        // Awake; it must also run before the popups are hidden below, because it finds them by
        // path.
        newLanguageSetup();
        // The inventory must be loaded before AddKiteSlots creates one button per slot. orderBy
        // then needs defaultButtonArray from AddKiteSlots and panelKiteScroll for
        // ResetKiteButtons, which is why panelKiteScroll is assigned first.
        scrSaveLoad.NewLoadKite();
        panelKiteScroll = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll").GetComponent<Image>();
        AddKiteSlots();
        orderBy();
        CancelInvoke("OnRollList");
        scrSaveLoad.LoadLastKite();
        Button selectBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_SelectConfirm").GetComponent<Button>();
        selectBt.interactable = false;
        myAudioSource = this.gameObject.transform.GetComponent<AudioSource>();
        unlockedKite = false;
        // New_BtKite writes into this array, so it cannot run before Start has allocated it.
        tempKiteAtributes = new float[3];
        rareObj = GameObject.Find("/Canvas/MainMenu/KiteSelect/isRare");
        rareObj.SetActive(false);
        // These popups stay active until newLanguageSetup has found and translated their texts,
        // and are hidden only now.
        GameObject.Find("LevelScreen/GameMode").gameObject.SetActive(false);
        GameObject.Find("LevelScreen/ConfirmFirstLevel").SetActive(false);
        GameObject.Find("LevelScreen/ConfirmPurchase").SetActive(false);
        GameObject.Find("LevelScreen/EventPopup").SetActive(false);
        newLevelSelect.SetActive(false);
        // The stored options string is the name and the mute flag joined by "£"; for example
        // "Player1£False" gives the name "Player1". If nothing is stored, the name window is
        // shown.
        String playerName = null;
        if (PlayerPrefs.HasKey("optionsValues"))
        {
            string splittedValue = PlayerPrefs.GetString("optionsValues");
            playerName = splittedValue.Split(new string[]{"£"}, StringSplitOptions.None)[0];
        }
        else
        {
            playerName = String.Empty;
        }
        if (playerName == String.Empty) enterNameWindow.SetActive(true);
        else enterNameWindow.SetActive(false);
        // Pause and Options stay active during newLanguageSetup, which finds texts under them, and
        // are hidden here.
        pauseAnim.gameObject.SetActive(false);
        options.gameObject.SetActive(false);
    }
    
    public virtual void  showFirstTutorial()
    {
        // Runs only while the showTutorial2 key has never been written; startTutorial writes that
        // key, so the automatic tutorial plays once per install.
        if (!PlayerPrefs.HasKey("showTutorial2"))
            StartCoroutine(startTutorial());
    }
    
    /// <summary>
    /// Shows the in-game tutorial on the last played level with kite 0. It reveals steps 0, 1 and 2
    /// at about 0 s, 3 s and 8 s; later steps come from other callers of nextTutorialStep.
    /// </summary>
    public virtual IEnumerator  startTutorial()
    {
        inMainMenu = false;
        // The keys are written before the tutorial plays, so even an interrupted tutorial is not
        // offered again automatically.
        PlayerPrefs.SetInt("showTutorial", 0);
        PlayerPrefs.SetInt("showTutorial2", 0);
        // GetInt returns 0 when the key is missing, so a first run uses LevelObjects child 0.
        int lastLevel = PlayerPrefs.GetInt("lastLevel");
        GameObject cenarios = GameObject.Find("/LevelObjects");
        cenarios.transform.GetChild(lastLevel).gameObject.SetActive(true);
        mainButtons.SetActive(false);
        // gamePlay is activated before the HUD elements are hidden by name, because
        // GameObject.Find cannot see children of an inactive object.
        gamePlay.SetActive(true);
        GameObject.Find("EventScoreboard").SetActive(false);
        GameObject.Find("txt_KitesCutted").SetActive(false);
        GameObject.Find("GameTime").SetActive(false);
        GameObject.Find("KiteIcon").SetActive(false);
        GameObject.Find("bt_Pause").SetActive(false);
        Kite kite = scrAtributes.kiteArray[0] as Kite;
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        mainScr.InstantiatePlayer(kite.modelIndex, 0);
        nextTutorialStep();
        yield return new WaitForSeconds(3);
        nextTutorialStep();
        yield return new WaitForSeconds(5);
        nextTutorialStep();
    }
    
    /// <summary>
    /// Advances the tutorial one step and shows that step's text. Cases 10 to 12 are re-entry
    /// points that set tutorialStep back, so the next increment resumes an earlier step. For
    /// example, tutorialPlayerCut sets 10, the increment here gives 11, case 11 shows the got-cut
    /// text and resets to 6, and the following call shows step 7.
    /// </summary>
    public virtual void  nextTutorialStep()
    {
        tutorialStep++;
        Image handTutorial = null;
        Transform mainCanvas = GameObject.Find("/Canvas").transform;
        // A local tipText hides the field of the same name; the panel is hidden first, so only the
        // current step's text is ever visible.
        Text tipText = (Text) mainCanvas.Find("Tips/Text").GetComponent("Text");
        tipObj = tipText.transform.parent.gameObject;
        tipObj.SetActive(false);
        switch (tutorialStep)
        {
            case 0:
                tipText.text = translate.tutorialGreeting;
                tipObj.SetActive(true);
                break;
            case 1:
                tipText.text = translate.tutorialIntro;
                tipObj.SetActive(true);
                break;
            case 2:
                tipText.text = translate.tutorialStep1;
                tipObj.SetActive(true);
                // HandTutorial is inactive at this point, so it is reached through the Canvas
                // transform; once activated, GameObject.Find can locate it in the following steps.
                GameObject.Find("/Canvas").transform.Find("HandTutorial").gameObject.SetActive(true);
                handTutorial = GameObject.Find("/Canvas/HandTutorial").GetComponent<Image>();
                // The hand moves between two mirrored screen positions to point at the right-hand
                // or left-hand touch area, and its child animations switch between touching,
                // sliding up and sliding down.
                handTutorial.rectTransform.anchoredPosition = new Vector2(260, -60);
                handTutorial.transform.Find("touching").gameObject.SetActive(true);
                break;
            case 3:
                tipText.text = translate.tutorialStep2;
                tipObj.SetActive(true);
                handTutorial = GameObject.Find("/Canvas/HandTutorial").GetComponent<Image>();
                handTutorial.rectTransform.anchoredPosition = new Vector2(-260, -60);
                handTutorial.transform.Find("touching").gameObject.SetActive(true);
                break;
            case 4:
                tipText.text = translate.tutorialStep3;
                tipObj.SetActive(true);
                handTutorial = GameObject.Find("/Canvas/HandTutorial").GetComponent<Image>();
                handTutorial.rectTransform.anchoredPosition = new Vector2(260, -60);
                handTutorial.transform.Find("touching").gameObject.SetActive(false);
                handTutorial.transform.Find("slideUp").gameObject.SetActive(true);
                break;
            case 5:
                tipText.text = translate.tutorialStep4;
                tipObj.SetActive(true);
                handTutorial = GameObject.Find("/Canvas/HandTutorial").GetComponent<Image>();
                handTutorial.rectTransform.anchoredPosition = new Vector2(260, -60);
                handTutorial.transform.Find("slideUp").gameObject.SetActive(false);
                handTutorial.transform.Find("slideDown").gameObject.SetActive(true);
                break;
            case 6:
                // Step 6 repositions the player, removes the hand and spawns a tutorial bot one
                // second later through Invoke, which calls newBot by name.
                newPlayer();
                tipText.text = translate.tutorialStep5;
                tipObj.SetActive(true);
                handTutorial = GameObject.Find("/Canvas/HandTutorial").GetComponent<Image>();
                handTutorial.transform.Find("slideDown").gameObject.SetActive(false);
                GameObject.Find("/Canvas/HandTutorial").SetActive(false);
                Invoke("newBot", 1);
                break;
            case 7:
                tipText.text = translate.tutorialStep6;
                tipObj.SetActive(true);
                break;
            case 8:
                tipText.text = translate.tutorialStep7;
                tipObj.SetActive(true);
                break;
            case 9:
                tipText.text = translate.tutorialEnd;
                tipObj.SetActive(true);
                // Step 9 shows the closing text and starts tutorialEnd, which reloads the scene
                // after five seconds.
                StartCoroutine(tutorialEnd());
                break;
            case 10:
                // Reached when the current count is 9; resets to 6 so the next call repeats step 7
                // after the bot is spawned again.
                tutorialStep = 6;
                tipText.text = translate.tutorialKiteFell;
                tipObj.SetActive(true);
                Invoke("newBot", 1);
                break;
            case 11:
                tutorialStep = 6;
                newPlayer();
                tipText.text = translate.tutorialGotCut;
                tipObj.SetActive(true);
                handTutorial = GameObject.Find("/Canvas/HandTutorial").GetComponent<Image>();
                handTutorial.transform.Find("slideDown").gameObject.SetActive(false);
                Invoke("newBot", 1);
                break;
            case 12:
                // Resets to 7, so the next call continues at step 8 with a new player and bot.
                tutorialStep = 7;
                newPlayer();
                tipText.text = translate.tutorialKiteFell;
                tipObj.SetActive(true);
                Invoke("newBot", 1);
                break;
        }
    }
    
    /// <summary>
    /// Replaces the player kite with kite 0 after it is cut, then jumps to case 11 by setting the
    /// step to 10 just before nextTutorialStep increments it.
    /// </summary>
    public virtual void  tutorialPlayerCut()
    {
        mainScr.ClearBoots();
        mainScr.DestroyPlayer();
        Kite kite = scrAtributes.kiteArray[0] as Kite;
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        mainScr.InstantiatePlayer(kite.modelIndex, 0);
        tutorialStep = 10;
        nextTutorialStep();
    }
    
    public virtual void  newPlayer()
    {
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        mainScr.RepositionPlayer();
    }
    
    /// <summary>
    /// Target of the Invoke("newBot", ...) calls in nextTutorialStep; Invoke finds methods by name,
    /// so renaming this breaks those calls silently.
    /// </summary>
    public virtual void  newBot()
    {
        mainScr.newBotTutorial();
    }
    
    public virtual IEnumerator  tutorialEnd()
    {
        // Reloading the Game scene rebuilds every menu object, which ends the tutorial;
        // tutorialStep and the tip panel are reset first.
        yield return new WaitForSeconds(5);
        tutorialStep = -1;
        tipObj.SetActive(false);
        Application.LoadLevel("Game");
    }
    
    public virtual void Update()
    {
        // On Android and Windows Phone the hardware back key sends Escape, which is routed to the
        // same bt_Back logic as the on-screen buttons.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {
            if (Input.GetKeyDown(KeyCode.Escape)) bt_Back();
        }
        if (Input.GetKeyDown("p"))
        {
            // Captures at twice the screen resolution; because the counter starts at 1 in each
            // session, file names repeat across sessions.
            Application.CaptureScreenshot(String.Concat("ScreenShot-", shotNumber, ".png"), 2);
            shotNumber++;
        }
        // Moves each stat bar 0.02 per frame toward its stat divided by 10 and stops when all
        // three match. For example, a speed of 6 gives a target of 0.6, so a bar at 0.5 needs five
        // frames; the rounding to two decimals keeps float drift from blocking the equality test.
        if (barsAnimation)
        {
            float speed = kiteSel.velocity / 10;
            float power = kiteSel.cutPower / 10;
            float resistence = kiteSel.resistence / 10;
            float animSpeed = 0.02f;
            if (speedBar.fillAmount < speed) speedBar.fillAmount += animSpeed;
            else if (speedBar.fillAmount > speed) speedBar.fillAmount -= animSpeed;
            if (powerBar.fillAmount < power) powerBar.fillAmount += animSpeed;
            else if (powerBar.fillAmount > power) powerBar.fillAmount -= animSpeed;
            if (resistenceBar.fillAmount < resistence) resistenceBar.fillAmount += animSpeed;
            else if (resistenceBar.fillAmount > resistence) resistenceBar.fillAmount -= animSpeed;
            speedBar.fillAmount = (float) Math.Round(speedBar.fillAmount, 2);
            powerBar.fillAmount = (float) Math.Round(powerBar.fillAmount, 2);
            resistenceBar.fillAmount = (float) Math.Round(resistenceBar.fillAmount, 2);
            if (speedBar.fillAmount == speed && powerBar.fillAmount == power && resistenceBar.fillAmount == resistence) barsAnimation = false;
        }
    }
    
    /// <summary>
    /// Copies the translated strings into every UI text it finds by path. Each object must still be
    /// active when this runs, because GameObject.Find skips inactive ones; callers hide them only
    /// afterwards.
    /// </summary>
    public virtual void  newLanguageSetup()
    {
        firstLoad.text = translate.txtLoading;
        Text frLoadNewGame = GameObject.Find("LevelScreen/txt_Loading").GetComponent<Text>();
        frLoadNewGame.text = translate.txtLoading;
        Text txtName = GameObject.Find("/Canvas/Options/txt_Name").GetComponent<Text>();
        txtName.text = translate.playerName;
        Text txtInputName = GameObject.Find("/Canvas/Options/InputName/Placeholder").GetComponent<Text>();
        txtInputName.text = translate.txtInputHold;
        GameObject mainCanvas = GameObject.Find("/Canvas/MainMenu");
        Text txtInputName2 = mainCanvas.transform.Find("EnterName/playerName/Placeholder").GetComponent<Text>();
        Text txtInputName3 = mainCanvas.transform.Find("EnterName/playerName/Text").GetComponent<Text>();
        txtInputName2.text = translate.txtInputHold;
        txtInputName3.text = translate.playerName;
        btSelectTxt.text = translate.btSelect;
        btBuyTxt.text = translate.btBuy;
        btSellTxt.text = translate.btSell;
        Text rareTxt = GameObject.Find("/Canvas/MainMenu/KiteSelect/isRare/Text").GetComponent<Text>();
        rareTxt.text = translate.txtRare;
        Text bt_levelChose = GameObject.Find("ScrollMap/txt_LevelChose/Text").GetComponent<Text>();
        bt_levelChose.text = translate.txtFirstChose;
        Text bt_timeMode = GameObject.Find("LevelScreen/GameMode/bt_Time/txt").GetComponent<Text>();
        bt_timeMode.text = translate.btTime;
        Text bt_timeDescr = GameObject.Find("LevelScreen/GameMode/bt_Time/description").GetComponent<Text>();
        bt_timeDescr.text = translate.descrTime;
        Text bt_battleMode = GameObject.Find("LevelScreen/GameMode/bt_Battle/txt").GetComponent<Text>();
        bt_battleMode.text = translate.btBattle;
        Text bt_battleDescr = GameObject.Find("LevelScreen/GameMode/bt_Battle/description").GetComponent<Text>();
        bt_battleDescr.text = translate.descrBattle;
        Text bt_Buy = null;
        bt_Buy = GameObject.Find("LevelScreen/bt_BuyLevel/txt_LevelPrice/txt").GetComponent<Text>();
        bt_Buy.text = translate.btBuyLevel;
        Text bt_BuyDescr = null;
        bt_BuyDescr = GameObject.Find("LevelScreen/bt_BuyLevel/txt_LevelPrice/description").GetComponent<Text>();
        bt_BuyDescr.text = translate.btBuyLevelDescr;
        bt_Buy = GameObject.Find("LevelScreen/bt_FirstLevel/Text").GetComponent<Text>();
        bt_Buy.text = translate.btFirstLevel;
        Text bt_Confirm = null;
        bt_Confirm = GameObject.Find("LevelScreen/ConfirmPurchase/Content/bt_Confirm/Text").GetComponent<Text>();
        bt_Confirm.text = translate.btPopupOK;
        bt_Confirm = GameObject.Find("LevelScreen/ConfirmFirstLevel/Content/bt_Confirm/Text").GetComponent<Text>();
        bt_Confirm.text = translate.btPopupOK;
        Text bt_No = null;
        bt_No = GameObject.Find("LevelScreen/ConfirmPurchase/Content/bt_No/Text").GetComponent<Text>();
        bt_No.text = translate.btPopupCancel;
        bt_No = GameObject.Find("LevelScreen/ConfirmFirstLevel/Content/bt_No/Text").GetComponent<Text>();
        bt_No.text = translate.btPopupCancel;
        Text popupDescr = null;
        popupDescr = GameObject.Find("LevelScreen/ConfirmFirstLevel/Content/descr").GetComponent<Text>();
        popupDescr.text = translate.descrLevelChose;
        popupDescr = GameObject.Find("LevelScreen/ConfirmPurchase/Content/descr").GetComponent<Text>();
        popupDescr.text = translate.descrLevelPurchase;
        popupDescr = GameObject.Find("LevelScreen/EventPopup/payment/descr").GetComponent<Text>();
        popupDescr.text = translate.descrEventPopup;
        Text bt_Event = GameObject.Find("LevelScreen/GameMode/bt_Event/txt").GetComponent<Text>();
        bt_Event.text = translate.btEvent;
        Text descr_Event = GameObject.Find("LevelScreen/GameMode/bt_Event/description").GetComponent<Text>();
        descr_Event.text = translate.descrEvent;
        Text txt_Loading = GameObject.Find("LevelScreen/txt_Loading").GetComponent<Text>();
        txt_Loading.text = translate.txtLoading;
        // The loading and ranking-error texts are translated here and then hidden until the code
        // that uses them turns them on.
        txt_Loading.gameObject.SetActive(false);
        Text txt_Ranking = GameObject.Find("LevelScreen/Ranking/txt_Ranking").GetComponent<Text>();
        txt_Ranking.text = translate.ranking;
        Text txt_Time = GameObject.Find("LevelScreen/Ranking/bt_TimeList/Text").GetComponent<Text>();
        txt_Time.text = translate.time;
        Text txt_Survivor = GameObject.Find("LevelScreen/Ranking/bt_SurvivorList/Text").GetComponent<Text>();
        txt_Survivor.text = translate.txtBattle;
        Text txt_Error = GameObject.Find("LevelScreen/Ranking/txt_Error").GetComponent<Text>();
        txt_Error.text = translate.txtFailRankingConnection;
        txt_Error.gameObject.SetActive(false);
        Text txtMensage = quitGameWindow.transform.Find("Text").GetComponent<Text>();
        txtMensage.text = translate.quitMensage;
        Text txt_Quit = quitGameWindow.transform.Find("Quit/Text").GetComponent<Text>();
        txt_Quit.text = translate.txtQuit;
        Text txt_Cancel = quitGameWindow.transform.Find("Cancel/Text").GetComponent<Text>();
        txt_Cancel.text = translate.txtCancel;
        // The tutorial button is always shown and the video button always hidden, whatever the
        // language.
        btTutorial.SetActive(true);
        btYoutube.SetActive(false);
        Text title = tutorialWindow.transform.FindChild("Title").GetComponent<Text>();
        title.text = translate.tutorialTitle;
        Transform screens = tutorialWindow.transform.FindChild("Screens");
        Text fase1 = screens.Find("1/Text").GetComponent<Text>();
        fase1.text = translate.tutorialScreen1;
        Text fase2 = screens.Find("2/Text").GetComponent<Text>();
        fase2.text = translate.tutorialScreen2;
        Text fase3 = screens.Find("3/Text").GetComponent<Text>();
        fase3.text = translate.tutorialScreen3;
        Text fase4 = screens.Find("4/Text").GetComponent<Text>();
        fase4.text = translate.tutorialScreen4;
        Text fase5 = screens.Find("5/Text").GetComponent<Text>();
        fase5.text = translate.tutorialScreen5;
        Text fase6 = screens.Find("6/Text").GetComponent<Text>();
        fase6.text = translate.tutorialScreen6;
        // Cut labels are stored in an array instead of UI objects so that other code can pick one
        // by cut count.
        CutBonusText[0] = translate.txtCut;
        CutBonusText[1] = translate.txtDoubleCut;
        CutBonusText[2] = translate.txtTripleCut;
        CutBonusText[3] = translate.txtMultiCut;
        Text txtNoKites = GameObject.Find("LevelScreen/EventPopup/doNotHaveKites/descr").transform.GetComponent<Text>();
        txtNoKites.text = translate.txtHaveNoKiteToPlay;
        Text txtTitle = eventContinue.transform.Find("GameOver/txtGameOver").GetComponent<Text>();
        txtTitle.text = translate.txtEventLostAllKitesTitle;
        Text txtDescr = eventContinue.transform.Find("GameOver/txtDescr").GetComponent<Text>();
        txtDescr.text = translate.txtEventLostAllKitesDescr;
        Text txtContinue = eventContinue.transform.Find("Continue/txtContinue").GetComponent<Text>();
        txtContinue.text = translate.txtDoYouWantToContinue;
        Text txtYes = eventContinue.transform.Find("Continue/bt_Yes/Text").GetComponent<Text>();
        txtYes.text = translate.btYes;
        Text txtNo = eventContinue.transform.Find("Continue/bt_No/Text").GetComponent<Text>();
        txtNo.text = translate.btNo;
        Text txtPrizesName = screenEventOver.transform.Find("PopupPrizes/PrizesPanel/txt_Prizes").GetComponent<Text>();
        txtPrizesName.text = translate.prizesTitle;
        Text txtPromo = mainScr.promoVersion.transform.Find("Panel/Txt").GetComponent<Text>();
        txtPromo.text = translate.txtPromo;
        Text txtNoKitesOnline = (noKiteForOnline.Find("doNotHaveKites/descr").GetComponent<Text>());
        txtNoKitesOnline.text = translate.txtHaveNoKiteToPlayOnline;
    }
    
    /// <summary>
    /// Starts a match on the selected level. buttonName picks the mode: "bt_Time" gives TimeMode
    /// with the timer shown, "bt_Battle" gives SurvivorMode, and "Event", passed by bt_Confirm,
    /// gives EventMode and closes the kite shop instead of the level map. Any other name leaves
    /// gameMode null.
    /// </summary>
    public virtual void  bt_StartGame(string buttonName)
    {
        string gameMode = null;
        myAudioSource.PlayOneShot(acConfirmButton, 1);
        // Levels 7 and 8 get one fixed ambient color and every other level a second fixed one.
        switch (indexLevelSelected)
        {
            case 7:
            case 8:
                RenderSettings.ambientLight = new Color32(76, 76, 76, 255);
                break;
            default:
                RenderSettings.ambientLight = new Color32(210, 175, 131, 255);
                break;
        }
        Transform cenarios = GameObject.Find("/LevelObjects").GetComponent<Transform>();
        int i;
        GameObject cenario;
        // Only LevelObjects child indexLevelSelected - 1 stays active; for level 3, child 2 is
        // shown and the rest are hidden, and objects already in the right state are left alone.
        for (i = 0; i < cenarios.childCount; i++)
        {
            cenario = cenarios.GetChild(i).gameObject;
            if (i == (indexLevelSelected - 1))
            {
                if (!cenario.activeSelf) cenario.SetActive(true);
            }
            else
            {
                if (cenario.activeSelf) cenario.SetActive(false);
            }
        }
        GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/Ranking/txt_Error").SetActive(false);
        if (buttonName == "bt_Time")
        {
            gameMode = "TimeMode";
            inLevelSelect = false;
            newLevelSelect.SetActive(false);
            inGame = true;
            gamePlay.SetActive(true);
            gamePlay.transform.Find("GameTime").gameObject.SetActive(true);
            gamePlay.transform.Find("EventScoreboard").gameObject.SetActive(false);
        }
        else if (buttonName == "bt_Battle")
        {
            gameMode = "SurvivorMode";
            inLevelSelect = false;
            newLevelSelect.SetActive(false);
            inGame = true;
            gamePlay.SetActive(true);
            gamePlay.transform.Find("GameTime").gameObject.SetActive(false);
            gamePlay.transform.Find("EventScoreboard").gameObject.SetActive(false);
        }
        else if (buttonName == "Event")
        {
            gameMode = "EventMode";
            inEventSelectKite = false;
            kiteSelectMenu.SetActive(false);
            kiteViewScr.gameObject.SetActive(false);
            inGame = true;
            gamePlay.SetActive(true);
            gamePlay.transform.Find("GameTime").gameObject.SetActive(false);
            gamePlay.transform.Find("EventScoreboard").gameObject.SetActive(true);
        }
        confettiObj.SetActive(false);
        myAudioSource.Stop();
        // Music is indexed like the skyboxes, by the 1-based level number minus one.
        myAudioSource.clip = levelTheme[indexLevelSelected - 1];
        myAudioSource.Play();
        // The 0-based level is stored; SetBirdTexture reads lastLevel back and adds one to rebuild
        // the 1-based number.
        scrSaveLoad.SaveLastLevel(indexLevelSelected - 1);
        int lastKite = 0;
        // The player flies the last confirmed kite, or kite 0 when none has been saved.
        if (PlayerPrefs.HasKey("lastKite")) lastKite = PlayerPrefs.GetInt("lastKite");
        Kite kite = scrAtributes.kiteArray[lastKite] as Kite;
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        mainScr.InstantiatePlayer(kite.modelIndex, lastKite);
        // InstantiatePlayer must run before this lookup, because the spawned kite is found by the
        // name /_playerKite.
        scrPlayer = GameObject.Find("/_playerKite").GetComponent("KiteControl") as KiteControl;
        mainScr.StartGame(gameMode);
        // The bird textures are applied half a second after the match starts.
        Invoke("SetBirdTexture", 0.5f);
    }
    
    public virtual void  SetBirdTexture()
    {
        // Rebuilds the 1-based level number to find that level's flock. Levels 1, 2, 4, 5 and 6
        // map to textures 0, 1, 2, 3 and 3; other levels keep their current bird textures.
        int level = PlayerPrefs.GetInt("lastLevel") + 1;
        GameObject currentLevel = GameObject.Find(String.Concat("/LevelObjects/Level_", level, "/Crow Flock - Wild Few"));
        int i;
        i = 0;
        Renderer birdSkin = null;
        if (level == 1)
        {
            for (i = 0; i < currentLevel.transform.childCount; i++)
            {
                // Accessing Renderer.material gives each bird its own material instance, so
                // changing one bird's texture does not change the shared asset.
                birdSkin = currentLevel.transform.GetChild(i).transform.Find("Model/Pivot").GetComponent<Renderer>();
                birdSkin.material.mainTexture = birdTexture[0];
            }
        }
        else if (level == 2)
        {
            for (i = 0; i < currentLevel.transform.childCount; i++)
            {
                birdSkin = currentLevel.transform.GetChild(i).transform.Find("Model/Pivot").GetComponent<Renderer>();
                birdSkin.material.mainTexture = birdTexture[1];
            }
        }
        else if (level == 4)
        {
            for (i = 0; i < currentLevel.transform.childCount; i++)
            {
                birdSkin = currentLevel.transform.GetChild(i).transform.Find("Model/Pivot").GetComponent<Renderer>();
                birdSkin.material.mainTexture = birdTexture[2];
            }
        }
        else if (level == 5)
        {
            for (i = 0; i < currentLevel.transform.childCount; i++)
            {
                birdSkin = currentLevel.transform.GetChild(i).transform.Find("Model/Pivot").GetComponent<Renderer>();
                birdSkin.material.mainTexture = birdTexture[3];
            }
        }
        else if (level == 6)
        {
            for (i = 0; i < currentLevel.transform.childCount; i++)
            {
                birdSkin = currentLevel.transform.GetChild(i).transform.Find("Model/Pivot").GetComponent<Renderer>();
                birdSkin.material.mainTexture = birdTexture[3];
            }
        }
    }
    
    /// <summary>
    /// Opens the level map from the main menu, or acts as back while Options is open. The event
    /// marker refresh runs once per second until btLevelCountry or bt_Back cancels it.
    /// </summary>
    public virtual void  bt_Play()
    {
        if (!inOptions)
        {
            inMainMenu = false;
            mainButtons.SetActive(false);
            inLevelSelect = true;
            newLevelSelect.SetActive(true);
            confettiObj.SetActive(true);
            // The hint that asks the player to choose a first level is hidden once any level is
            // unlocked.
            if (scrSaveLoad.unlockedLevelCount != 0)
            {
                Transform txtLevelChose = newLevelSelect.transform.Find("ScrollMap/txt_LevelChose");
                txtLevelChose.gameObject.SetActive(false);
            }
            levelScreen.SetActive(false);
            InvokeRepeating("updateEvent", 0, 1);
        }
        else bt_Back();
        myAudioSource.PlayOneShot(acConfirmButton, 1);
    }
    
    /// <summary>
    /// Polls the day event once per second. A null event shows the loader. Otherwise the timer
    /// label shows either the minutes left or the time until the next event, and when the status
    /// flag is set, only the button of the event's level shows the event marker.
    /// </summary>
    public virtual void  updateEvent()
    {
        mainScr.LoadEvent();
        DayEvent theEvent = mainScr.dayEvent;
        Text eventTimer = newLevelSelect.transform.Find("ScrollMap/txt_EventTimer").GetComponent<Text>();
        if (!ReferenceEquals(theEvent, null))
        {
            eventLoader.SetActive(false);
            Animator anim;
            if (theEvent.isEventOn()) eventTimer.text = translate.txtEventOn + "\n" + theEvent.minutesRemain();
            else
            {
                eventTimer.text = translate.txtNextevent + "\n" + theEvent.timeToNextEvent();
                anim = newLevelSelect.transform.Find("ScrollMap/LevelButtons/" + theEvent.getLevel()).gameObject.GetComponent<Animator>();
                // An event that is off but whose level button is still in the eventMarker state
                // has its status flag forced on, so the loop below clears the stale marker.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.eventMarker")) theEvent.setStatusChanged(true);
            }
            if (theEvent.getstatusChanged())
            {
                theEvent.setStatusChanged(false);
                int levelNumber = theEvent.getLevel();
                Transform spots = newLevelSelect.transform.Find("ScrollMap/LevelButtons");
                // Child i of LevelButtons belongs to level i + 1, which is why the check compares
                // i + 1 with the event level.
                for (int i = 0; i < spots.childCount; i++)
                {
                    Transform spot = spots.GetChild(i);
                    Animator spotAnim = spot.GetComponent<Animator>();
                    if ((i + 1) == levelNumber && theEvent.isEventOn())
                    {
                        spot.FindChild("event").gameObject.SetActive(true);
                        spotAnim.SetBool("eventAnim", true);
                    }
                    else
                    {
                        spotAnim.transform.FindChild("event").gameObject.SetActive(false);
                        spotAnim.SetBool("eventAnim", false);
                    }
                }
            }
        }
        else eventLoader.SetActive(true);
    }
    
    /// <summary>
    /// Opens the detail panel for a map button whose name is its 1-based level number; for example,
    /// button "3" selects level 3 and reads element 2 of the per-level arrays. The panel then takes
    /// one of three forms: the free first-level offer when nothing is unlocked, the mode buttons
    /// for an unlocked level, or the purchase view for a locked one.
    /// </summary>
    public virtual void  btLevelCountry(Transform bt)
    {
        eventLoader.SetActive(false);
        // The per-second event refresh stops while a level panel is open and is restarted by
        // bt_CloseLevelScreen.
        CancelInvoke("updateEvent");
        indexLevelSelected = int.Parse(bt.name);
        RenderSettings.skybox = skyboxLevel[indexLevelSelected - 1];
        LevelData level = scrSaveLoad.levelArray[indexLevelSelected - 1] as LevelData;
        Image bkg = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/background").GetComponent<Image>();
        bkg.sprite = levelImages[indexLevelSelected - 1];
        Image uncolorBkg = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/uncolorBackground").GetComponent<Image>();
        uncolorBkg.sprite = levelImages[indexLevelSelected - 1];
        Image BkgBig = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/BkgBig").GetComponent<Image>();
        BkgBig.sprite = bkg.sprite;
        Text bestTime = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/txt_Time").GetComponent<Text>();
        bestTime.text = level.getBestTime();
        Text bestScore = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/txt_Score").GetComponent<Text>();
        bestScore.text = level.getBestScore();
        levelScreen.SetActive(true);
        btBackFromMapScreen.SetActive(false);
        GameObject lockImage = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/Locked");
        GameObject btPurchase = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_BuyLevel");
        GameObject gameMode = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/GameMode");
        GameObject btFirstLevel = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_FirstLevel");
        // With no level unlocked yet, any level can be taken for free, so the purchase and lock
        // views are hidden.
        if (scrSaveLoad.unlockedLevelCount == 0)
        {
            btFirstLevel.SetActive(true);
            btPurchase.SetActive(false);
            gameMode.SetActive(false);
            uncolorBkg.fillAmount = 0;
            lockImage.SetActive(false);
        }
        else
        {
            btPurchase.SetActive(true);
            lockImage.SetActive(true);
            gameMode.SetActive(false);
            btFirstLevel.SetActive(false);
            if (level.unlocked)
            {
                gameMode.SetActive(true);
                DayEvent theEvent = mainScr.dayEvent;
                // The event mode button appears only when today's event is on this level and
                // currently running.
                if (theEvent.getLevel() == indexLevelSelected && theEvent.isEventOn()) gameMode.transform.FindChild("bt_Event").gameObject.SetActive(true);
                else gameMode.transform.FindChild("bt_Event").gameObject.SetActive(false);
                btPurchase.SetActive(false);
                uncolorBkg.fillAmount = 0;
                btPurchase.SetActive(false);
                lockImage.SetActive(false);
            }
            else
            {
                int money;
                if (PlayerPrefs.HasKey("PlayerMoney")) money = PlayerPrefs.GetInt("PlayerMoney");
                else money = 0;
                Button buybt = null;
                buybt = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_BuyLevel/txt_LevelPrice").GetComponent<Button>();
                // The buy button is enabled only when the money covers the price; with 100 money
                // and a price of 120 the remainder is -20, so it stays disabled.
                int restMoney = money - level.price;
                if (restMoney >= 0) buybt.interactable = true;
                else buybt.interactable = false;
                Text myMoney = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_BuyLevel/txt_myMoney/Text").GetComponent<Text>();
                myMoney.text = money.ToString();
                Text levelPrice = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_BuyLevel/txt_LevelPrice/Text").GetComponent<Text>();
                levelPrice.text = level.price.ToString();
                uncolorBkg.fillAmount = 0;
            }
        }
        // The ranking is refreshed for the chosen level by passing the button name, which is its
        // 1-based level number.
        StartCoroutine(scrSaveLoad.ActualizeRanking(bt.name));
    }
    
    /// <summary>
    /// Closes any confirmation popups left open, hides the level panel and restarts the per-second
    /// event refresh that btLevelCountry stopped.
    /// </summary>
    public virtual void  bt_CloseLevelScreen()
    {
        Transform eventPopup = newLevelSelect.transform.Find("LevelScreen/EventPopup");
        if (eventPopup.gameObject.activeSelf) eventPopup.gameObject.SetActive(false);
        Transform confirmPurchase = newLevelSelect.transform.Find("LevelScreen/ConfirmPurchase");
        if (confirmPurchase.gameObject.activeSelf) confirmPurchase.gameObject.SetActive(false);
        Transform confirmFirstLevel = newLevelSelect.transform.Find("LevelScreen/ConfirmFirstLevel");
        if (confirmFirstLevel.gameObject.activeSelf) confirmFirstLevel.gameObject.SetActive(false);
        Transform lockBkg = newLevelSelect.transform.Find("LevelScreen/LockPurchasePopup");
        if (lockBkg.gameObject.activeSelf) lockBkg.gameObject.SetActive(false);
        levelScreen.SetActive(false);
        btBackFromMapScreen.SetActive(true);
        InvokeRepeating("updateEvent", 0, 1);
    }
    
    /// <summary>
    /// Shows the popup with its spinner, waits for a web request to finish, and then shows the
    /// content when any bytes arrived or the no-connection view when none did.
    /// </summary>
    public virtual IEnumerator  checkConnection(Transform popup)
    {
        bool hasInternet = false;
        String url = "http://www.google.com";
        WWW www = new WWW(url);
        popup.gameObject.SetActive(true);
        yield return www;
        if (www.isDone && www.bytesDownloaded > 0) hasInternet = true;
        if (www.isDone && www.bytesDownloaded == 0) hasInternet = false;
        popup.Find("kiteLoading").gameObject.SetActive(false);
        if (hasInternet)
        {
            popup.Find("Content").gameObject.SetActive(true);
            popup.Find("NoConnection").gameObject.SetActive(false);
        }
        else
        {
            popup.Find("NoConnection").gameObject.SetActive(true);
            popup.Find("Content").gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Every confirmation popup is shown first. Level confirmations then run the connection check,
    /// and the event popup shows the payment options only when the player owns at least one kite.
    /// </summary>
    public virtual void  bt_OpenConfirmationScreen(Transform popup)
    {
        popup.gameObject.SetActive(true);
        if (popup.name == "ConfirmPurchase" || popup.name == "ConfirmFirstLevel")
            StartCoroutine(checkConnection(popup));
        if (popup.name == "EventPopup")
        {
            if (scrSaveLoad.totalKites > 0)
            {
                popup.Find("doNotHaveKites").gameObject.SetActive(false);
                popup.Find("payment").gameObject.SetActive(true);
                Button ticketBt = popup.Find("payment/bt_Ticket").GetComponent<Button>();
                Button cashBt = popup.Find("payment/bt_Cash").GetComponent<Button>();
                // A ticket needs at least 1 ticket and cash needs at least 40, matching the fee
                // bt_ConfirmEvent charges.
                if (scrSaveLoad.LoadTickets() < 1) ticketBt.interactable = false;
                else ticketBt.interactable = true;
                if (scrSaveLoad.getMoney() < 40) cashBt.interactable = false;
                else cashBt.interactable = true;
                Text cashTxt = cashBt.transform.Find("Bkg/Text").GetComponent<Text>();
                cashTxt.text = scrSaveLoad.getMoney().ToString();
                Text ticketTxt = ticketBt.transform.Find("Bkg/Text").GetComponent<Text>();
                ticketTxt.text = scrSaveLoad.LoadTickets().ToString();
            }
            else
            {
                popup.Find("doNotHaveKites").gameObject.SetActive(true);
                popup.Find("payment").gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Unlocks the chosen level for free, saves it and bumps the unlocked count, so that later map
    /// visits use the purchase flow instead of this offer.
    /// </summary>
    public virtual void  bt_ConfirmFirstLevel()
    {
        // Writes the PlayerPrefs key made of the 0-based level index followed by "fase"; for level
        // 3 the key is "2fase".
        PlayerPrefs.SetInt(String.Concat(indexLevelSelected - 1, "fase"), 2);
        GameObject btFirstLevel = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_FirstLevel");
        LevelData level = scrSaveLoad.levelArray[indexLevelSelected - 1] as LevelData;
        level.unlocked = true;
        scrSaveLoad.unlockedLevelCount += 1;
        scrSaveLoad.SaveLevel();
        btFirstLevel.SetActive(false);
        Transform txtLevelChose = newLevelSelect.transform.Find("ScrollMap/txt_LevelChose");
        txtLevelChose.gameObject.SetActive(false);
        RenderSettings.skybox = skyboxLevel[indexLevelSelected - 1];
        GameObject gameMode = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/GameMode");
        gameMode.SetActive(true);
        GameObject levelButtons = GameObject.Find("/Canvas/MainMenu/newLevelSelect/ScrollMap/LevelButtons");
        int i;
        Image lockBt;
        // Every other level button gets its lock image enabled now that the free choice has been
        // used; buttons are named by 1-based number, hence i + 1.
        for (i = 0; i < levelButtons.transform.childCount; i++)
        {
            if (i != (indexLevelSelected - 1))
            {
                lockBt = levelButtons.transform.Find((i + 1) + "/lockImage").GetComponent<Image>();
                lockBt.enabled = true;
            }
        }
        DayEvent theEvent = mainScr.dayEvent;
        Transform popupLevel = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen").transform;
        if (theEvent.getLevel() == indexLevelSelected && theEvent.isEventOn()) popupLevel.Find("GameMode/bt_Event").gameObject.SetActive(true);
        else popupLevel.Find("GameMode/bt_Event").gameObject.SetActive(false);
        Transform popup = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/ConfirmFirstLevel").transform;
        bt_CloseConfirmationScreen(popup);
    }
    
    /// <summary>
    /// Unlocks the selected level, charges its price by passing the negative price to
    /// SavePlayerMoney, and switches the panel to the mode buttons.
    /// </summary>
    public virtual void  bt_ConfirmPurchase()
    {
        LevelData level = scrSaveLoad.levelArray[indexLevelSelected - 1] as LevelData;
        level.unlocked = true;
        scrSaveLoad.SaveLevel();
        scrSaveLoad.unlockedLevelCount += 1;
        scrSaveLoad.SavePlayerMoney(-level.price);
        GameObject btPurchase = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/bt_BuyLevel");
        btPurchase.SetActive(false);
        GameObject lockImage = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/levelImage/Locked");
        lockImage.SetActive(false);
        RenderSettings.skybox = skyboxLevel[indexLevelSelected - 1];
        GameObject gameMode = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/GameMode");
        gameMode.SetActive(true);
        // The map button named by the level number has its image enabled and its first child's
        // background disabled.
        Image lockBt = GameObject.Find(String.Concat("/Canvas/MainMenu/newLevelSelect/ScrollMap/LevelButtons/", indexLevelSelected)).GetComponent<Image>();
        lockBt.enabled = true;
        Image firstBkg = lockBt.transform.GetChild(0).GetComponent<Image>();
        firstBkg.enabled = false;
        DayEvent theEvent = mainScr.dayEvent;
        Transform popupLevel = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen").transform;
        if (theEvent.getLevel() == indexLevelSelected && theEvent.isEventOn()) popupLevel.Find("GameMode/bt_Event").gameObject.SetActive(true);
        else popupLevel.Find("GameMode/bt_Event").gameObject.SetActive(false);
        Transform popup = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/ConfirmPurchase").transform;
        bt_CloseConfirmationScreen(popup);
    }
    
    /// <summary>
    /// Plays the popup's exit animation and deactivates it half a second later, so the animation
    /// can finish before the object disappears.
    /// </summary>
    public virtual void  bt_CloseConfirmationScreen(Transform popup)
    {
        Animator popAnim = popup.GetComponent<Animator>();
        popAnim.Play("popExit");
        StartCoroutine(desactivePopup(popup.gameObject));
    }
    
    public virtual IEnumerator  desactivePopup(GameObject popup)
    {
        yield return new WaitForSeconds(0.5f);
        popup.SetActive(false);
    }
    
    public virtual void  bt_Battle(Transform button)
    {
        myAudioSource.PlayOneShot(acConfirmButton, 1);
        bt_StartGame(button.name);
    }
    
    public virtual void  close_bt_Battle()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        popBattleAnim.Play("popExit");
    }
    
    public virtual void  bt_Time(Transform button)
    {
        myAudioSource.PlayOneShot(acConfirmButton, 1);
        bt_StartGame(button.name);
    }
    
    public virtual void  close_bt_Time()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        popTimeAnim.Play("popExit");
    }
    
    /// <summary>
    /// Loads the online scene only when a kite other than kite 0 is available. With lastKite at 0,
    /// it looks for the first slot from index 1 with a quantity above zero, saves it as the last
    /// kite and continues; if none is found, it shows a warning tip for two seconds.
    /// </summary>
    public virtual void  bt_Online()
    {
        int lastKite = 0;
        bool hasKite = false;
        lastKite = PlayerPrefs.GetInt("lastKite");
        // A nonzero lastKite is taken as proof of ownership without checking its quantity.
        if (lastKite == 0)
        {
            if (scrSaveLoad.kiteInventory.length > 1)
            {
                lastKite = 1;
                for (; lastKite < scrSaveLoad.kiteInventory.length; lastKite++)
                {
                    kiteSlot mySlot = scrSaveLoad.kiteInventory[lastKite] as kiteSlot;
                    if (mySlot.quant > 0)
                    {
                        hasKite = true;
                        PlayerPrefs.SetInt("lastKite", lastKite);
                        break;
                    }
                }
            }
        }
        else
        {
            hasKite = true;
        }
        if (hasKite) Application.LoadLevel("Online");
        else
        {
            Transform mainCanvas = GameObject.Find("/Canvas").transform;
            Text tipText = (Text) mainCanvas.Find("Tips/Text").GetComponent("Text");
            tipText.text = translate.txtHaveNoKiteToPlayOnline;
            tipObj = tipText.transform.parent.gameObject;
            tipObj.SetActive(true);
            // A pending close is cancelled first, so repeated presses keep the tip on screen for a
            // full two seconds after the last one.
            if (IsInvoking("closeTips")) CancelInvoke("closeTips");
            Invoke("closeTips", 2);
        }
    }
    
    public virtual void  closeTips()
    {
        Transform mainCanvas = GameObject.Find("/Canvas").transform;
        mainCanvas.Find("Tips").gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Opens the kite shop from the main menu, or acts as back while Options is open, and then
    /// shows the saved kite in the detail panel.
    /// </summary>
    public virtual void  bt_KiteSelectMenu()
    {
        if (!inOptions)
        {
            inMainMenu = false;
            mainButtons.SetActive(false);
            inKiteSelect = true;
            kiteSelectMenu.SetActive(true);
            kiteViewScr.gameObject.SetActive(true);
            scrSaveLoad.LoadMoney();
            Text txtTickets = GameObject.Find("Canvas/MainMenu/KiteSelect/totalTicketsIcon/txt_QuantTickets").GetComponent<Text>();
            txtTickets.text = scrSaveLoad.LoadTickets().ToString();
            Image kiteMask = (Image) kiteSelectMenu.transform.Find("SelectMask/KiteScroll").GetComponent("Image");
            Vector2 pointMask = kiteMask.rectTransform.anchoredPosition;
            // Setting anchored y to minus half the content height scrolls the list back to its top
            // row.
            pointMask.y = -kiteMask.rectTransform.sizeDelta.y / 2;
            kiteMask.rectTransform.anchoredPosition = pointMask;
            orderBy();
        }
        else bt_Back();
        // This object's transform is passed so New_BtKite takes its "_MainScript" branch and shows
        // the saved last kite, not a clicked slot.
        New_BtKite(this.transform);
        myAudioSource.PlayOneShot(acButton, 1);
    }
    
    /// <summary>
    /// Charges the event fee and opens the kite shop in event mode. The fee is refunded by bt_Back
    /// if the player leaves the shop before confirming a kite.
    /// </summary>
    public virtual void  bt_ConfirmEvent(string payment)
    {
        Transform popup = GameObject.Find("/Canvas/MainMenu/newLevelSelect/LevelScreen/EventPopup").transform;
        bt_CloseConfirmationScreen(popup);
        paymentType = payment;
        if (paymentType == "Cash") scrSaveLoad.SavePlayerMoney(-40);
        else if (paymentType == "Ticket") scrSaveLoad.SaveTickets(-1);
        inLevelSelect = false;
        newLevelSelect.SetActive(false);
        inEventSelectKite = true;
        kiteSelectMenu.SetActive(true);
        kiteViewScr.gameObject.SetActive(true);
        scrSaveLoad.LoadMoney();
        Image kiteMask = (Image) kiteSelectMenu.transform.Find("SelectMask/KiteScroll").GetComponent("Image");
        Vector2 pointMask = kiteMask.rectTransform.anchoredPosition;
        pointMask.y = -kiteMask.rectTransform.sizeDelta.y / 2;
        kiteMask.rectTransform.anchoredPosition = pointMask;
        Text txtTickets = GameObject.Find("Canvas/MainMenu/KiteSelect/totalTicketsIcon/txt_QuantTickets").GetComponent<Text>();
        txtTickets.text = scrSaveLoad.LoadTickets().ToString();
        orderBy();
        int i;
        // Kite 0 cannot enter an event, so the first slot from index 1 with a quantity of at least
        // 1 is preselected as the last kite.
        for (i = 1; i < scrSaveLoad.kiteInventory.length; i++)
        {
            kiteSlot testKiteSlot = scrSaveLoad.kiteInventory[i] as kiteSlot;
            if (testKiteSlot.quant >= 1)
            {
                scrSaveLoad.SaveLastKite(i);
                break;
            }
        }
        New_BtKite(this.transform);
        // Slot 0 is made unclickable and tinted red for the rest of this selection; it is found by
        // name, which AddKiteSlots sets to the kite index.
        Button zeroBt = kiteSelectMenu.transform.Find("SelectMask/KiteScroll/0/clickBt").GetComponent<Button>();
        zeroBt.interactable = false;
        Image masksTop = kiteSelectMenu.transform.Find("SelectMask/KiteScroll/0/maskTop").GetComponent<Image>();
        masksTop.color = Color.red;
    }
    
    /// <summary>
    /// Fills the shop detail panel for one kite and stores it in the tempKite* fields. A transform
    /// named "_MainScript" means it was called from code and shows the saved last kite; otherwise
    /// the button's name is parsed as the kite index.
    /// </summary>
    public virtual void  New_BtKite(Transform button)
    {
        int kiteSelected;
        kiteSelected = 0;
        int lastKite = PlayerPrefs.GetInt("lastKite");
        if (button.name == "_MainScript") kiteSelected = lastKite;
        else kiteSelected = int.Parse(button.name);
        // Deletes any PlayerPrefs entry keyed by this kite index; AddKiteSlots and
        // InstantiateButton recolor a slot's Panel/Quad only when no such entry exists.
        if (PlayerPrefs.HasKey(kiteSelected.ToString())) PlayerPrefs.DeleteKey(kiteSelected.ToString());
        kiteSel = scrAtributes.kiteArray[kiteSelected] as Kite;
        kiteViewScr.ChangeModel(kiteSel.modelIndex);
        kiteViewScr.PaintKite(kiteSel.textureIndex, kiteSel.matOffset, kiteSel.matTiling);
        StartCoroutine(kiteViewScr.PaintTail(kiteSel.textureIndex));
        Texture2D kitePattern = mainScr.allKitePatterns[kiteSel.textureIndex];
        Image scrollMask = null;
        String btNameRefreshed;
        if (button.name != "_MainScript")
        {
            // Before the clicked slot is highlighted, the previously shown slot gets back its
            // default color, or the saved-kite color if it is the last confirmed kite.
            if (tempKiteIndex != lastKite)
            {
                scrollMask = GameObject.Find(String.Concat("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/", tempKiteIndex, "/maskTop")).GetComponent<Image>();
                scrollMask.color = bkgDefaultColor;
            }
            else
            {
                scrollMask = GameObject.Find(String.Concat("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/", tempKiteIndex, "/maskTop")).GetComponent<Image>();
                scrollMask.color = new Color32(92, 169, 30, 255);
            }
            scrollMask = button.Find("maskTop").GetComponent<Image>();
            scrollMask.color = new Color32(86, 177, 253, 255);
        }
        else
        {
            btNameRefreshed = String.Concat(String.Empty, kiteSelected);
            scrollMask = GameObject.Find(String.Concat("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/", btNameRefreshed, "/maskTop")).GetComponent<Image>();
            // The first call on the code path captures the untouched maskTop color as the default,
            // and then marks the saved kite with the saved-kite color.
            if (bkgDefaultColor == new Color(0, 0, 0, 0)) bkgDefaultColor = scrollMask.color;
            scrollMask.color = new Color32(92, 169, 30, 255);
        }
        // Speed is stored scaled for the UI; a velocity of 5 gives 5 / 10 + 0.5 = 1.0.
        float uiSpeed = (kiteSel.velocity / 10) + 0.5f;
        tempKitePattern = kitePattern;
        tempKiteAtributes[0] = uiSpeed;
        tempKiteAtributes[1] = kiteSel.cutPower;
        tempKiteAtributes[2] = kiteSel.resistence;
        tempKiteIndex = kiteSelected;
        barsAnimation = true;
        Text kiteName = (GameObject.Find("/Canvas/MainMenu/KiteSelect/txt_KiteName").GetComponent("Text")) as Text;
        switch (languageNumber)
        {
            case 1:
                kiteName.text = kiteSel.nome;
                break;
            case 2:
                kiteName.text = kiteSel.nombre;
                break;
            default:
                kiteName.text = kiteSel.name;
                break;
        }
        int playerMoney = PlayerPrefs.GetInt("PlayerMoney");
        tempKitePrice = (int) kiteSel.price;
        Text txtPrice = GameObject.Find("/Canvas/MainMenu/KiteSelect/kitePrice/bkg/money").GetComponent<Text>();
        Text sellPrice = GameObject.Find("/Canvas/MainMenu/KiteSelect/kitePrice/bkgSell/moneySell").GetComponent<Text>();
        // Sell value is the price minus the rounded-up held-back share; a price of 40 with
        // lostOnSell 50 holds back 20 and shows "$20".
        float sellQuant = Mathf.Ceil(tempKitePrice * lostOnSell / 100f);
        float actualPrice = tempKitePrice - sellQuant;
        // Kites with rarity 9 or 0 have no buy price. Kite 0 also has no sell value, while the
        // others show the rare tag and their sell value.
        if (kiteSel.rarity == 9 || kiteSel.rarity == 0)
        {
            txtPrice.text = "---";
            sellPrice.text = "---";
            if (kiteSelected == 0)
            {
                rareObj.SetActive(false);
                txtPrice.transform.parent.gameObject.SetActive(true);
                sellPrice.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                sellPrice.text = "$" + actualPrice;
                rareObj.SetActive(true);
                txtPrice.transform.parent.gameObject.SetActive(true);
                sellPrice.transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            rareObj.SetActive(false);
            txtPrice.transform.parent.gameObject.SetActive(true);
            sellPrice.transform.parent.gameObject.SetActive(true);
            txtPrice.text = "$" + tempKitePrice;
            sellPrice.text = "$" + actualPrice;
        }
        kiteSlot testKiteSlot = scrSaveLoad.kiteInventory[kiteSelected] as kiteSlot;
        // For an owned slot, buying needs enough money, a rarity below 50 and a kite other than 0.
        // Sell and select follow the slot's quantity; their else-if branches change a button only
        // when its state has to flip, so a case that matches neither keeps the earlier state.
        if (testKiteSlot.hasKite)
        {
            if (playerMoney >= tempKitePrice && kiteSel.rarity < 50 && kiteSelected != 0) btBuy.interactable = true;
            else btBuy.interactable = false;
            if (kiteSelected != 0 && kiteSel.rarity < 50 && !btSell.interactable && testKiteSlot.quant > 0) btSell.interactable = true;
            else if (kiteSelected == 0 || kiteSel.rarity > 50 || (btSell.interactable && testKiteSlot.quant == 0)) btSell.interactable = false;
            if (!btSelect.interactable && testKiteSlot.quant > 0) btSelect.interactable = true;
            else if (btSelect.interactable && testKiteSlot.quant == 0) btSelect.interactable = false;
        }
        else
        {
            btBuy.interactable = false;
            btSelect.interactable = false;
            btSell.interactable = false;
        }
        myAudioSource.PlayOneShot(acButton, 1);
        // The button labels are faded only after the interactable flags are final.
        CheckBtDisable();
    }
    
    /// <summary>
    /// Sells one unit of the shown kite. During event kite selection, the sale is refused unless
    /// the kites from index 1 add up to more than one unit, so the player always keeps a kite to
    /// play with.
    /// </summary>
    public virtual void  bt_Sell()
    {
        bool sellBlocked = false;
        if (inEventSelectNewKite || inEventSelectKite)
        {
            int totalonKites = 0;
            int i;
            for (i = 1; i < scrSaveLoad.kiteInventory.length; i++)
            {
                kiteSlot testKiteSlot = scrSaveLoad.kiteInventory[i] as kiteSlot;
                if (testKiteSlot.quant > 0)
                {
                    totalonKites += testKiteSlot.quant;
                    // The count stops as soon as it passes one, because the check only needs to
                    // know whether more than one unit is owned.
                    if (totalonKites > 1)
                    {
                        break;
                    }
                }
            }
            if (totalonKites > 1) sellBlocked = false;
            else sellBlocked = true;
        }
        if (!sellBlocked)
        {
            myAudioSource.PlayOneShot(acCoin, 1);
            // Pays out the price minus the rounded-up held-back share, with the same formula
            // New_BtKite shows as the sell value.
            int sellQuant = (int) Mathf.Ceil(tempKitePrice * lostOnSell / 100f);
            scrSaveLoad.SavePlayerMoney(tempKitePrice - sellQuant);
            scrSaveLoad.LoadMoney();
            // Removes the kite, saves the inventory and reloads it, so the quantity read below
            // reflects the sale.
            scrSaveLoad.LoseKite(tempKiteIndex);
            scrSaveLoad.SaveKite();
            scrSaveLoad.NewLoadKite();
            int money = PlayerPrefs.GetInt("PlayerMoney");
            Button buyBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_Buy").GetComponent<Button>();
            if (money >= tempKitePrice) buyBt.interactable = true;
            Button sellBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_Sell").GetComponent<Button>();
            Button selectKiteBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_SelectConfirm").GetComponent<Button>();
            kiteSlot testKiteSlot = scrSaveLoad.kiteInventory[tempKiteIndex] as kiteSlot;
            // When the last unit is sold, sell and select are disabled, and a saved last kite
            // equal to this one falls back to kite 0.
            if (testKiteSlot.quant == 0)
            {
                sellBt.interactable = false;
                selectKiteBt.interactable = false;
                tempKitePattern = null;
                if (PlayerPrefs.GetInt("lastKite") == tempKiteIndex) PlayerPrefs.SetInt("lastKite", 0);
            }
            StartCoroutine(MoneyInAnimation());
            CheckBtDisable();
        }
    }
    
    /// <summary>
    /// Buys one unit of the shown kite: it charges tempKitePrice, adds the kite, saves and reloads
    /// the inventory, and updates the buttons.
    /// </summary>
    public virtual void  bt_Buy()
    {
        int money = PlayerPrefs.GetInt("PlayerMoney");
        scrSaveLoad.SavePlayerMoney(-tempKitePrice);
        scrSaveLoad.LoadMoney();
        scrSaveLoad.GetKite(tempKiteIndex, true);
        unlockedKite = false;
        scrSaveLoad.SaveKite();
        scrSaveLoad.NewLoadKite();
        Button buyBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_Buy").GetComponent<Button>();
        // money was read before the charge. With 100 money and a price of 40, 60 remains and
        // buying stays enabled; with 70 money, 30 remains and the button is disabled.
        if ((money - tempKitePrice) < tempKitePrice) buyBt.interactable = false;
        Button selectBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_SelectConfirm").GetComponent<Button>();
        int lastKite = PlayerPrefs.GetInt("lastKite");
        // Select becomes available unless the bought kite is already the saved last kite.
        if (!selectBt.interactable && lastKite != tempKiteIndex) selectBt.interactable = true;
        Button sellBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_Sell").GetComponent<Button>();
        if (!sellBt.interactable) sellBt.interactable = true;
        StartCoroutine(MoneyOutAnimation());
        myAudioSource.PlayOneShot(acCoin, 1);
        CheckBtDisable();
    }
    
    /// <summary>
    /// Makes the shown kite the saved last kite, moves the saved-kite highlight to its slot, and
    /// then returns to whichever flow opened the shop.
    /// </summary>
    public virtual void  bt_Confirm()
    {
        string btNameRefreshed = String.Concat(String.Empty, tempKiteIndex);
        Image scrollMask = GameObject.Find(String.Concat("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/", btNameRefreshed, "/maskTop")).GetComponent<Image>();
        scrollMask.color = new Color32(92, 169, 30, 255);
        // The slot of the previously saved kite is read before SaveLastKite overwrites it, and its
        // highlight is reset to the default color.
        btNameRefreshed = String.Concat(String.Empty, PlayerPrefs.GetInt("lastKite"));
        scrollMask = GameObject.Find(String.Concat("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/", btNameRefreshed, "/maskTop")).GetComponent<Image>();
        scrollMask.color = bkgDefaultColor;
        myAudioSource.PlayOneShot(acConfirmButton, 1);
        scrSaveLoad.SaveLastKite(tempKiteIndex);
        Button selectBt = GameObject.Find("/Canvas/MainMenu/KiteSelect/bt_SelectConfirm").GetComponent<Button>();
        selectBt.interactable = false;
        GameObject tryAgain = gameOverMenu.transform.FindChild("bt_TryAgain").gameObject;
        if (!tryAgain.activeSelf) tryAgain.SetActive(true);
        // Tells the bt_Back calls below to skip the click sound, since the confirm sound was just
        // played.
        confirmAudio = true;
        // Game-over selection returns to game over, event entry starts the event match, event
        // continuation respawns through ContinueEvent, and the plain shop goes back to the main
        // menu.
        if (inGameOverKiteSelect) bt_Back();
        else if (inEventSelectKite) bt_StartGame("Event");
        else if (inEventSelectNewKite)
        {
            inEventSelectNewKite = false;
            ContinueEvent();
        }
        else bt_Back();
        CheckBtDisable();
    }
    
    /// <summary>
    /// Shows each shop button's label at full alpha when the button is interactable and at 0.2
    /// alpha when it is not.
    /// </summary>
    public virtual void  CheckBtDisable()
    {
        if (btSelect.interactable)
        {
            int on = 1;
            Color tempColor1 = btSelectTxt.color;
            tempColor1.a = on;
            btSelectTxt.color = tempColor1;
        }
        else
        {
            float off = 0.2f;
            Color tempColor2 = btSelectTxt.color;
            tempColor2.a = off;
            btSelectTxt.color = tempColor2;
        }
        if (btBuy.interactable)
        {
            int on2 = 1;
            Color tempColor3 = btBuyTxt.color;
            tempColor3.a = on2;
            btBuyTxt.color = tempColor3;
        }
        else
        {
            float off2 = 0.2f;
            Color tempColor4 = btBuyTxt.color;
            tempColor4.a = off2;
            btBuyTxt.color = tempColor4;
        }
        if (btSell.interactable)
        {
            int on3 = 1;
            Color tempColor5 = btSellTxt.color;
            tempColor5.a = on3;
            btSellTxt.color = tempColor5;
        }
        else
        {
            float off3 = 0.2f;
            Color tempColor6 = btSellTxt.color;
            tempColor6.a = off3;
            btSellTxt.color = tempColor6;
        }
    }
    
    /// <summary>
    /// Creates one slot button per inventory entry under KiteScroll, named by its kite index, in a
    /// grid of four columns. Column x values are -165, -55, 55 and 165, and rows start at half the
    /// content height minus 80 and step down by 120.
    /// </summary>
    public virtual void  AddKiteSlots()
    {
        kiteScroll = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll");
        Image kiteMask = (Image) kiteScroll.transform.GetComponent("Image");
        float i;
        float j;
        float x_factor;
        float y_factor;
        float line_factor;
        int factor;
        GameObject modelKiteInstantiate;
        Button button;
        Image buttonMask;
        Kite kiteSel;
        Image buttonMask2;
        int kiteNumberType;
        Text kiteQuant;
        kiteSlot actualKiteSlot;
        Image active;
        Vector2 slotPosition;
        // Content height is 120 per full row of four plus 40; with 22 kites, 22 / 4 = 5 rows gives
        // 640.
        float maskQuant = ((120 * Mathf.Floor(totalKites / 4))) + 40;
        Vector2 maskSize = kiteMask.rectTransform.sizeDelta;
        maskSize.y = maskQuant;
        kiteMask.rectTransform.sizeDelta = maskSize;
        Vector2 maskPosition = kiteMask.rectTransform.anchoredPosition;
        maskPosition.y = kiteMask.rectTransform.sizeDelta.y / 2;
        kiteMask.rectTransform.anchoredPosition = maskPosition;
        i = -165;
        j = i;
        x_factor = 110;
        y_factor = ((kiteMask.rectTransform.sizeDelta.y / 2) - 80);
        line_factor = 120;
        factor = 0;
        defaultButtonArray = new Transform[scrSaveLoad.kiteInventory.length];
        for (factor = 0; factor < scrSaveLoad.kiteInventory.length; factor++)
        {
            modelKiteInstantiate = (GameObject) UnityEngine.Object.Instantiate(btKitePrefab, Vector3.zero, Quaternion.identity);
            // The button is stored by kite index, which orderBy and ResetKiteButtons rely on when
            // they look up a slot's button.
            defaultButtonArray[factor] = modelKiteInstantiate.transform;
            modelKiteInstantiate.transform.SetParent(kiteScroll.transform);
            modelKiteInstantiate.name = factor.ToString();
            button = modelKiteInstantiate.transform.Find("clickBt").GetComponent<Button>();
            // Every slot uses the same handler, which reads the clicked button from the
            // EventSystem instead of capturing the loop variable.
            button.onClick.AddListener(delegate{OnKiteSlotClick();});
            buttonMask = (Image) modelKiteInstantiate.transform.GetComponent("Image");
            slotPosition = buttonMask.rectTransform.anchoredPosition;
            slotPosition.x = j;
            slotPosition.y = y_factor;
            buttonMask.rectTransform.anchoredPosition = slotPosition;
            buttonMask.rectTransform.localScale = new Vector3(1, 1, 1);
            kiteSel = scrAtributes.kiteArray[factor] as Kite;
            buttonMask2 = modelKiteInstantiate.transform.Find("maskTop").GetComponent<Image>();
            buttonMask2.sprite = this.buttonMask[kiteSel.modelIndex];
            btImage = modelKiteInstantiate.transform.Find("imgKite").GetComponent<RawImage>();
            kiteNumberType = kiteSel.modelIndex;
            // Each model type gets its own uvRect, which crops and offsets the kite pattern
            // texture to fit that model's button mask.
            switch (kiteNumberType)
            {
                case 0:
                    btImage.uvRect = new Rect(-0.26f, -0.1f, 1.5f, 1.5f);
                    break;
                case 1:
                    btImage.uvRect = new Rect(-0.26f, -0.13f, 1.5f, 1.5f);
                    break;
                case 2:
                    btImage.uvRect = new Rect(-0.49f, -0.63f, 2, 2);
                    break;
                case 3:
                    btImage.uvRect = new Rect(-0.25f, -0.24f, 1.5f, 1.5f);
                    break;
                case 4:
                    btImage.uvRect = new Rect(-0.25f, -0.18f, 1.5f, 1.5f);
                    break;
                case 5:
                    btImage.uvRect = new Rect(-0.25f, -0.05f, 1.5f, 1.5f);
                    break;
            }
            btImage.texture = mainScr.allKitePatterns[kiteSel.textureIndex];
            // GetChild(factor) is the button just created, because each new child is appended last
            // and the children are created in index order.
            kiteQuant = kiteScroll.transform.GetChild(factor).transform.Find("Panel/Text").GetComponent<Text>();
            actualKiteSlot = scrSaveLoad.kiteInventory[factor] as kiteSlot;
            // Kite 0 shows an infinity sign in a larger font; other owned kites show a two-digit
            // quantity such as "03", and kites not owned show nothing.
            if (actualKiteSlot.hasKite)
                if (modelKiteInstantiate.name == "0")
                {
                    kiteQuant.text = "∞";
                    kiteQuant.fontSize = 30;
                }
                else kiteQuant.text = actualKiteSlot.quant.ToString("00");
            else kiteQuant.text = String.Empty;
            if (!PlayerPrefs.HasKey(factor.ToString()))
            {
                active = modelKiteInstantiate.transform.Find("Panel/Quad").GetComponent<Image>();
                if (bkgDefaultColor2 == new Color(0, 0, 0, 0)) bkgDefaultColor2 = active.color;
                active.color = new Color32(3, 124, 209, 255);
            }
            // A new row starts after indexes 3, 7, 11 and so on, which gives four buttons per row.
            if (factor != 0 && (factor + 1) % 4 == 0)
            {
                y_factor -= line_factor;
                j = i;
            }
            else j += x_factor;
        }
    }
    
    /// <summary>
    /// Builds a second set of slot buttons through InstantiateButton, placing owned kites first and
    /// the rest after them; the buttons that already exist are not removed.
    /// </summary>
    public virtual void  filterKiteType()
    {
        kiteScroll = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll");
        Image kiteMask = (Image) kiteScroll.transform.GetComponent("Image");
        float i;
        float j;
        float x_factor;
        float y_factor;
        float line_factor;
        int factor;
        kiteSlot kiteSlot;
        int factor2;
        Text slotQuant;
        float maskQuant = ((120 * Mathf.Floor(totalKites / 4))) + 40;
        Vector2 maskSize = kiteMask.rectTransform.sizeDelta;
        maskSize.y = maskQuant;
        kiteMask.rectTransform.sizeDelta = maskSize;
        Vector2 maskPosition = kiteMask.rectTransform.anchoredPosition;
        maskPosition.y = kiteMask.rectTransform.sizeDelta.y / 2;
        kiteMask.rectTransform.anchoredPosition = maskPosition;
        i = -165;
        j = i;
        x_factor = 110;
        y_factor = ((kiteMask.rectTransform.sizeDelta.y / 2) - 80);
        line_factor = 120;
        factor = 0;
        kiteSlot = null;
        factor2 = 0;
        for (factor = 0; factor < scrSaveLoad.kiteInventory.length; factor++)
        {
            kiteSlot = scrSaveLoad.kiteInventory[factor] as kiteSlot;
            if (kiteSlot.hasKite)
            {
                InstantiateButton(j, y_factor, factor);
                factor2++;
                // factor2 counts only the buttons placed so far, so rows break after every fourth
                // placed button whatever their kite indexes are.
                if ((factor2 % 4) == 0)
                {
                    y_factor -= line_factor;
                    j = i;
                }
                else j += x_factor;
            }
        }
        for (factor = 0; factor < scrSaveLoad.kiteInventory.length; factor++)
        {
            kiteSlot = scrSaveLoad.kiteInventory[factor] as kiteSlot;
            if (!kiteSlot.hasKite)
            {
                InstantiateButton(j, y_factor, factor);
                factor2++;
                if ((factor2 % 4) == 0)
                {
                    y_factor -= line_factor;
                    j = i;
                }
                else j += x_factor;
            }
            // Find by name returns the first child with that name, so the quantity text lands on
            // the first button created for that kite.
            slotQuant = kiteScroll.transform.Find(factor + "/Panel/Text").GetComponent<Text>();
            if (kiteSlot.hasKite)
            {
                Transform modelKiteInstantiate = kiteScroll.transform.GetChild(factor).transform;
                if (modelKiteInstantiate.name == "0")
                {
                    slotQuant.text = "∞";
                    slotQuant.fontSize = 30;
                }
                else slotQuant.text = kiteSlot.quant.ToString("00");
            }
            else slotQuant.text = String.Empty;
        }
    }
    
    /// <summary>
    /// Creates one slot button at the given column and row for kite kiteCount. It differs from
    /// AddKiteSlots in the image path it uses, in how it sizes the model 0 image, and in using
    /// OnFilteredKiteSlotClick as its handler.
    /// </summary>
    public virtual void  InstantiateButton(float colun, float line, int kiteCount)
    {
        GameObject modelKiteInstantiate = (GameObject) UnityEngine.Object.Instantiate(btKitePrefab, Vector3.zero, Quaternion.identity);
        modelKiteInstantiate.transform.SetParent(kiteScroll.transform);
        modelKiteInstantiate.name = kiteCount.ToString();
        Button button = modelKiteInstantiate.transform.Find("clickBt").GetComponent<Button>();
        button.onClick.AddListener(delegate{OnFilteredKiteSlotClick();});
        Image buttonMask = (Image) modelKiteInstantiate.transform.GetComponent("Image");
        Vector2 slotPosition = buttonMask.rectTransform.anchoredPosition;
        slotPosition.x = colun;
        slotPosition.y = line;
        buttonMask.rectTransform.anchoredPosition = slotPosition;
        buttonMask.rectTransform.localScale = new Vector3(1, 1, 1);
        Kite kiteSel = scrAtributes.kiteArray[kiteCount] as Kite;
        Image buttonMask2 = modelKiteInstantiate.transform.Find("maskTop").GetComponent<Image>();
        buttonMask2.sprite = this.buttonMask[kiteSel.modelIndex];
        btImage = modelKiteInstantiate.transform.Find("mask/button").GetComponent<RawImage>();
        int kiteNumberType = kiteSel.modelIndex;
        switch (kiteNumberType)
        {
            // Model 0 is fitted by changing the image's local position and size instead of its
            // uvRect.
            case 0:
                Vector3 imagePosition = btImage.rectTransform.localPosition;
                imagePosition.x = 1;
                btImage.rectTransform.localPosition = imagePosition;
                Vector2 imageSize = btImage.rectTransform.sizeDelta;
                imageSize.x = -40;
                btImage.rectTransform.sizeDelta = imageSize;
                imagePosition = btImage.rectTransform.localPosition;
                imagePosition.y = -10;
                btImage.rectTransform.localPosition = imagePosition;
                imageSize = btImage.rectTransform.sizeDelta;
                imageSize.y = -42;
                btImage.rectTransform.sizeDelta = imageSize;
                break;
            case 1:
                btImage.uvRect = new Rect(-0.16f, -0.04f, 1.3f, 1.3f);
                break;
            case 2:
                btImage.uvRect = new Rect(-0.29f, -0.41f, 1.6f, 1.6f);
                break;
            case 3:
                btImage.uvRect = new Rect(-0.14f, -0.09f, 1.3f, 1.3f);
                break;
            case 4:
                btImage.uvRect = new Rect(-0.16f, -0.06f, 1.3f, 1.3f);
                break;
            case 5:
                btImage.uvRect = new Rect(-0.16f, -0.04f, 1.3f, 1.3f);
                break;
        }
        btImage.texture = mainScr.allKitePatterns[kiteSel.textureIndex];
        if (!PlayerPrefs.HasKey(kiteCount.ToString()))
        {
            Image active = modelKiteInstantiate.transform.Find("Panel/Quad").GetComponent<Image>();
            if (bkgDefaultColor2 == new Color(0, 0, 0, 0)) bkgDefaultColor2 = active.color;
            active.color = new Color32(3, 124, 209, 255);
        }
    }
    
    /// <summary>
    /// Scrolls the list to its top and lays the existing slot buttons out in three passes: owned
    /// with a quantity of at least 1, owned with zero quantity, and not owned. buttonArray records
    /// them in that display order. If only kites 0 and 4 have a quantity and kite 2 is owned at
    /// zero, the first row is 0, 4, 2, 1.
    /// </summary>
    public virtual void  orderBy()
    {
        kiteScroll = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll");
        Image kiteMask = (Image) kiteScroll.transform.GetComponent("Image");
        float i;
        float j;
        float x_factor;
        float y_factor;
        float line_factor;
        int factor;
        kiteSlot kiteSlot;
        int newCounter;
        Image onKiteMask;
        Image zeroQuantMask;
        Image noKiteMask;
        Text quantText;
        Transform from;
        Vector2 slotPosition;
        Vector2 maskPosition = kiteMask.rectTransform.anchoredPosition;
        maskPosition.y = -kiteMask.rectTransform.sizeDelta.y / 2;
        kiteMask.rectTransform.anchoredPosition = maskPosition;
        i = -165;
        j = i;
        x_factor = 110;
        y_factor = ((kiteMask.rectTransform.sizeDelta.y / 2) - 80);
        line_factor = 120;
        factor = 0;
        kiteSlot = null;
        newCounter = 0;
        buttonArray = new Transform[scrSaveLoad.kiteInventory.length];
        for (factor = 0; factor < scrSaveLoad.kiteInventory.length; factor++)
        {
            kiteSlot = scrSaveLoad.kiteInventory[factor] as kiteSlot;
            if (kiteSlot.hasKite && kiteSlot.quant >= 1)
            {
                onKiteMask = (Image) defaultButtonArray[factor].transform.GetComponent("Image");
                slotPosition = onKiteMask.rectTransform.anchoredPosition;
                slotPosition.x = j;
                slotPosition.y = y_factor;
                onKiteMask.rectTransform.anchoredPosition = slotPosition;
                buttonArray[newCounter] = defaultButtonArray[factor];
                newCounter++;
                // newCounter counts buttons placed across all three passes, so the grid continues
                // in the same row from one pass to the next.
                if ((newCounter % 4) == 0)
                {
                    y_factor -= line_factor;
                    j = i;
                }
                else j += x_factor;
            }
        }
        for (factor = 0; factor < scrSaveLoad.kiteInventory.length; factor++)
        {
            kiteSlot = scrSaveLoad.kiteInventory[factor] as kiteSlot;
            if (kiteSlot.hasKite && kiteSlot.quant < 1)
            {
                zeroQuantMask = (Image) defaultButtonArray[factor].transform.GetComponent("Image");
                slotPosition = zeroQuantMask.rectTransform.anchoredPosition;
                slotPosition.x = j;
                slotPosition.y = y_factor;
                zeroQuantMask.rectTransform.anchoredPosition = slotPosition;
                buttonArray[newCounter] = defaultButtonArray[factor];
                newCounter++;
                if ((newCounter % 4) == 0)
                {
                    y_factor -= line_factor;
                    j = i;
                }
                else j += x_factor;
            }
        }
        for (factor = 0; factor < scrSaveLoad.kiteInventory.length; factor++)
        {
            kiteSlot = scrSaveLoad.kiteInventory[factor] as kiteSlot;
            if (!kiteSlot.hasKite)
            {
                noKiteMask = (Image) defaultButtonArray[factor].transform.GetComponent("Image");
                slotPosition = noKiteMask.rectTransform.anchoredPosition;
                slotPosition.x = j;
                slotPosition.y = y_factor;
                noKiteMask.rectTransform.anchoredPosition = slotPosition;
                buttonArray[newCounter] = defaultButtonArray[factor];
                newCounter++;
                if ((newCounter % 4) == 0)
                {
                    y_factor -= line_factor;
                    j = i;
                }
                else j += x_factor;
            }
            // The third pass also refreshes every slot's quantity text, owned or not, because it
            // visits every index.
            quantText = kiteScroll.transform.Find(factor + "/Panel/Text").GetComponent<Text>();
            if (kiteSlot.hasKite)
            {
                from = defaultButtonArray[factor];
                if (from.name == "0")
                {
                    quantText.text = "∞";
                    quantText.fontSize = 30;
                }
                else quantText.text = kiteSlot.quant.ToString("00");
            }
            else quantText.text = String.Empty;
        }
        // Row count for OnRollList, with the same integer division as the content height.
        totalLines = (int) Mathf.Floor(totalKites / 4);
        ResetKiteButtons();
    }
    
    /// <summary>
    /// Shows the image and hides the lock for owned kites, activates the first 20 buttons in
    /// display order (five rows), hides the rest, and records the scroll baseline and row height
    /// OnRollList measures against.
    /// </summary>
    public virtual void  ResetKiteButtons()
    {
        Transform kiteScroll = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll").transform;
        for (int i = 0; i < buttonArray.Length; i++)
        {
            // The kite index comes from the name of child i, while the image and lock are read
            // from defaultButtonArray[i]; these agree because AddKiteSlots created child i as the
            // button for kite i.
            int actualIndex = int.Parse(kiteScroll.GetChild(i).name);
            kiteSlot mySlot = scrSaveLoad.kiteInventory[actualIndex] as kiteSlot;
            if (mySlot.hasKite)
            {
                RawImage btImage = defaultButtonArray[i].Find("imgKite").GetComponent<RawImage>();
                int alp = 1;
                Color tempColor1 = btImage.color;
                tempColor1.a = alp;
                btImage.color = tempColor1;
                btImage.transform.parent.Find("Panel/lock").gameObject.SetActive(false);
            }
            if (i < 20)
            {
                if (!buttonArray[i].gameObject.activeSelf) buttonArray[i].gameObject.SetActive(true);
            }
            else
            {
                if (buttonArray[i].gameObject.activeSelf) buttonArray[i].gameObject.SetActive(false);
            }
        }
        initPosList = panelKiteScroll.rectTransform.anchoredPosition.y;
        // Row height comes from the content height minus 20 divided by the row count; a height of
        // 640 with 5 rows gives 124.
        lineSize = (panelKiteScroll.rectTransform.sizeDelta.y - 20) / totalLines;
    }
    
    /// <summary>
    /// Rebuilds buttonArray in hierarchy order and hides every button after the first sixteen.
    /// </summary>
    public virtual void  fillArrayOfButtons()
    {
        int i;
        i = 0;
        buttonArray = new Transform[scrSaveLoad.kiteInventory.length];
        Transform kiteScroll = GameObject.Find("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll").transform;
        for (i = 0; i < kiteScroll.childCount; i++)
        {
            buttonArray[i] = kiteScroll.GetChild(i);
            if (i > 15) buttonArray[i].gameObject.SetActive(false);
        }
        totalLines = (int) Mathf.Floor(totalKites / 4);
    }
    
    /// <summary>
    /// Keeps only the rows near the view active while the list scrolls. itemNumber is the number of
    /// rows scrolled past; with a row height of 124 and 300 scrolled, it is 2. Moving down from row
    /// 1 to row 2 activates row 6 (buttons 24 to 27) and, when there are more than 4 rows, hides
    /// row 0.
    /// </summary>
    public virtual void  OnRollList()
    {
        int i;
        i = 0;
        int buttonCount;
        buttonCount = 0;
        float diffBetPositions = panelKiteScroll.rectTransform.anchoredPosition.y - initPosList;
        float itemNumber = Mathf.Floor(diffBetPositions / lineSize);
        // Negative offsets (pulled past the top) and an unchanged row are ignored, so each row
        // change is handled once.
        if (itemNumber >= 0 && itemNumber != oldLine)
        {
            if (itemNumber > oldLine)
            {
                if (itemNumber < (totalLines - 3))
                {
                    for (i = 0; i < 4; i++)
                    {
                        buttonCount = (int) (i + ((itemNumber + 4) * 4));
                        if (buttonCount < buttonArray.Length) buttonArray[buttonCount].gameObject.SetActive(true);
                    }
                }
                if (itemNumber > 1 && itemNumber < (totalLines - 2))
                {
                    for (i = 0; i < 4; i++)
                    {
                        buttonCount = (int) (i + ((itemNumber - 2) * 4));
                        if (buttonCount < buttonArray.Length) buttonArray[buttonCount].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Scrolling back up to row 1 reactivates the first row, which the downward branch
                // hid earlier.
                if (itemNumber == 1)
                {
                    for (i = 0; i < 4; i++)
                    {
                        if (i < buttonArray.Length) buttonArray[i].gameObject.SetActive(true);
                    }
                }
                // Scrolling up reactivates the two rows above the view and hides the row five
                // below the top, the reverse of the downward branch.
                if (itemNumber > 1 && itemNumber < (totalLines - 2))
                {
                    for (i = 0; i < 4; i++)
                    {
                        buttonCount = (int) (i + ((itemNumber - 2) * 4));
                        if (buttonCount < buttonArray.Length)
                        {
                            buttonArray[buttonCount].gameObject.SetActive(true);
                            buttonCount = (int) (i + ((itemNumber - 1) * 4));
                            if (!buttonArray[buttonCount].gameObject.activeSelf) buttonArray[buttonCount].gameObject.SetActive(true);
                        }
                    }
                }
                if (itemNumber < (totalLines - 3))
                {
                    for (i = 0; i < 4; i++)
                    {
                        buttonCount = (int) (i + ((itemNumber + 5) * 4));
                        if (buttonCount < buttonArray.Length) buttonArray[buttonCount].gameObject.SetActive(false);
                    }
                }
            }
            // Stores the handled row so the next call can tell whether the scroll moved up or
            // down.
            oldLine = itemNumber;
        }
    }
    
    /// <summary>
    /// Shows the three sale coins 0.2 s apart and hides all of them 0.2 s after the last one
    /// appears.
    /// </summary>
    public virtual IEnumerator  MoneyInAnimation()
    {
        coinIn1.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        coinIn2.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        coinIn3.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        coinIn1.SetActive(false);
        coinIn2.SetActive(false);
        coinIn3.SetActive(false);
    }
    
    /// <summary>
    /// Same sequence as the sale coins, but with 0.1 s gaps, for a purchase.
    /// </summary>
    public virtual IEnumerator  MoneyOutAnimation()
    {
        coinOut1.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        coinOut2.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        coinOut3.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        coinOut1.SetActive(false);
        coinOut2.SetActive(false);
        coinOut3.SetActive(false);
    }
    
    /// <summary>
    /// Replaces the HUD with the game-over screen and shows the score for Survivor mode only. Try
    /// again is hidden when no unit of the current kite is left, the name window opens when the
    /// player's kite was not cut and no name is stored, and a tip is shown.
    /// </summary>
    public virtual void  EnableGameOverScreen()
    {
        inGame = false;
        gamePlay.SetActive(false);
        inGameOver = true;
        gameOverMenu.SetActive(true);
        Text txtScore = gameOverMenu.transform.Find("txt_Score").GetComponent<Text>();
        if (mainScr.gameMode == "TimeMode") txtScore.text = String.Empty;
        else if (mainScr.gameMode == "SurvivorMode") txtScore.text = translate.txtKitesCutted + "\n" + mainScr.score.ToString();
        int lastKite = PlayerPrefs.GetInt("lastKite");
        kiteSlot mySlot = scrSaveLoad.kiteInventory[lastKite] as kiteSlot;
        // bt_Confirm shows this button again once a kite with stock is chosen from the game-over
        // shop.
        if (mySlot.quant == 0) gameOverMenu.transform.FindChild("bt_TryAgain").gameObject.SetActive(false);
        if (unlockedKite) unlockedKite = false;
        if (!scrPlayer.cutted)
        {
            String playerName = null;
            if (PlayerPrefs.HasKey("optionsValues"))
            {
                string splittedValue = PlayerPrefs.GetString("optionsValues");
                playerName = splittedValue.Split(new string[]{"£"}, StringSplitOptions.None)[0];
            }
            else
            {
                playerName = String.Empty;
            }
            if (playerName == String.Empty) enterNameWindow.SetActive(true);
        }
        ShowTip();
    }
    
    /// <summary>
    /// Restarts the same mode on the same level with the saved last kite, after removing the bots,
    /// the old player and the life icons.
    /// </summary>
    public virtual void  bt_TryAgain()
    {
        myAudioSource.PlayOneShot(acConfirmButton, 1);
        inGameOver = false;
        gameOverMenu.SetActive(false);
        inGame = true;
        gamePlay.SetActive(true);
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        mainScr.ClearBoots();
        mainScr.DestroyPlayer();
        Transform trash = GameObject.Find("/Trash").transform;
        Transform lives = GameObject.Find("/Canvas/GamePlay/guiLifes").transform;
        int i;
        // The loop runs backwards because each reparent removes the icon from lives and shifts the
        // indexes of the icons after it.
        for (i = lives.childCount - 1; i >= 0; i--)
        {
            lives.GetChild(i).parent = trash;
        }
        int lastKite = 0;
        if (PlayerPrefs.HasKey("lastKite")) lastKite = PlayerPrefs.GetInt("lastKite");
        Kite kite = scrAtributes.kiteArray[lastKite] as Kite;
        mainScr.InstantiatePlayer(kite.modelIndex, lastKite);
        scrPlayer = GameObject.Find("/_playerKite").GetComponent("KiteControl") as KiteControl;
        mainScr.StartGame(mainScr.gameMode);
        tipObj.SetActive(false);
    }
    
    public virtual void  bt_BackHome()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        // Pause sets Time.timeScale to 0, and the value is global and survives a scene load, so it
        // is restored before the Game scene is reloaded.
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }
    
    /// <summary>
    /// Opens the kite shop from game over. The inGameOverKiteSelect flag makes bt_Back and
    /// bt_Confirm return to the game-over screen.
    /// </summary>
    public virtual void  bt_gameOverToKitesMenu()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        inGameOver = false;
        gameOverMenu.SetActive(false);
        inGameOverKiteSelect = true;
        kiteSelectMenu.SetActive(true);
        kiteViewScr.gameObject.SetActive(true);
        scrSaveLoad.LoadMoney();
        scrSaveLoad.NewLoadKite();
        Image kiteMask = (Image) kiteSelectMenu.transform.Find("SelectMask/KiteScroll").GetComponent("Image");
        Vector2 pointMask = kiteMask.rectTransform.anchoredPosition;
        pointMask.y = -kiteMask.rectTransform.sizeDelta.y / 2;
        kiteMask.rectTransform.anchoredPosition = pointMask;
        Text txtTickets = GameObject.Find("Canvas/MainMenu/KiteSelect/totalTicketsIcon/txt_QuantTickets").GetComponent<Text>();
        txtTickets.text = scrSaveLoad.LoadTickets().ToString();
        orderBy();
        tipObj.SetActive(false);
        New_BtKite(this.transform);
    }
    
    /// <summary>
    /// Shown when the player's kite is lost during an event. With kites left, it offers to continue
    /// and preselects the first slot from index 1 that has stock; without kites, it shows the event
    /// game-over panel.
    /// </summary>
    public virtual void  EnableEventContinueScreen()
    {
        inGame = false;
        gamePlay.SetActive(false);
        inEventContinue = true;
        eventContinue.SetActive(true);
        if (scrSaveLoad.totalKites > 0)
        {
            eventContinue.transform.Find("GameOver").gameObject.SetActive(false);
            eventContinue.transform.Find("Continue").gameObject.SetActive(true);
            int i;
            for (i = 1; i < scrSaveLoad.kiteInventory.length; i++)
            {
                kiteSlot testKiteSlot = scrSaveLoad.kiteInventory[i] as kiteSlot;
                if (testKiteSlot.quant >= 1)
                {
                    scrSaveLoad.SaveLastKite(i);
                    break;
                }
            }
            New_BtKite(this.transform);
        }
        else
        {
            eventContinue.transform.Find("GameOver").gameObject.SetActive(true);
            eventContinue.transform.Find("Continue").gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Shows the event result and grants prizes by position: 1st gets 2 tickets plus an exclusive
    /// and a rare kite, 2nd gets 1 ticket, a rare kite and 20 money, 3rd a rare kite and 20, 4th a
    /// rare kite and 10, 5th a regular kite and 10, and 6th 10 money. Other positions only show the
    /// position text.
    /// </summary>
    public virtual void  EnableEventOver(int playerPosition)
    {
        // Fetched from the same GameObject as scrSaveLoad in Awake.
        SaveLoad mySavedData = (this.transform.GetComponent("SaveLoad")) as SaveLoad;
        inGame = false;
        gamePlay.SetActive(false);
        screenEventOver.SetActive(true);
        Text yourPosition = popupEventPrizes.transform.Find("PrizesPanel/txt_Position").GetComponent<Text>();
        yourPosition.text = "#" + playerPosition;
        switch (playerPosition)
        {
            case 1:
                popupEventPrizes.transform.Find("PrizesPanel/" + playerPosition).gameObject.SetActive(true);
                mySavedData.SaveTickets(2);
                PrizeKite("Exclusive", playerPosition);
                PrizeKite("Rare", playerPosition);
                break;
            case 2:
                popupEventPrizes.transform.Find("PrizesPanel/" + playerPosition).gameObject.SetActive(true);
                mySavedData.SaveTickets(1);
                PrizeKite("Rare", playerPosition);
                mySavedData.SavePlayerMoney(20);
                break;
            case 3:
                popupEventPrizes.transform.Find("PrizesPanel/" + playerPosition).gameObject.SetActive(true);
                PrizeKite("Rare", playerPosition);
                mySavedData.SavePlayerMoney(20);
                break;
            case 4:
                popupEventPrizes.transform.Find("PrizesPanel/" + playerPosition).gameObject.SetActive(true);
                PrizeKite("Rare", playerPosition);
                mySavedData.SavePlayerMoney(10);
                break;
            case 5:
                popupEventPrizes.transform.Find("PrizesPanel/" + playerPosition).gameObject.SetActive(true);
                PrizeKite("Regular", playerPosition);
                mySavedData.SavePlayerMoney(10);
                break;
            case 6:
                popupEventPrizes.transform.Find("PrizesPanel/" + playerPosition).gameObject.SetActive(true);
                mySavedData.SavePlayerMoney(10);
                break;
        }
        popupEventPrizes.SetActive(true);
    }
    
    /// <summary>
    /// Picks a random kite from the mainScript list for the given tier, shows it in the prize panel
    /// of that position, and adds it to the inventory. Range with int arguments excludes the upper
    /// bound, so every list entry can be picked.
    /// </summary>
    public virtual void  PrizeKite(string kiteType, int prizeNumber)
    {
        int eventKiteIndex;
        eventKiteIndex = 0;
        int kitePrized;
        kitePrized = 0;
        Kite myKite = null;
        int kitePattern;
        kitePattern = 0;
        Transform kitePrizeBkg = null;
        switch (kiteType)
        {
            case "Exclusive":
                eventKiteIndex = UnityEngine.Random.Range(0, mainScr.exclusiveKites.Length);
                kitePrized = mainScr.exclusiveKites[eventKiteIndex];
                kitePrizeBkg = popupEventPrizes.transform.Find("PrizesPanel/" + prizeNumber + "/prizeKiteExclusive");
                break;
            case "Rare":
                eventKiteIndex = UnityEngine.Random.Range(0, mainScr.newRareKites.Length);
                kitePrized = mainScr.newRareKites[eventKiteIndex];
                kitePrizeBkg = popupEventPrizes.transform.Find("PrizesPanel/" + prizeNumber + "/prizeKiteRare");
                break;
            case "Regular":
                eventKiteIndex = UnityEngine.Random.Range(0, mainScr.normalKites.Length);
                kitePrized = mainScr.normalKites[eventKiteIndex];
                kitePrizeBkg = popupEventPrizes.transform.Find("PrizesPanel/" + prizeNumber + "/prizeKiteRegular");
                break;
        }
        myKite = scrAtributes.kiteArray[kitePrized] as Kite;
        kitePattern = myKite.textureIndex;
        // Masks are named from 1, so modelIndex 2 shows the child "mask3".
        GameObject activePrizeKite = kitePrizeBkg.Find("mask" + (myKite.modelIndex + 1)).gameObject;
        activePrizeKite.SetActive(true);
        RawImage btImage = kitePrizeBkg.Find("imgKite").GetComponent<RawImage>();
        btImage.texture = mainScr.allKitePatterns[kitePattern];
        int kiteNumberType = myKite.modelIndex;
        switch (kiteNumberType)
        {
            case 0:
                btImage.uvRect = new Rect(-0.27f, -0.08f, 1.5f, 1.5f);
                break;
            case 1:
                btImage.uvRect = new Rect(-0.26f, -0.13f, 1.5f, 1.5f);
                break;
            case 2:
                btImage.uvRect = new Rect(-0.5f, -0.66f, 2, 2);
                break;
            case 3:
                btImage.uvRect = new Rect(-0.25f, -0.24f, 1.5f, 1.5f);
                break;
            case 4:
                btImage.uvRect = new Rect(-0.05f, -0.09f, 1.1f, 1.1f);
                break;
            case 5:
                btImage.uvRect = new Rect(-0.25f, -0.13f, 1.5f, 1.5f);
                break;
        }
        scrSaveLoad.GetKite(kitePrized, false);
    }
    
    /// <summary>
    /// Opens the kite shop to pick a replacement kite during an event, with kite 0 disabled and no
    /// fee charged; bt_Confirm then calls ContinueEvent.
    /// </summary>
    public virtual void  bt_eventSelectNewKite()
    {
        inGame = false;
        eventContinue.SetActive(false);
        inEventSelectNewKite = true;
        kiteSelectMenu.SetActive(true);
        kiteViewScr.gameObject.SetActive(true);
        scrSaveLoad.LoadMoney();
        Image kiteMask = (Image) kiteSelectMenu.transform.Find("SelectMask/KiteScroll").GetComponent("Image");
        Vector2 pointMask = kiteMask.rectTransform.anchoredPosition;
        pointMask.y = -kiteMask.rectTransform.sizeDelta.y / 2;
        kiteMask.rectTransform.anchoredPosition = pointMask;
        Text txtTickets = GameObject.Find("Canvas/MainMenu/KiteSelect/totalTicketsIcon/txt_QuantTickets").GetComponent<Text>();
        txtTickets.text = scrSaveLoad.LoadTickets().ToString();
        orderBy();
        New_BtKite(this.transform);
        Button zeroBt = kiteSelectMenu.transform.Find("SelectMask/KiteScroll/0/clickBt").GetComponent<Button>();
        zeroBt.interactable = false;
        Image masksTop = kiteSelectMenu.transform.Find("SelectMask/KiteScroll/0/maskTop").GetComponent<Image>();
        masksTop.color = Color.red;
    }
    
    /// <summary>
    /// Leaves the shop, replaces the player kite with the saved last kite, and asks mainScript to
    /// resume the running event.
    /// </summary>
    public virtual void  ContinueEvent()
    {
        inEventSelectNewKite = false;
        kiteSelectMenu.SetActive(false);
        kiteViewScr.gameObject.SetActive(false);
        inGame = true;
        gamePlay.SetActive(true);
        mainScr = (this.transform.GetComponent("mainScript")) as mainScript;
        mainScr.DestroyPlayer();
        mainScr.ClearBoots();
        int lastKite = 0;
        if (PlayerPrefs.HasKey("lastKite")) lastKite = PlayerPrefs.GetInt("lastKite");
        Kite kite = scrAtributes.kiteArray[lastKite] as Kite;
        mainScr.InstantiatePlayer(kite.modelIndex, lastKite);
        scrPlayer = GameObject.Find("/_playerKite").GetComponent("KiteControl") as KiteControl;
        mainScr.ResumeEvent();
        tipObj.SetActive(false);
    }
    
    /// <summary>
    /// Starts the tutorial from the main menu and shows the HUD home button as a way out.
    /// </summary>
    public virtual void  bt_Tutorial()
    {
        gamePlay.transform.Find("bt_Home").gameObject.SetActive(true);
        StartCoroutine(startTutorial());
    }
    
    /// <summary>
    /// Freezes gameplay by setting Time.timeScale to 0. Cancelling the pending desablePauseMenu
    /// keeps a quick reopen from being hidden by the delayed call that the previous close
    /// scheduled.
    /// </summary>
    public virtual void  bt_Pause()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        inGame = false;
        inPause = true;
        Time.timeScale = 0;
        CancelInvoke("desablePauseMenu");
        pauseAnim.gameObject.SetActive(true);
        pauseAnim.Play("Show");
    }
    
    public virtual void  bt_Quit()
    {
        // Quitting only happens on Android and Windows Phone; on other platforms the button does
        // nothing.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
            Application.Quit();
    }
    
    public virtual void  bt_Cancel()
    {
        quitGameWindow.SetActive(false);
        myAudioSource.PlayOneShot(acButton, 1);
    }
    
    /// <summary>
    /// Shows the downloaded tip once, then cycles the local tips. The downloaded text is split on
    /// "||" and picked by language; for example "A||B||C" with Spanish gives "C".
    /// </summary>
    public virtual void  ShowTip()
    {
        if (scrSaveLoad.tipOnline != string.Empty && !tipOnlineShowed)
        {
            string[] tipsList = scrSaveLoad.tipOnline.Split(new string[]{"||"}, StringSplitOptions.RemoveEmptyEntries);
            tipOnlineShowed = true;
            String tipString = tipsList[languageNumber];
            tipText.text = tipString;
        }
        else
        {
            // Local tips start at 1 and are shown after the prefix in element 0. With 5 tips,
            // indexes 1 to 4 are shown in turn, then the counter returns to 1 and the downloaded
            // tip becomes eligible again.
            int nextTip = PlayerPrefs.GetInt("nextTip", 1);
            String start = TipArray[0];
            tipText.text = start + TipArray[nextTip];
            nextTip++;
            if (nextTip >= TipArray.Length)
            {
                nextTip = 1;
                tipOnlineShowed = false;
            }
            PlayerPrefs.SetInt("nextTip", nextTip);
        }
        tipObj.SetActive(true);
    }
    
    public virtual void  bt_Info()
    {
        if (showingInfo)
        {
            options.Play("infoScreenBack");
            showingInfo = false;
        }
        else
        {
            options.Play("infoScreen");
            showingInfo = true;
        }
    }
    
    /// <summary>
    /// Saves the typed name together with the current mute state as "name£True" or "name£False",
    /// reloads the options, and offers the first-run tutorial. An empty name leaves the window
    /// open.
    /// </summary>
    public virtual void  bt_EnterNameOk()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        Text optName = GameObject.Find("/Canvas/MainMenu/EnterName/playerName/Text").GetComponent<Text>();
        if (optName.text != string.Empty)
        {
            bool tempMute = myAudioSource.mute;
            PlayerPrefs.SetString("optionsValues", optName.text + "£" + tempMute);
            scrSaveLoad.LoadOptionsValues();
            enterNameWindow.SetActive(false);
            showFirstTutorial();
        }
    }
    
    public virtual void  bt_youtube()
    {
        StartCoroutine(openVideoURL());
    }
    
    /// <summary>
    /// Downloads a short text from a fixed web address and opens a video page whose identifier is
    /// that text.
    /// </summary>
    public virtual IEnumerator  openVideoURL()
    {
        WWW youtubeCode = new WWW("http://www.studio.example/projects/realkite/tip/videolink");
        yield return youtubeCode;
        Application.OpenURL("https://www.youtube.com/watch?v=" + youtubeCode.text);
    }
    
    /// <summary>
    /// These handlers each open a fixed external page in the system browser.
    /// </summary>
    public virtual void  bt_faceReal()
    {
        Application.OpenURL("https://www.facebook.com/example-kite-app");
    }
    
    public virtual void  bt_faceAnim()
    {
        Application.OpenURL("https://www.facebook.com/example-studio");
    }
    
    public virtual void  bt_welnoTra()
    {
        Application.OpenURL("http://www.studio.example");
    }
    
    public virtual void  bt_credit1()
    {
        Application.OpenURL("http://creativecommons.org/licenses/by-sa/2.0/fr/");
    }
    
    public virtual void  bt_credit2()
    {
        Application.OpenURL("https://soundcloud.com/example-musician");
    }
    
    /// <summary>
    /// Retries the first download: it shows the loader, hides the retry button, restarts the
    /// connection test and default skybox loading on CachingLoadExample, and resets its error
    /// counter.
    /// </summary>
    public virtual void  bt_TryAgainLoadFirstLevel()
    {
        Transform canvas = GameObject.Find("Canvas/FirstLoadingScreen").transform;
        canvas.Find("firstSkyboxLoader").gameObject.SetActive(true);
        canvas.Find("btTryAgain").gameObject.SetActive(false);
        CachingLoadExample connection = null;
        connection = this.gameObject.GetComponent<CachingLoadExample>();
        StartCoroutine(connection.ConnTest(0));
        connection.initialDownloadError = 0;
        StartCoroutine(connection.DefaultSkybox());
    }
    
    public virtual void  OnApplicationFocus(bool focusStatus)
    {
    }
    
    /// <summary>
    /// Opens Options, or closes it when it is already open. The screen it was opened from has its
    /// flag cleared and a matching backOptions* flag set, so that bt_Back can restore it.
    /// </summary>
    public virtual void  bt_Options()
    {
        myAudioSource.PlayOneShot(acButton, 1);
        if (inOptions) bt_Back();
        else
        {
            if (inMainMenu)
            {
                inMainMenu = false;
                inOptions = true;
                backOptionsMenu = true;
            }
            if (inGameOver)
            {
                inGameOver = false;
                inOptions = true;
                backOptionsGameOver = true;
            }
            if (inGame)
            {
                inGame = false;
                inOptions = true;
                backOptionsGamePlay = true;
            }
            // Cancels a pending hide from an earlier close, which would otherwise deactivate the
            // menu during its Show animation.
            CancelInvoke("desableOptionsMenu");
            options.gameObject.SetActive(true);
            options.Play("Show");
        }
    }
    
    /// <summary>
    /// Toggles the music source's mute and updates both mute icons, with sprite 1 for muted and
    /// sprite 0 for sound on. The click is played only when unmuting, since a muted source plays
    /// nothing, and the new state is saved.
    /// </summary>
    public virtual void  bt_Mute()
    {
        Image muteImagePause = (Image) GameObject.Find("/Canvas").transform.Find("Pause/bt_Mute").GetComponent("Image");
        Image muteImageOptions = (Image) GameObject.Find("/Canvas").transform.Find("Options/bt_Mute").GetComponent("Image");
        if (!myAudioSource.mute)
        {
            myAudioSource.mute = true;
            muteImagePause.sprite = muteTexture[1];
            muteImageOptions.sprite = muteTexture[1];
        }
        else
        {
            myAudioSource.mute = false;
            muteImagePause.sprite = muteTexture[0];
            muteImageOptions.sprite = muteTexture[0];
            myAudioSource.PlayOneShot(acButton, 1);
        }
        scrSaveLoad.SaveOptionsValues();
    }
    
    /// <summary>
    /// Switches the ranking list by button name, calling the list fill through Invoke by name.
    /// </summary>
    public virtual void  ChangeList(Transform bt)
    {
        if (bt.name == "bt_TimeList") Invoke("TimeList", 0);
        if (bt.name == "bt_SurvivorList") Invoke("SurvivorList", 0);
    }
    
    public virtual void  SurvivorList()
    {
        scrSaveLoad.FillRankingList("Survivor");
    }
    
    public virtual void  TimeList()
    {
        scrSaveLoad.FillRankingList("Time");
    }

    
    public virtual void  CallListBackAnimation()
    {
    }
    
    /// <summary>
    /// Leaves whichever screen is active. The checks are independent ifs that run in order, so
    /// their order matters: from the level map, inMainMenu is tested before the map branch sets it,
    /// so the quit window does not open in the same call; from pause, inGame is tested before the
    /// pause branch sets it, so a back press resumes play instead of reloading the scene.
    /// </summary>
    public virtual void  bt_Back()
    {
        // Leaving the shop resets the highlight of the slot last shown, and skips the click sound
        // when bt_Confirm has just played the confirm sound.
        if (inKiteSelect || inGameOverKiteSelect)
        {
            Image scrollMask = GameObject.Find(String.Concat("/Canvas/MainMenu/KiteSelect/SelectMask/KiteScroll/", tempKiteIndex, "/maskTop")).GetComponent<Image>();
            scrollMask.color = bkgDefaultColor;
            if (confirmAudio) confirmAudio = false;
            else myAudioSource.PlayOneShot(acButton, 1);
        }
        else myAudioSource.PlayOneShot(acButton, 1);
        if (inGame) Application.LoadLevel("Game");
        if (inMainMenu) quitGameWindow.SetActive(true);
        if (inLevelSelect)
        {
            CancelInvoke("updateEvent");
            inLevelSelect = false;
            inMainMenu = true;
            newLevelSelect.SetActive(false);
            mainButtons.SetActive(true);
            eventLoader.SetActive(false);
            confettiObj.SetActive(false);
        }
        if (inKiteSelect)
        {
            inKiteSelect = false;
            inMainMenu = true;
            kiteSelectMenu.SetActive(false);
            kiteViewScr.gameObject.SetActive(false);
            mainButtons.SetActive(true);
            scrSaveLoad.SaveKite();
            scrSaveLoad.LoadLastKite();
            CancelInvoke("OnRollList");
        }
        if (inEventSelectKite)
        {
            inEventSelectKite = false;
            inLevelSelect = true;
            newLevelSelect.SetActive(true);
            kiteSelectMenu.SetActive(false);
            kiteViewScr.gameObject.SetActive(false);
            // Refunds exactly the fee bt_ConfirmEvent charged: 40 money for cash or one ticket.
            if (paymentType == "Cash") scrSaveLoad.SavePlayerMoney(40);
            else if (paymentType == "Ticket") scrSaveLoad.SaveTickets(1);
            CancelInvoke("OnRollList");
        }
        if (inGameOver)
        {
            inGameOver = false;
            inMainMenu = true;
            Application.LoadLevel("Game");
        }
        if (inOptions)
        {
            Text optname = GameObject.Find("/Canvas/Options/InputName/Text").GetComponent<Text>();
            if (backOptionsMenu)
            {
                backOptionsMenu = false;
                inMainMenu = true;
                inOptions = false;
            }
            if (backOptionsGameOver)
            {
                backOptionsGameOver = false;
                inGameOver = true;
                inOptions = false;
            }
            if (showingInfo)
            {
                options.Play("infoScreenBack");
                showingInfo = false;
            }
            // The Options menu is deactivated half a second after its Hide animation starts, and
            // the options are saved when it closes.
            options.Play("Hide");
            scrSaveLoad.SaveOptionsValues();
            Invoke("desableOptionsMenu", 0.5f);
        }
        if (inPause)
        {
            inPause = false;
            inGame = true;
            Time.timeScale = 1;
            pauseAnim.Play("Hide");
            // The pause menu is also deactivated half a second later, after its Hide animation.
            Invoke("desablePauseMenu", 0.5f);
        }
        if (inGameOverKiteSelect)
        {
            inGameOverKiteSelect = false;
            inGameOver = true;
            gameOverMenu.SetActive(true);
            kiteSelectMenu.SetActive(false);
            kiteViewScr.gameObject.SetActive(false);
            scrSaveLoad.SaveKite();
            scrSaveLoad.LoadLastKite();
            CancelInvoke("OnRollList");
        }
        if (inTutorial)
        {
            inTutorial = false;
            inMainMenu = true;
            tutorialWindow.SetActive(false);
            mainButtons.SetActive(true);
        }
        // Backing out of the event replacement shop returns to the continue prompt with the match
        // marked as in progress.
        if (inEventSelectNewKite)
        {
            inGame = true;
            eventContinue.SetActive(true);
            inEventSelectNewKite = false;
            kiteSelectMenu.SetActive(false);
            kiteViewScr.gameObject.SetActive(false);
        }
    }
    
    public virtual void  desableOptionsMenu()
    {
        options.gameObject.SetActive(false);
    }
    
    public virtual void  desablePauseMenu()
    {
        pauseAnim.gameObject.SetActive(false);
    }
    
    public virtual void  Main() { }

    /// <summary>
    /// The clicked object is the slot's clickBt child, and its parent is the slot named by kite
    /// index that New_BtKite parses.
    /// </summary>
    internal void OnKiteSlotClick()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        New_BtKite(selected.transform.parent.transform);
    }

    internal void OnFilteredKiteSlotClick()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        New_BtKite(selected.transform.parent.transform);
    }
}
