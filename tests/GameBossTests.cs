/*
 * Plays the boss scene from the main menu and checks it through the printed shows and the objects
 * still alive after each run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class GameBossTests
{
    /// <summary>
    /// Four strokes with half a second after each; Host.Wave ends on 1.5 seconds instead.
    /// </summary>
    static readonly string[] Round = { V, "wait 0.5", Z, "wait 0.5", Minus, "wait 0.5", I, "wait 0.5" };

    [Fact]
    public void Boss_GrowsNewSignsTwiceThenDiesAndWinsTheLevel()
    {
        string output = Play("MainMenu", "FirstPlay=1", new[] { "click Main_Manager Buttons PlayBoss", "wait 0.5", "show" }.Concat(Repeat(2, Round)).Concat(new[] { "show" }).ToArray());
        // Counting "image=ImageSign" also matches ImageSign0 and the like, so it counts every sign
        // image in the show taken before any stroke.
        Assert.Equal(6, Count(Show(output, 0), "image=ImageSign"));
        Assert.Matches("Boss\\(Clone\\) \\(-7\\.[0-9]+, 1\\.99\\) sprite=Boss0 audio=playing", Show(output, 0));
        Assert.Matches("Boss\\(Clone\\) \\([0-9.]+, 3\\.", Show(output));
        // FindObjectOfType still finds the run's objects after Play returns, so these are the boss
        // values after two rounds.
        Assert.Equal((-0.15f, 1), (Object.FindObjectOfType<EnemyController>().BossMoveSpeed, Object.FindObjectOfType<SignGenerator>().BossLifeRegeneration));

        // The last show comes before Next is clicked, so that click is seen only in the prefs and
        // LastScene.
        output = Play("MainMenu", "FirstPlay=1", new[] { "click Main_Manager Buttons PlayBoss", "wait 0.5" }.Concat(Repeat(7, Round))
            .Concat(new[] { "wait 1", "show", "click GameManager Buttons Next", "wait 0.5" }).ToArray());
        Assert.NotNull(Shown(Show(output), "Win_Window"));
        Assert.Null(Shown(Show(output), "Boss(Clone)"));
        Assert.Equal(1, Count(output, "Appodeal.show: INTERSTITIAL"));
        Assert.Equal(150, GlobalData.Coin);
        Assert.Equal(new[] { 2, 1 }, GlobalData.OpenedLevel[..2]);
        Assert.Equal(("150", "2", "1"), (Pref("Coin"), Pref("Level0"), Pref("Level1")));
        Assert.Equal("SelectLevel", LastScene(output));
    }

    [Fact]
    public void Boss_StopsNearThePlayerAndStrikesEveryTwoSecondsAndIsSilentWithoutSound()
    {
        // Sound is switched off before the boss loads; across two seconds the boss line must not
        // change at all while the health parsed from "slider=N/M" drops by exactly one.
        string output = Play("MainMenu", "FirstPlay=1", "click SettingManager Setting Sound", "click Main_Manager Buttons PlayBoss", "wait 20", "show", "wait 2", "show");
        string before = Shown(Show(output, 0), "Boss(Clone)"), after = Shown(Show(output), "Boss(Clone)");
        Assert.Equal(before, after);
        Assert.Contains("audio=stopped", after);
        Assert.Equal(int.Parse(Shown(Show(output, 0), "HealthTitle").Split("slider=")[1].Split('/')[0]) - 1,
            int.Parse(Shown(Show(output), "HealthTitle").Split("slider=")[1].Split('/')[0]));
    }
}
