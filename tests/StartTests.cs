// The start in the system language, the player's name, the trial lock.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game through TestGame.Start on a clean engine and checks the outcome only
/// through the scene's objects and PlayerPrefs.
/// </summary>
public class StartTests
{
    const string MM = "/Canvas/MainMenu";

    [Theory]
    [InlineData("en_US.UTF-8", "Player's Name")]
    [InlineData("pt_BR.UTF-8", "Nome do Jogador")]
    [InlineData("es_ES.UTF-8", "Nombre del jugador")]
    public void StartShowsTheMenuInTheSystemLanguageWithTheKiteCountAndTheNamePrompt(string culture, string nameLabel)
    {
        // LC_ALL is restored in finally so one case's culture cannot reach later tests; the
        // assertions run after the restore, so the label must already be laid out when Start
        // returns.
        string saved = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", culture);
        try { TestGame.Start(); }
        finally { Environment.SetEnvironmentVariable("LC_ALL", saved); }

        Assert.Equal(nameLabel, TestGame.Text("/Canvas/Options/txt_Name"));
        // With no saved inventory the count reads one unlocked kite out of 368.
        Assert.Equal("1/368", TestGame.Text(MM + "/KiteSelect/totalKitesIcon/txt_UnlockedKites"));
        Assert.True(TestGame.Shown(MM + "/EnterName"));
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndANameIsSavedThenTheTutorialStarts()
    {
        TestGame.Start();
        // Nothing but a space follows the field's path, so the typed name is blank and the Ok
        // click must leave optionsValues unwritten and the prompt open.
        Commands.Execute("type " + MM + "/EnterName/playerName ");
        TestGame.Click(MM + "/EnterName/bt_Ok");
        Assert.False(PlayerPrefs.HasKey("optionsValues"));
        Assert.True(TestGame.Shown(MM + "/EnterName"));

        Commands.Execute("type " + MM + "/EnterName/playerName Ana");
        TestGame.Click(MM + "/EnterName/bt_Ok");
        // optionsValues keeps the name and a flag joined by '£'; WebServerTests.Player writes the
        // same form to skip this prompt.
        Assert.Equal("Ana£False", PlayerPrefs.GetString("optionsValues"));
        Assert.False(TestGame.Shown(MM + "/EnterName"));
        Assert.True(TestGame.Shown("/_playerKite"));
        Assert.True(TestGame.Shown("/Canvas/GamePlay"));
    }

    [Fact]
    public void APlayerUpdatedFrom10SeesTheUpdatePanelOnce()
    {
        // A saved firstTime of "True" stands for a player updated from the older version.
        TestGame.Start(prefs: () => PlayerPrefs.SetString("firstTime", "True"));
        Assert.True(TestGame.Shown("/Canvas/PromoVersion"));
        Assert.StartsWith("Thank you for updating", TestGame.Text("/Canvas/PromoVersion/Panel/Txt"));
        TestGame.Click("/Canvas/PromoVersion/bt_Close");
        Assert.False(TestGame.Shown("/Canvas/PromoVersion"));

        // Reloading the scene proves the panel shows once, not at every load.
        Engine.LoadScene("Game");
        Engine.Run(0.5f);
        Assert.False(TestGame.Shown("/Canvas/PromoVersion"));
    }

    [Theory]
    [InlineData(21, true)]
    [InlineData(20, false)]
    public void TheTrialLocksTheGameAfterTwentyDays(int daysAgo, bool locked)
    {
        // installedDate is saved with DateTime.ToString in the current culture; 21 days back locks
        // and 20 does not, so the limit lies between them.
        TestGame.Start(prefs: () => PlayerPrefs.SetString("installedDate", DateTime.Now.AddDays(-daysAgo).ToString()));

        Assert.Equal(locked, TestGame.Shown("/Canvas/LockPanel"));
        // Click returns whether the button ran its handler, so a locked game refuses Play.
        Assert.Equal(!locked, TestGame.Click(MM + "/MainButtons/bt_Play"));
    }
}
