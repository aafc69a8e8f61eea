// The offline game (tutorial, time and battle modes, catching, game over, the special event).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfflineGameTests
{
    /// <summary>
    /// LS and GP are built from C, so renaming the canvas root moves every path in these tests.
    /// </summary>
    const string C = "/Canvas", LS = C + "/MainMenu/newLevelSelect/LevelScreen", GP = C + "/GamePlay";

    // A named player with stage 1 unlocked (and `more` saved data), the menu shown.
    static void StartGame(Action more = null) => TestGame.Start(prefs: () =>
    {
        // The saved name Ana is what the event scoreboard later shows in its first row.
        PlayerPrefs.SetString("optionsValues", "Ana£False");
        PlayerPrefs.SetInt("showTutorial2", 0);
        // A single stage record of flag, time field and score field; the time and battle tests
        // expect the second and third fields to be overwritten in place.
        PlayerPrefs.SetString("LevelData", "True,0000000,00");
        // Runs after the defaults, so a key the test also sets here replaces the default value.
        more?.Invoke();
    });

    // From the menu to a match: Play, stage 1, the mode's button.
    static void Play(string mode)
    {
        TestGame.Click(C + "/MainMenu/MainButtons/bt_Play");
        TestGame.Click(C + "/MainMenu/newLevelSelect/ScrollMap/LevelButtons/1");
        TestGame.Click(LS + "/GameMode/" + mode);
    }

    /// <summary>
    /// Looked up again on every access, so a read after a scene reload finds the current object
    /// rather than a destroyed one.
    /// </summary>
    static mainScript Main => TestGame.Get<mainScript>(C + "/_MainScript");
    static SaveLoad Saved => TestGame.Get<SaveLoad>(C + "/_MainScript");
    /// <summary>
    /// Kites already cut are left out, so Bots[0] is always a live bot even while a cut one is
    /// still falling.
    /// </summary>
    static BotScr[] Bots => UnityEngine.Object.FindObjectsOfType<BotScr>().Where(b => !b.cutted).ToArray();
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    // The bot flies onto the player's cut area until one of them is cut; `hunting` says which one attacks.
    static void Fight(BotScr bot, bool hunting)
    {
        Transform area = GameObject.Find("/_playerKite/cutArea/area").transform;
        KiteControl player = TestGame.Get<KiteControl>("/_playerKite");
        // Stops on the first frame where either side is cut; after 500 frames with neither cut it
        // returns quietly and the caller's assert is what fails.
        for (int i = 0; i < 500 && !bot.cutted && !player.cutted; i++)
        {
            // Set again before every frame, so the frame runs with the chosen attacker whatever
            // value the bot held after the previous frame.
            typeof(BotScr).GetField("hunting", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bot, hunting);
            bot.transform.position = area.position;
            Engine.Frame();
        }
    }

    // The cut kite stays under the player's cut area (its tail part, or its centre) until the catch button can be pressed.
    static void Hold(BotScr bot)
    {
        Transform area = GameObject.Find("/_playerKite/cutArea/area").transform;
        Button catchBt = TestGame.Get<Button>(GP + "/click_kiteCut");
        GameObject tail = Field<GameObject>(bot, "tailObj");
        // Each pass recomputes the offset, because the tail keeps swinging after the kite is
        // moved.
        for (int i = 0; i < 100 && !catchBt.interactable; i++)
        {
            // A bot with a tail is held by the tail's p5 point, otherwise by its kiteObj
            // transform.
            Vector3 held = tail != null ? tail.transform.Find("p5").position : Field<Transform>(bot, "kiteObj").position;
            bot.transform.position += area.position - held;
            // The longer step with a tail lets it settle behind the moved kite, so up to 100 × 0.5
            // s = 50 s of game time may pass.
            Engine.Run(tail != null ? 0.5f : 0.02f); // the tail follows
        }
    }

    // The cut kite falls away from the player and lands.
    static void Land(BotScr bot)
    {
        // The kite is moved 30 units down first, then the collision is raised directly rather than
        // left to physics.
        bot.transform.position += Vector3.down * 30;
        Engine.Collide(bot.gameObject, new GameObject("Ground"));
    }

    [Fact]
    public void TimeModeCutsTheStagesKitesThenCompletesTheStageAndSavesTheBestTime()
    {
        StartGame();
        Play("bt_Time");
        Assert.True(TestGame.Shown(GP + "/GameTime"));
        // The stage goal is five kites, while only three bots fly at a time.
        Assert.Equal("0/5", TestGame.Text(GP + "/txt_KitesCutted"));
        Assert.Equal(3, Bots.Length);

        for (int cut = 1; cut <= 5; cut++)
        {
            BotScr bot = Bots[0];
            Fight(bot, hunting: false);
            Assert.True(bot.cutted);
            Assert.Equal(cut + "/5", TestGame.Text(GP + "/txt_KitesCutted"));
            Land(bot);
            // 3.5 s gives the landed bot time to be removed and a new live one to appear for the
            // next pass.
            Engine.Run(3.5f); // it goes; a new one comes
        }

        Assert.True(TestGame.Shown(C + "/GameOver"));
        Assert.False(TestGame.Shown(GP));
        string clock = TestGame.Text(GP + "/GameTime");
        Assert.Matches(@"^00:\d\d$", clock);
        // Saved times are index/time entries joined by £; the stage played here is entry 0, and
        // entry 1 stays at zero.
        Assert.Matches(@"^0/00:\d\d:\d\d\d£1/00:00:000", PlayerPrefs.GetString("bestTimes"));
        Assert.StartsWith("True,00:00:", PlayerPrefs.GetString("LevelData"));
    }

    [Fact]
    public void BattleModeCountsCutsUntilThePlayerIsCutThenTheKiteIsLostAndTheBestScoreSaved()
    {
        // Kite 0 holds 999 and kite 1 holds 2; lastKite picks kite 1, so losing the match should
        // leave it with 1.
        StartGame(() => { PlayerPrefs.SetString("KiteInventory", "True-999/True-2"); PlayerPrefs.SetInt("lastKite", 1); });
        Play("bt_Battle");
        Assert.False(TestGame.Shown(GP + "/GameTime"));

        for (int cut = 0; cut < 2; cut++) Fight(Bots[0], hunting: false);
        Assert.Equal("2", TestGame.Text(GP + "/txt_KitesCutted"));
        // Hunting makes the bot attack, so this time the player's kite is the one cut.
        Fight(Bots[0], hunting: true);
        // Game over only shows after a delay; 2.1 s waits past it.
        Engine.Run(2.1f);

        Assert.True(TestGame.Shown(C + "/GameOver"));
        Assert.EndsWith("\n2", TestGame.Text(C + "/GameOver/txt_Score"));
        // BestScore entries are joined by &, and the stage's entry comes first.
        Assert.StartsWith("2&0&", PlayerPrefs.GetString("BestScore"));
        Assert.StartsWith("True,0000000,2", PlayerPrefs.GetString("LevelData"));
        Assert.StartsWith("True-999/True-1", PlayerPrefs.GetString("KiteInventory"));
    }

    [Fact]
    public void ACutKiteHeldUnderTheCutAreaIsCaughtIntoTheInventory()
    {
        StartGame();
        Play("bt_Battle");
        BotScr bot = Bots[0];
        // The index is read before the fight, while the bot is certainly still alive.
        int kite = bot.kiteIndex;
        Fight(bot, hunting: false);
        Hold(bot);

        // Click returns whether the button could be pressed, so this also checks that Hold made it
        // interactable.
        Assert.True(TestGame.Click(GP + "/click_kiteCut"));
        // Uses Unity's overloaded ==, which treats a destroyed object as null.
        Assert.True(bot == null);
        // No KiteInventory was saved beforehand, so the caught kite's entry should read True-1
        // after this one catch.
        Assert.Equal("True-1", PlayerPrefs.GetString("KiteInventory").Split('/')[kite]);
        // The kite select label shows the count with two digits.
        Assert.Equal("01", TestGame.Text(C + "/MainMenu/KiteSelect/SelectMask/KiteScroll/" + kite + "/Panel/Text"));
    }

    // A wandering bot's next move (each fourth call, or any call out of its height band) is left, right or none.
    [Fact]
    public void AWanderingBotGoesLeftOrRightOrHolds()
    {
        StartGame();
        Play("bt_Battle");
        BotScr bot = Bots[0];
        var moves = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 300; i++)
        {
            bot.SortMove();
            // GoLeft is checked first, so a call that left both pending would count as left.
            moves.Add(bot.IsInvoking("GoLeft") ? "left" : bot.IsInvoking("GoRight") ? "right" : "none");
        }
        // With 300 calls, each of the three outcomes must show up at least once, and no other
        // outcome is possible.
        Assert.Equal(new[] { "left", "none", "right" }, moves.OrderBy(m => m));
    }

    [Fact]
    public void GameOverShowsATipAndTriesAgainOrGoesHomeOrToTheKites()
    {
        StartGame();
        Play("bt_Battle");
        Fight(Bots[0], hunting: true);
        Engine.Run(2.1f);
        Assert.True(TestGame.Shown(C + "/Tips"));
        Assert.NotEqual("", TestGame.Text(C + "/Tips/Text"));

        TestGame.Click(C + "/GameOver/bt_TryAgain");
        Assert.False(TestGame.Shown(C + "/GameOver"));
        // Try again resets the cut count, brings the field back to three bots and restores the
        // player's kite.
        Assert.Equal("0", TestGame.Text(GP + "/txt_KitesCutted"));
        Assert.Equal(3, Bots.Length);
        Assert.False(TestGame.Get<KiteControl>("/_playerKite").cutted);

        Fight(Bots[0], hunting: true);
        Engine.Run(2.1f);
        TestGame.Click(C + "/GameOver/bt_Kites");
        Assert.True(TestGame.Shown(C + "/MainMenu/KiteSelect"));
        TestGame.Click(C + "/MainMenu/KiteSelect/bt_Back");
        // Back from kite select returns to the game over screen rather than to the main menu.
        Assert.True(TestGame.Shown(C + "/GameOver"));
        TestGame.Click(C + "/GameOver/bt_Home");
        Assert.True(TestGame.Shown(C + "/MainMenu/MainButtons"));
        // Going home destroys the player's kite object.
        Assert.Null(TestGame.Find("/_playerKite"));
    }

    [Theory]
    [InlineData(0, 999)]
    [InlineData(1, 0)]
    public void ACutPlayerLosesTheKiteButKiteZeroNeverRunsOut(int kite, int left)
    {
        StartGame(() => { PlayerPrefs.SetString("KiteInventory", "True-999/True-1"); PlayerPrefs.SetInt("lastKite", kite); });
        Play("bt_Battle");
        Fight(Bots[0], hunting: true);
        Engine.Run(2.1f);
        // Whichever kite was lost, the selection falls back to kite 0.
        Assert.Equal(0, PlayerPrefs.GetInt("lastKite"));
        Assert.True(TestGame.Shown(C + "/GameOver/bt_TryAgain")); // with kite 0

        TestGame.Click(C + "/GameOver/bt_Home");
        // Read after going home, so this checks the saved counts: kite 0 stays at 999, while kite
        // 1 drops from 1 to 0.
        Assert.Equal(left, ((kiteSlot)Saved.kiteInventory[kite]).quant);
    }

    [Fact]
    public void CutsLessThanThreeSecondsApartShowTheCutBonusAndADiveCutIsADirectCut()
    {
        StartGame();
        // Set before Play so the match is built with six bots, which is enough for all six cuts
        // below.
        Main.botsInGame = 6;
        Play("bt_Battle");
        var texts = new System.Collections.Generic.List<string>();
        // Fight returns as soon as a bot is cut, so the four cuts land well inside three seconds
        // of each other.
        for (int cut = 0; cut < 4; cut++)
        {
            Fight(Bots[0], hunting: false);
            texts.Add(TestGame.Text(GP + "/txt_Corte"));
        }
        Assert.Equal(new[] { "CUT!", "DOUBLE CUT", "TRIPLE CUT", "MULTI CUT" }, texts);

        // Waiting 3.5 s runs past the three-second window, so the next cut counts as a single one
        // again.
        Engine.Run(3.5f);
        Fight(Bots[0], hunting: false);
        Assert.Equal("CUT!", TestGame.Text(GP + "/txt_Corte"));

        // A dive (holding down, falling fast) onto a kite cuts it at once.
        BotScr bot = Bots[0];
        KiteControl player = TestGame.Get<KiteControl>("/_playerKite");
        Input.SetKey(KeyCode.DownArrow, true);
        // The down key together with a fall of 10 units per second downward makes the approach a
        // dive.
        player.kiteR.velocity = new Vector3(0, -10, 0);
        Fight(bot, hunting: false);
        Input.SetKey(KeyCode.DownArrow, false);
        Assert.Equal("CUT", TestGame.Text(GP + "/txt_Corte"));
        // 4 quick cuts + 1 single cut + 1 dive cut = 6.
        Assert.Equal("6", TestGame.Text(GP + "/txt_KitesCutted"));
    }

    [Fact]
    public void ABestTimeIsReplacedOnlyByAFasterOneAndABestScoreOnlyByAHigherOne()
    {
        // lastLevel 1 makes the saves below write to entry 1, leaving entry 0 at zero.
        StartGame(() => PlayerPrefs.SetInt("lastLevel", 1));
        SaveLoad saved = Saved;
        var level = (LevelData)saved.levelArray[1];

        saved.SaveBestTime("01:10:500");
        // SaveBestTime takes mm:ss:fff for the saved string, while the LevelData setter takes a
        // longer text; both are fed the same time.
        level.setBestTime("00:01:10.500");
        saved.SaveBestTime("01:10:600");
        level.setBestTime("00:01:10.600");
        // 23 characters cover exactly "0/00:00:000" (11), "£" (1) and "1/01:10:500" (11), so the
        // slower 01:10:600 must not have replaced it.
        Assert.Equal("0/00:00:000£1/01:10:500", PlayerPrefs.GetString("bestTimes").Substring(0, 23));
        // The shown best time keeps only minutes and seconds, as in 01'10''.
        Assert.Equal("01'10''", level.getBestTime());
        saved.SaveBestTime("00:59:000");
        level.setBestTime("00:00:59");
        Assert.StartsWith("0/00:00:000£1/00:59:000£", PlayerPrefs.GetString("bestTimes"));
        Assert.Equal("00'59''", level.getBestTime());

        saved.SaveBestScore(4);
        level.setBestScore(4);
        saved.SaveBestScore(3);
        level.setBestScore(3);
        // Score 3 arrived after 4 and is lower, so entry 1 (the middle field) keeps 4.
        Assert.StartsWith("0&4&0", PlayerPrefs.GetString("BestScore"));
        Assert.Equal("4", level.getBestScore());
        saved.SaveBestScore(5);
        level.setBestScore(5);
        Assert.StartsWith("0&5&0", PlayerPrefs.GetString("BestScore"));
        Assert.Equal("5", level.getBestScore());
    }

    [Fact]
    public void TheTutorialGoesStepByStepWithTheGesturesAndTheTutorialBotToItsEnd()
    {
        StartGame();
        ScrMenu menu = TestGame.Get<ScrMenu>(C + "/_MainScript");
        TestGame.Click(C + "/MainMenu/MainButtons/bt_Tutorial");
        Engine.Run(8.1f);
        // The first steps advance on their own over time, and 8.1 s reaches step 2.
        Assert.Equal(2, menu.tutorialStep);
        foreach (var key in new[] { KeyCode.RightArrow, KeyCode.LeftArrow })
            for (int i = 0; i < 8; i++) { Commands.Key(key.ToString(), 0); Engine.Frame(); }
        Assert.Equal(4, menu.tutorialStep);
        // The second argument is how long the key stays held: 2.1 s of up moves the tutorial to
        // step 5.
        Commands.Key("UpArrow", 2.1f);
        Assert.Equal(5, menu.tutorialStep);
        Commands.Key("DownArrow", 3.1f);
        Engine.Run(2.1f);
        Assert.Equal(6, menu.tutorialStep);
        Engine.Run(1.1f);

        // The fight: the tutorial bot's crosshair on the player's; the bot is cut, then its tail (or itself) caught.
        KiteControl bot = TestGame.Get<KiteControl>("/_tutorialBot");
        Transform cross = GameObject.Find("/_playerKite/cutArea/crosshair").transform;
        // The bot is moved so that its own crosshair sits on the player's crosshair until the cut
        // moves the tutorial to step 7.
        for (int i = 0; i < 500 && menu.tutorialStep == 6; i++) { bot.transform.position += cross.position - bot.crosshair.position; Engine.Frame(); }
        Assert.Equal(7, menu.tutorialStep);
        GameObject tail = Field<GameObject>(bot, "tailObj");
        for (int i = 0; i < 40 && menu.tutorialStep == 7; i++)
        {
            bot.transform.position += cross.position - (tail != null ? tail.transform.Find("p5").position : bot.transform.position);
            Engine.Run(0.5f); // the tail follows
        }
        Assert.Equal(8, menu.tutorialStep);
        Engine.Run(0.1f);
        // The catch button is spawned as a clone under guiCaptureButtons once step 8 is reached.
        Assert.True(TestGame.Click(GP + "/guiCaptureButtons/catchButton(Clone)"));
        Assert.Equal(9, menu.tutorialStep);
        Assert.Equal(TestGame.Get<ScrMenu>(C + "/_MainScript").translate.tutorialEnd, TestGame.Text(C + "/Tips/Text"));

        // After 5.1 s the tutorial is over: the player's kite is removed and the step is reset to
        // -1.
        Engine.Run(5.1f);
        Assert.Null(TestGame.Find("/_playerKite"));
        Assert.Equal(-1, TestGame.Get<ScrMenu>(C + "/_MainScript").tutorialStep);
    }

    static void SavedEvent() =>
        PlayerPrefs.SetString("dayEvent", DateTime.Now.AddMinutes(30).Ticks + "|" + DateTime.Now.AddMinutes(10).Ticks + "|1|20");

    // With the event on and 100 coins in `inventory`: pays the event and starts it with the chosen kite.
    static void PayEvent(string inventory)
    {
        StartGame(() => { SavedEvent(); PlayerPrefs.SetInt("PlayerMoney", 100); PlayerPrefs.SetString("KiteInventory", inventory); });
        TestGame.Click(C + "/MainMenu/MainButtons/bt_Play");
        TestGame.Click(C + "/MainMenu/newLevelSelect/ScrollMap/LevelButtons/1");
        TestGame.Click(LS + "/GameMode/bt_Event");
        TestGame.Click(LS + "/EventPopup/payment/bt_Cash");
        // Cash payment leaves 60 of the 100 coins, so the event costs 40.
        Assert.Equal(60, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.True(TestGame.Click(C + "/MainMenu/KiteSelect/bt_SelectConfirm"));
    }

    [Fact]
    public void TheSpecialEventIsPaidPlayedOnABoardContinuedWithAnotherKiteAndEndsWithPrizes()
    {
        PayEvent("True-999/True-1/True-1");

        Assert.Equal("EventMode", Main.gameMode);
        Transform board = GameObject.Find(GP + "/EventScoreboard").transform;
        Assert.True(board.gameObject.activeInHierarchy);
        // The board has six rows, and the player fills the first one.
        Assert.Equal(6, board.childCount);
        Assert.Equal("Ana", board.GetChild(0).Find("name").GetComponent<Text>().text);
        Fight(Bots[0], hunting: false);
        Assert.Equal("1", board.GetChild(0).Find("points").GetComponent<Text>().text);

        // Hunting makes the bot cut the player, which brings up the continue popup instead of
        // ending the event.
        Fight(Bots[0], hunting: true);
        Engine.Run(2.1f);
        Assert.True(TestGame.Shown(C + "/EventContinue/Continue"));
        TestGame.Click(C + "/EventContinue/Continue/bt_Yes");
        Assert.True(TestGame.Click(C + "/MainMenu/KiteSelect/bt_SelectConfirm"));
        Assert.True(TestGame.Shown(GP));
        Assert.Equal(2, TestGame.Get<KiteControl>("/_playerKite").kiteIndex);
        // The point scored with the first kite is kept after continuing with another one.
        Assert.Equal("1", board.GetChild(0).Find("points").GetComponent<Text>().text);
        Assert.Equal(3, Bots.Length);

        // Moving the end into the past ends the event on the next update.
        Main.dayEvent.eventEnd = DateTime.Now.AddSeconds(-1);
        Engine.Run(0.1f);
        Assert.True(TestGame.Shown(C + "/EventOver/PopupPrizes"));
        string place = TestGame.Text(C + "/EventOver/PopupPrizes/PrizesPanel/txt_Position");
        Assert.Matches("^#[1-6]$", place);
        Assert.True(TestGame.Shown(C + "/EventOver/PopupPrizes/PrizesPanel/" + place.Substring(1)));
        TestGame.Click(C + "/EventOver/PopupPrizes/bt_Home");
        // The prize kite count per place, indexed 1 to 6 with index 0 unused; it matches the kites
        // column of EventPrizesGoByPlace.
        int prizeKites = new[] { 0, 2, 1, 1, 1, 1, 0 }[int.Parse(place.Substring(1))];
        Assert.Equal(1 + prizeKites, Saved.totalKites); // kite 2 and the prizes, saved across the reload
    }

    [Fact]
    public void LosingTheLastKiteInTheEventShowsTheLostAllKitesPanel()
    {
        // Kite 1 is the only kite besides kite 0 and holds one, so a single loss uses up what can
        // be played in the event.
        PayEvent("True-999/True-1");
        Assert.Equal(1, TestGame.Get<KiteControl>("/_playerKite").kiteIndex);
        Fight(Bots[0], hunting: true);
        Engine.Run(2.1f);
        Assert.True(TestGame.Shown(C + "/EventContinue/GameOver"));
        Assert.False(TestGame.Shown(C + "/EventContinue/Continue"));
    }

    [Theory]
    [InlineData(1, 2, 60, 2)]
    [InlineData(2, 1, 80, 1)]
    [InlineData(3, 0, 80, 1)]
    [InlineData(4, 0, 70, 1)]
    [InlineData(5, 0, 70, 1)]
    [InlineData(6, 0, 70, 0)]
    public void EventPrizesGoByPlace(int place, int tickets, int money, int kites)
    {
        // Each place adds its prize to the 60 coins saved here: 0 for first, 20 for second and
        // third, and 10 for fourth to sixth.
        StartGame(() => { SavedEvent(); PlayerPrefs.SetInt("PlayerMoney", 60); });
        int before = Saved.totalKites;
        // Called directly, without playing the event, so only the prize handling is tested.
        TestGame.Get<ScrMenu>(C + "/_MainScript").EnableEventOver(place);

        Assert.Equal("#" + place, TestGame.Text(C + "/EventOver/PopupPrizes/PrizesPanel/txt_Position"));
        Assert.True(TestGame.Shown(C + "/EventOver/PopupPrizes/PrizesPanel/" + place));
        Assert.Equal(tickets, PlayerPrefs.GetInt("Tickets"));
        Assert.Equal(money, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal(kites, Saved.totalKites - before);
    }
}
