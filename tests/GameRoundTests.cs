/*
 * Plays whole rounds of the game scene through Host.Play and checks the mode rules: the mini boss,
 * boosts, losing, pause, going home, the win-window buttons, the rewarded video, the Zen timer,
 * Arcade spawning and levelling up. Each test builds a command script from Host's helpers, mostly
 * ToLevel, then reads the shows by index, the prefs file as it stands when the run ends,
 * GlobalData, and objects still alive after the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class GameRoundTests
{
    [Fact]
    public void MiniBoss_ComesAfterWaveTenAndItsDeathWinsTheLevel()
    {
        // ToLevel takes the eleven waves as its params array. After the mini boss comes, one
        // DamageMiniBoss click is shown, then sixty D presses lead to a final show that must hold
        // the win window.
        string output = Play("MainMenu", "FirstPlay=1", ToLevel(0, Repeat(11, Wave)).Concat(new[] { "wait 0.5", "show", "click GameManager DamageMiniBoss", "show" })
            .Concat(Repeat(60, new[] { "key D" })).Concat(new[] { "show" }).ToArray());
        string comes = Show(output, 0);
        Assert.NotNull(Shown(comes, "MiniBoss(Clone)"));
        Assert.NotNull(Shown(comes, "AttackMiniBoss"));
        Assert.Null(Shown(comes, "BoostButtonAll"));
        Assert.Contains("Brush=off Chain_Points=off", Shown(comes, "Brush"));
        // One DamageMiniBoss click must leave a slider reading 96 to 98 of 100 somewhere in the
        // second show.
        Assert.Matches("slider=9[678]/100", Show(output, 1));
        Assert.NotNull(Shown(Show(output), "Win_Window"));
        // Five coin drops and five exp drops are on screen when the level is won.
        Assert.Equal(5, Count(Show(output), "DropCoin(Clone)"));
        Assert.Equal(5, Count(Show(output), "DropExp(Clone)"));
        Assert.Equal(1, Count(output, "Appodeal.show: INTERSTITIAL"));
        Assert.Equal(new[] { 2, 1 }, GlobalData.OpenedLevel[..2]);
    }

    [Fact]
    public void Boosts_FreezeVoltHealAndShieldThenCoolDown()
    {
        string[] buy = { "click BuySkillManager BuySkill 0", "click BuySkillManager BuySkill 1", "click BuySkillManager BuySkill 2", "click BuySkillManager BuySkill 3" };
        // ToMap is played first so the four skills can be bought, so Skip(2) drops the copy of
        // ToMap that ToLevel puts in front. Shows are indexed 0 to 5: before any boost, one second
        // and 3.5 seconds after boost 1, right after boost 2, after boosts 3 and 0, and five
        // seconds later.
        string output = Play("MainMenu", "FirstPlay=1 Level=40 Coin=10000", ToMap.Concat(buy).Concat(ToLevel(0, "show", "click BoostManager Buttons 1", "wait 1", "show", "wait 2.5", "show",
            "click BoostManager Buttons 2", "show", "wait 13", "click BoostManager Buttons 3", "click BoostManager Buttons 0", "show", "wait 5", "show").Skip(2)).ToArray());
        Assert.Equal(4, Count(Show(output, 0), "interactable=True"));
        // While boost 1 holds there must be as many Ice lines as Shadow lines, one per enemy.
        Assert.Equal(Count(Show(output, 1), "Shadow ("), Count(Show(output, 1), "Ice ("));
        Assert.Matches("BoostButton1 .* interactable=False", Show(output, 1));
        Assert.Contains("text=\"24\"", Show(output, 1));
        Assert.Equal(0, Count(Show(output, 2), "Ice ("));
        // Right after boost 2 no enemy is left on screen.
        Assert.Equal(0, Count(Show(output, 3), "Shadow ("));
        Assert.Contains("text=\"702\"", Shown(Show(output, 3), "CoinTitle"));
        // Boosts 3 and 0 come 13 seconds after boost 2: health is full and the shield is up, and
        // five seconds later the shield is gone.
        Assert.Contains("slider=10/10", Shown(Show(output, 4), "HealthTitle"));
        Assert.NotNull(Shown(Show(output, 4), "HealthEffect(Clone)"));
        Assert.NotNull(Shown(Show(output, 4), "Shield"));
        Assert.Null(Shown(Show(output), "Shield"));
    }

    [Fact]
    public void Losing_ShowsTheLoseWindowPausesAndAsksOneInterstitial()
    {
        // Twenty-five seconds without a stroke end on the lose window; the analytics event and the
        // interstitial must each appear once in the whole output.
        string output = Play("MainMenu", "FirstPlay=1", ToLevel(0, "wait 25", "show"));
        Assert.NotNull(Shown(Show(output), "LoseWindow"));
        Assert.Contains("Brush=off", Shown(Show(output), "Brush"));
        Assert.Equal(1, Count(output, "Analytics event: Player Dead / Number Level / 0 / 1"));
        Assert.Equal(1, Count(output, "Appodeal.show: INTERSTITIAL"));
    }

    [Fact]
    public void Pause_StopsEnemiesAndDrawingUntilClosed()
    {
        // Four shows: right after opening the pause, a second later, 0.2 seconds after closing it
        // while the window still plays Close_Shop, and 0.1 seconds after that, when it is gone.
        string output = Play("MainMenu", "FirstPlay=1", ToLevel(0, "click GameManager Buttons OpenPause", "show", "wait 1", "show",
            "click GameManager Buttons ClosePause", "wait 0.2", "show", "wait 0.1", "show"));
        Assert.Contains("Brush=off", Shown(Show(output, 0), "Brush"));
        // The whole enemy line, position included, must be the same after a paused second.
        Assert.Equal(Shown(Show(output, 0), "Enemy0(Clone)"), Shown(Show(output, 1), "Enemy0(Clone)"));
        Assert.Contains("anim=Close_Shop", Shown(Show(output, 2), "Pause_Window"));
        Assert.Null(Shown(Show(output), "Pause_Window"));
        Assert.DoesNotContain("=off", Shown(Show(output), "Brush"));
    }

    [Fact]
    public void Home_SavesExpProgressAndCoinsClearsSkillsAndGoesToTheMenu()
    {
        // --seed 2 replaces Host's default seed 1. Skill 0 is bought on the map, so Skip(2) drops
        // ToLevel's ToMap; Home is clicked 1.5 seconds after one V stroke.
        string output = Play("MainMenu --seed 2", "FirstPlay=1 Level=15 Coin=500 CurrentExp=2", ToMap.Concat(new[] { "click BuySkillManager BuySkill 0" })
            .Concat(ToLevel(0, V, "wait 1.5", "click GameManager Buttons Home", "wait 0.5").Skip(2)).ToArray());
        Assert.Equal(("40", "16", "11", "0"), (Pref("Coin"), Pref("Level"), Pref("UpLevelExp"), Pref("CurrentExp")));
        Assert.Equal(("1", "0"), (Pref("Level0"), Pref("Level1")));
        // The bought skill is no longer active once the run has gone home.
        Assert.False(GlobalData.ActiveSkills[0]);
        Assert.Contains("Scene loaded: Game", output);
        Assert.Equal("MainMenu", LastScene(output));
    }

    [Theory]
    [InlineData("PlayClassic", "Restart", "Game", "NextButtonSprite0")]
    [InlineData("PlayClassic", "Next", "SelectLevel", "NextButtonSprite0")]
    [InlineData("PlayZen", "Next", "Game", "NextButtonSprite1")]
    public void WindowButtons_LoadTheSceneThatFollowsTheMode(string mode, string button, string scene, string sprite)
    {
        // Zen goes from the menu straight to the game; the other modes go through ToLevel(0) with
        // nothing after it.
        string[] toGame = mode == "PlayZen" ? new[] { "click Main_Manager Buttons PlayZen", "wait 0.5" } : ToLevel(0);
        // The win window is switched on by hand rather than won, so only its buttons are tested.
        string output = Play("MainMenu", "FirstPlay=1 Level=15", toGame.Concat(new[] { "click Win_Window SetActive true", "show", "click GameManager Buttons " + button, "wait 0.5" }).ToArray());
        Assert.Contains("image=" + sprite, Shown(Show(output), "NextButton"));
        Assert.Equal(scene, LastScene(output));
        // The last scene load must come after the first show, so the scene checked is the one the
        // button loaded, not the one that brought the game in.
        Assert.True(output.LastIndexOf("Scene loaded: ") > output.IndexOf("== "));
    }

    [Fact]
    public void RewardedVideo_PaysTheRoundMoneyOnceAndTheWindowTapAgain()
    {
        // With seed 3 one Z stroke earns 40, as the wave test checks. The first show reads 80, so
        // two RewardedVideo clicks paid the round money only once; the "draw 0,0" tap on the
        // window pays it once more, giving 120 on screen and in the prefs.
        string output = Play("MainMenu --seed 3", "FirstPlay=1", ToLevel(0, Z, "wait 1", "click GameManager RewardedVideo", "click GameManager RewardedVideo", "show", "draw 0,0", "wait 1.1", "show"));
        Assert.Contains("text=\"80\"", Shown(Show(output, 0), "CoinTitle"));
        Assert.NotNull(Shown(Show(output, 0), "WindowsVideoAds"));
        Assert.Contains("text=\"120\"", Shown(Show(output), "CoinTitle"));
        Assert.Null(Shown(Show(output), "WindowsVideoAds"));
        Assert.Equal("120", Pref("Coin"));
    }

    [Fact]
    public void Zen_TimerCountsDownButNotInPauseAndWinsAtZero()
    {
        // Shows 0 and 1 are taken 10.5 seconds in and after two paused seconds; both must read 110
        // sec., so the timer stands still in pause. Then 36 waves run the clock down while enemies
        // are cleared.
        string output = Play("MainMenu", "FirstPlay=1 Level=15", new[] { "click Main_Manager Buttons PlayZen", "wait 10.5", "show", "click GameManager Buttons OpenPause", "wait 2", "show",
            "click GameManager Buttons ClosePause", "wait 0.3" }.Concat(Repeat(36, Wave)).Concat(new[] { "show" }).ToArray());
        Assert.Contains("text=\"110 sec.\"", Show(output, 0));
        Assert.Contains("text=\"110 sec.\"", Show(output, 1));
        Assert.Null(Shown(Show(output, 0), "WaveTitle"));
        // The final time may print as 0 or -0.
        Assert.Matches("text=\"-?0 sec.\"", Show(output));
        Assert.NotNull(Shown(Show(output), "Win_Window"));
    }

    [Fact]
    public void Arcade_HidesBoostsAndSendsOneEnemyASecond()
    {
        // Level=25 is saved before Arcade is picked. Between the two shows 3.1 seconds pass, and
        // exactly three more enemies, counted by Shadow lines, must appear.
        string output = Play("MainMenu", "FirstPlay=1 Level=25", "click Main_Manager Buttons PlayArcade", "wait 0.45", "show", "wait 3.1", "show");
        Assert.Null(Shown(Show(output), "BoostButtonAll"));
        Assert.Equal(Count(Show(output, 0), "Shadow (") + 3, Count(Show(output), "Shadow ("));
        int enemies = Count(Show(output), "Shadow ("), signs = Count(Show(output), "image=ImageSign");
        // The sign count must lie between the enemy count and three times it.
        Assert.InRange(signs, enemies, 3 * enemies);
    }

    [Fact]
    public void Exp_PastTheThresholdRaisesTheLevelAndFlagsNewContent()
    {
        // Level 9 with 9 exp and seed 2: one V stroke must raise the level to 10 with a threshold
        // of 11, set newShopContent and save CurrentNewContent as 10; the exp slider may read 0 or
        // 5 of 11.
        string output = Play("MainMenu --seed 2", "FirstPlay=1 Level=9 CurrentExp=9", ToLevel(0, V, "wait 1.5", "show"));
        Assert.Contains("text=\"10\"", Shown(Show(output), "LevelTitle"));
        Assert.Matches("slider=[05]/11", Shown(Show(output), "ExpSlider"));
        Assert.NotNull(Shown(Show(output), "LevelUpEffect(Clone)"));
        Assert.Equal((10, 11f, true), (GlobalData.Level, GlobalData.UpLevelExp, GlobalData.newShopContent));
        Assert.Equal("10", Pref("CurrentNewContent"));
    }
}
