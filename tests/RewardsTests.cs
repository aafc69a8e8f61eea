// The rewarded video prize roll, the daily login bonus and the promotion window.
using System;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardsTests
{
    const int LastYearsEnd = -1;
    const string MB = "/Canvas/MainMenu/MainButtons", PRIZE = "/Canvas/PrizeScreen", BKG = PRIZE + "/bkg", CONGRATS = "/Canvas/Congratulation", PROMO = "/Canvas/PromoUI";

    // A fresh start of the app: the ads' statics as a new process has them, then the saved data.
    static void Start(Action prefs = null) => TestGame.Start(prefs: () =>
    {
        UnityAdsManager.firstConnCheck = false;
        UnityAdsManager.buttonVisible = false;
        UnityAdsManager.timePassed = false;
        UnityAdsManager.countTime = 0;
        UnityAdsManager.btPromoEnabled = false;
        prefs?.Invoke();
    });

    static UnityAdsManager Ads => TestGame.Get<UnityAdsManager>("/UnityAds");

    static int DaysAgo(int n) => DateTime.Now.AddDays(-n).DayOfYear;

    // Frames until the roll shows the wanted slot (kite, coin or ticket) alone; false when it never does.
    static bool Rolls(string kind)
    {
        var kinds = new[] { "kite", "coin", "ticket" };
        for (int i = 0; i < 500 && !(TestGame.Shown(BKG + "/" + kind) && kinds.Where(k => k != kind).All(k => !TestGame.Shown(BKG + "/" + k))); i++)
            Engine.Frame();
        return TestGame.Shown(BKG + "/" + kind);
    }

    static void WaitFor(string kind) => Assert.True(Rolls(kind), "the roll never showed " + kind);

    static int[] OwnedKites() => PlayerPrefs.GetString("KiteInventory").Split('/')
        .Select((slot, i) => (slot, i)).Where(s => s.i > 0 && s.slot.StartsWith("True")).Select(s => s.i).ToArray();

    // The pattern the catalogue gives the kite, as the roll paints it.
    static Texture PatternOf(int kite) =>
        TestGame.Get<mainScript>("/Canvas/_MainScript").allKitePatterns[((Kite)TestGame.Get<Atributes>("/Canvas/_MainScript").kiteArray[kite]).textureIndex];

    [Theory]
    [InlineData("coin")]
    [InlineData("ticket")]
    [InlineData("kite")]
    public void TheVideoPrizeShownWhenClickedLandsInTheSavedData(string kind)
    {
        using var server = new WebServer();
        Start();
        TestGame.Click(MB + "/bt_VideoPrize");
        Engine.Run(1.1f);
        WaitFor(kind);
        var shownKite = TestGame.Get<RawImage>(BKG + "/kite/imgKite").texture;
        TestGame.Click(BKG + "/bkgButton");

        Assert.True(TestGame.Shown(PRIZE + "/bt_Back"));
        Assert.Equal(kind == "coin" ? TestGame.Text(BKG + "/coin/txt_Coins") : "x0", "x" + PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal(kind == "ticket" ? 1 : 0, PlayerPrefs.GetInt("Tickets"));
        if (kind == "kite") Assert.Same(shownKite, PatternOf(Assert.Single(OwnedKites())));
        else Assert.Empty(OwnedKites());
        TestGame.Click(PRIZE + "/bt_Back");
        Assert.False(TestGame.Shown(PRIZE));
        Assert.False(TestGame.Shown(MB + "/bt_VideoPrize"));
    }

    // The daily bonus of a second consecutive day, rolled from its video.
    static void BonusRollShows(string kind)
    {
        Start(() => { PlayerPrefs.SetInt("Day", DaysAgo(1)); PlayerPrefs.SetInt("Days", 1); });
        Engine.Run(1.5f);
        Assert.True(TestGame.Shown(CONGRATS));
        Assert.Contains("2 dias consecutivos", TestGame.Text(CONGRATS + "/txt_Msg2"));
        TestGame.Click(CONGRATS + "/bt_Video");
        Engine.Run(0.1f);
        WaitFor(kind);
    }

    [Theory]
    [InlineData("kite")]
    [InlineData("ticket")]
    public void OnASecondConsecutiveDayTheBonusGivesWhatTheRollShowedAndTheNextVideoRollsAsUsual(string kind)
    {
        using var server = new WebServer();
        BonusRollShows(kind);
        var shownKite = TestGame.Get<RawImage>(BKG + "/kite/imgKite").texture;
        TestGame.Click(BKG + "/bkgButton");

        if (kind == "kite")
        {
            int given = Assert.Single(OwnedKites());
            Assert.Contains(given, TestGame.Get<mainScript>("/Canvas/_MainScript").bonusKites);
            Assert.Same(shownKite, PatternOf(given));
        }
        else Assert.Equal(1, PlayerPrefs.GetInt("Tickets"));

        // The video button comes back after its interval; its roll is the video's, not the bonus.
        TestGame.Click(PRIZE + "/bt_Back");
        Engine.Run(125f);
        TestGame.Click(MB + "/bt_VideoPrize");
        Engine.Run(1.1f);
        Assert.True(Ads.IsInvoking("Sorting"));
        Assert.False(TestGame.Get<SortKite>("/UnityAds").IsInvoking("StartRoll"));
    }

    // The saved "Day" is the day of the year of the last start: yesterday counts on (on 1 January that is
    // last year's 31 December), the same day keeps the count, a missed day or a day of another year starts over.
    [Theory]
    [InlineData(1, 4)]
    [InlineData(0, 3)]
    [InlineData(2, 1)]
    [InlineData(200, 1)]
    [InlineData(LastYearsEnd, 0)]
    public void TheDayCountGoesOnOnlyOverConsecutiveDays(int daysAgo, int expected)
    {
        int lastDay = daysAgo == LastYearsEnd ? new DateTime(DateTime.Now.Year - 1, 12, 31).DayOfYear : DaysAgo(daysAgo);
        if (daysAgo == LastYearsEnd) expected = DateTime.Now.DayOfYear == 1 ? 4 : 1;
        using var server = new WebServer();
        Start(() => { PlayerPrefs.SetInt("Day", lastDay); PlayerPrefs.SetInt("Days", 3); });
        Engine.Run(1.5f);

        Assert.Equal(expected, PlayerPrefs.GetInt("Days"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("Day"));
        Assert.Equal(daysAgo != 0 && expected > 1, TestGame.Shown(CONGRATS));
    }

    // Each roll shows a coin slot and a ticket slot, never both at once.
    [Theory]
    [InlineData("video")]
    [InlineData("bonus")]
    public void TheRollNeverShowsCoinAndTicketInOneSlot(string roll)
    {
        using var server = new WebServer();
        Start();
        for (int n = 0; n < 10; n++)
        {
            if (roll == "bonus") Start(); // the daily bonus rolls once a start
            var sortKite = TestGame.Get<SortKite>("/UnityAds");
            if (roll == "video") Ads.CreateArrayToSort(); else sortKite.SortRoll();
            for (int f = 0; f < 150; f++)
            {
                Engine.Frame();
                Assert.False(TestGame.Shown(BKG + "/coin") && TestGame.Shown(BKG + "/ticket"));
            }
            if (roll == "video") Ads.CancelInvoke("Sorting"); else sortKite.StopRoll();
        }
    }

    // Two passes of a kite roll, a step a roll sound: k, c or t for the kite, coin or ticket it shows; a pass ends at its fifth kite.
    static string[] Passes()
    {
        var passes = new[] { "", "" };
        int Heard() => Ads.myAudioSource.played.Count(c => c == Ads.rollSound);
        int heard = Heard(), pass = 0;
        for (int f = 0; f < 100 && pass < 2; f++)
        {
            Engine.Frame(0.1f);
            if (Heard() == heard) continue;
            heard = Heard();
            passes[pass] += TestGame.Shown(BKG + "/coin") ? 'c' : TestGame.Shown(BKG + "/ticket") ? 't' : 'k';
            if (passes[pass].Count(s => s == 'k') == 5) pass++;
        }
        return passes;
    }

    // The bonus roll and the manager's own kite roll (SortRoll) go over their five kites again and again, with the
    // coin and the ticket once in every pass.
    [Theory]
    [InlineData("bonus")]
    [InlineData("kites")]
    public void EveryPassOfTheKiteRollShowsTheCoinAndTheTicket(string roll)
    {
        using var server = new WebServer();
        for (int seed = 0; seed < 12; seed++)
        {
            Start();
            UnityEngine.Random.InitState(seed);
            if (roll == "bonus") TestGame.Get<SortKite>("/UnityAds").SortRoll(); else Ads.SortRoll();
            Assert.All(Passes(), p => Assert.Equal("ckkkkkt", string.Concat(p.OrderBy(s => s))));
        }
    }

    // The manager's own kite roll gives the kite it shows when clicked.
    [Fact]
    public void TheKiteRollGivesTheKiteItShows()
    {
        using var server = new WebServer();
        for (int seed = 0; seed < 3; seed++)
        {
            Start();
            UnityEngine.Random.InitState(seed);
            Ads.SortRoll();
            WaitFor("kite");
            var shownKite = TestGame.Get<RawImage>(BKG + "/kite/imgKite").texture;
            Ads.ClickPrize();
            Assert.Same(shownKite, PatternOf(Assert.Single(OwnedKites())));
        }
    }

    // The video's roll holds rare (bonus) kites among the common ones: a few rolls give one.
    [Fact]
    public void TheVideoRollGivesRareKitesToo()
    {
        using var server = new WebServer();
        var won = new System.Collections.Generic.List<int>();
        for (int seed = 0; seed < 8; seed++)
        {
            Start();
            UnityEngine.Random.InitState(seed);
            Ads.CreateArrayToSort();
            WaitFor("kite");
            TestGame.Click(BKG + "/bkgButton");
            won.Add(Assert.Single(OwnedKites()));
        }
        Assert.Contains(won, k => TestGame.Get<mainScript>("/Canvas/_MainScript").bonusKites.Contains(k));
    }

    // The button comes back at each scene load (going home) while the promotion is on.
    static void PromoWindowAfterALoad()
    {
        Engine.LoadScene("Game");
        Engine.Run(1f);
        TestGame.Click(MB + "/bt_Promo");
        Assert.True(TestGame.Shown(PROMO));
    }

    [Fact]
    public void ThePromotionTheServerTurnsOnShowsItsButtonAndItsWindowsButtons()
    {
        using var server = new WebServer();
        var http = new HttpClient();
        int Posts() => http.GetStringAsync(server.Base + "/www.games-portal.example/projects/general/interGamesStats.php").Result
            .Split('\n', StringSplitOptions.RemoveEmptyEntries).Sum(l => int.Parse(l.Split(',')[2]));
        Start();
        Engine.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("askPromotion"));
        Assert.True(TestGame.Shown(MB + "/bt_Promo"));

        int before = Posts();
        TestGame.Click(MB + "/bt_Promo");
        Assert.False(TestGame.Shown(MB + "/bt_Promo"));
        TestGame.Click(PROMO + "/bt_Open");
        Assert.False(TestGame.Shown(PROMO));
        Assert.DoesNotContain(TestGame.Printed, p => p.StartsWith("OpenURL"));
        Engine.Run(1.1f);
        Assert.Equal(before + 1, Posts());
        Assert.Single(TestGame.Printed, p => p.StartsWith("OpenURL: https://play.google.com/store/apps/details?id="));

        PromoWindowAfterALoad();
        TestGame.Click(PROMO + "/bt_Later");
        Assert.False(TestGame.Shown(PROMO));
        Assert.Equal(1, PlayerPrefs.GetInt("askPromotion"));

        PromoWindowAfterALoad();
        TestGame.Click(PROMO + "/bt_Never");
        Assert.False(TestGame.Shown(PROMO));
        Assert.Equal(3, PlayerPrefs.GetInt("askPromotion"));
        Engine.LoadScene("Game");
        Engine.Run(1f);
        Assert.False(TestGame.Shown(MB + "/bt_Promo"));

        TestGame.Find("/Canvas/WinPromo").SetActive(true);
        TestGame.Click("/Canvas/WinPromo/bt_Close");
        Assert.False(TestGame.Shown("/Canvas/WinPromo"));
    }
}
