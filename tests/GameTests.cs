/*
 * Plays the game scene through Host.Play and checks the core play: strokes breaking signs, stroke
 * recognition, signs per level, waves and combos, enemy strikes and the shield, the first-play
 * lesson, the player's items and arm, effects, and the R, E and S keys. Results are read from the
 * printed shows, the prefs file and objects still alive after the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

public class GameTests
{
    [Fact]
    public void Drawing_BreaksThatSignOnEveryEnemyAndNoneBreaksNothing()
    {
        // A one-point draw comes first and must break nothing, leaving five signs. The second
        // show, 0.05 seconds after the V stroke, holds its line in a colour whose red value is
        // below 1, the camera shake and a damage effect. By the last show every ImageSign0 is
        // gone, five signs have become three, and the line is cleared.
        string output = Play("MainMenu --seed 2", "FirstPlay=1", ToLevel(0, "draw 1,1", "wait 0.5", "show", V, "wait 0.05", "show", "wait 0.5", "show"));
        Assert.Equal(5, Count(Show(output, 0), "image=ImageSign"));
        Assert.Matches("line=\\d+ points RGBA\\(0\\.[0-9]{3}, ", Show(output, 1));
        Assert.Contains("Main Camera (0.00, 0.00) anim=BaoomCam", Show(output, 1));
        Assert.Contains("DamageEffect0(Clone)", Show(output, 1));
        Assert.Equal((0, 3), (Count(Show(output), "image=ImageSign0"), Count(Show(output), "image=ImageSign")));
        Assert.DoesNotContain("line=", Show(output));
    }

    [Theory]
    [InlineData(V, "V")]
    [InlineData(Z, "Z")]
    [InlineData(I, "I")]
    [InlineData(Minus, "-")]
    [InlineData("draw 1,1", "none")]
    public void Chain_Points_ReadsEachSignFromTheStroke(string stroke, string sign)
    {
        // Only the stroke is played, and LineManager._type is read from the live object after the
        // run; a single point reads as "none".
        Play("MainMenu", "FirstPlay=1", ToLevel(0, stroke));
        Assert.Equal(sign, Object.FindObjectOfType<LineManager>()._type);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(3, 2)]
    [InlineData(7, 3)]
    [InlineData(11, 4)]
    public void Enemies_CarryMoreSignsFromLevelToLevel(int level, int signs)
    {
        // A prefs key "LevelN=1" opens level N so ToLevel can enter it. Each enemy is counted by
        // its Shadow line and must carry exactly the given number of signs: on level 7, three
        // enemies mean nine sign images.
        string game = Show(Play("MainMenu", "FirstPlay=1 Level" + level + "=1", ToLevel(level, "show")));
        Assert.Equal(signs * Count(game, "Shadow ("), Count(game, "image=ImageSign"));
    }

    [Fact]
    public void Wave_ClearedByOneStroke_PaysTheComboAndTheNextWaveComes()
    {
        // Seed 3 puts two enemies in the first wave, and one Z stroke clears both for a combo of
        // 2. The wave pays 40 coins and 10 exp, with RoundMoney holding the 40; 1.5 seconds after
        // the stroke the wave title reads 1/10 and new enemies stand on screen.
        string output = Play("MainMenu --seed 3", "FirstPlay=1", ToLevel(0, "show", Z, "wait 1", "show", "wait 0.5", "show"));
        Assert.Equal(2, Count(Show(output, 0), "Shadow ("));
        Assert.Contains("Combo: 2", output);
        Assert.Contains("sprite=ComboImage0", Shown(Show(output, 1), "ComboObject(Clone)"));
        Assert.Equal((40, 10f, 40), (GlobalData.Coin, GlobalData.CurrentExp, Object.FindObjectOfType<GameManager>().RoundMoney));
        Assert.Contains("slider=1/10", Shown(Show(output), "WaveTitle"));
        Assert.NotEqual(0, Count(Show(output), "Shadow ("));
    }

    [Fact]
    public void Enemies_WalkToThePlayerAndStrikeEveryTwoSecondsButNotThroughTheShield()
    {
        string output = Play("MainMenu", "FirstPlay=1", ToLevel(0, "wait 13.5", "show", "wait 2", "show", "key S", "wait 2", "show"));
        // At 13.5 seconds health is 8 of 10 and an enemy stands on either side of the player, the
        // right one flipped; two seconds later health is 6. Key S then raises the shield, and two
        // more seconds leave health at 6.
        Assert.Contains("slider=8/10", Shown(Show(output, 0), "HealthTitle"));
        Assert.Contains("Slash(Clone)", Show(output, 0));
        Assert.Matches("Enemy0\\(Clone\\) \\(-1.* order=-5 audio", Show(output, 0));
        Assert.Matches("Enemy0\\(Clone\\) \\(1.* order=-5 flipped audio", Show(output, 0));
        Assert.Contains("slider=6/10", Shown(Show(output, 1), "HealthTitle"));
        Assert.NotNull(Shown(Show(output), "Shield"));
        Assert.Contains("slider=6/10", Shown(Show(output), "HealthTitle"));
        // The enemy read after the run stands within 2 units of the player.
        Assert.True(Vector2.Distance(Object.FindObjectOfType<EnemyController>().transform.position, GameObject.FindWithTag("Player").transform.position) < 2);
    }

    [Fact]
    public void Learning_WaitsForAVThenCloseLearningLetsTheGameRun()
    {
        // The game scene is loaded directly with empty prefs, so FirstPlay is unset and the lesson
        // runs. Its enemy stands at (-4.40, 0.00) with one ImageSign0; a V stroke removes it, and
        // CloseLearning closes the window, saves FirstPlay=1 and leaves the game unpaused.
        string output = Play("Game", "", "wait 2", "show", V, "wait 0.5", "show", "click Learning CloseLearning", "show");
        Assert.NotNull(Shown(Show(output, 0), "LearningWindow"));
        Assert.Contains("(-4.40, 0.00)", Shown(Show(output, 0), "LearningEnemy(Clone)"));
        Assert.Equal(1, Count(Show(output, 0), "image=ImageSign0"));
        Assert.Null(Shown(Show(output, 1), "LearningEnemy(Clone)"));
        Assert.Null(Shown(Show(output), "LearningWindow"));
        Assert.Equal("1", Pref("FirstPlay"));
        Assert.False(Object.FindObjectOfType<GameManager>().OnPause);
    }

    [Fact]
    public void Player_WearsItsItemsFacesThePointerAndSwingsItsArm()
    {
        // CurrentHand=2 and CurrentPen=3 give the sprites HatSprite2 and PenSprite3. Pointing with
        // "draw 3,3" turns the right hand, which shows no rotation three seconds later; each Hit
        // swings it, to a value from -30 to -49 after pointing at 3,3 and to -29 after pointing at
        // 3,1. The player's x scale ends at -0.4.
        string output = Play("MainMenu", "FirstPlay=1 CurrentHand=2 CurrentPen=3", ToLevel(0, "draw 3,3", "show", "wait 3", "show", "click PlayerManager Hit", "show", "draw 3,1", "click PlayerManager Hit", "show"));
        Assert.Contains("sprite=HatSprite2", Shown(Show(output, 0), "Hat"));
        Assert.Contains("sprite=PenSprite3", Shown(Show(output, 0), "Pen"));
        Assert.Contains("rot=", Shown(Show(output, 0), "RightHand"));
        Assert.DoesNotContain("rot=", Shown(Show(output, 1), "RightHand"));
        Assert.Matches("rot=-[34][0-9]", Shown(Show(output, 2), "RightHand"));
        Assert.Contains("rot=-29", Shown(Show(output), "RightHand"));
        Assert.Equal(-0.4f, GameObject.FindWithTag("Player").transform.localScale.x);
    }

    [Fact]
    public void Effects_DeathEffectHidesAndIsSilentWithoutSoundAndAllGoAfterThreeSeconds()
    {
        // Sound is switched off before the level. 0.6 seconds after a V stroke the damage effect
        // sits near x -7 and an effect line reads "sprite hidden audio=stopped"; 3.1 seconds after
        // the stroke no name ending in Effect0(Clone) is left.
        string output = Play("MainMenu --seed 2", "FirstPlay=1", new[] { "click SettingManager Setting Sound" }.Concat(ToLevel(0, V, "wait 0.6", "show", "wait 2.5", "show")).ToArray());
        Assert.Contains("RGBA(0.250, 0.730, 0.470, 1.000)", output);
        Assert.Contains("DamageEffect0(Clone) (-7.", Show(output, 0));
        Assert.Contains("sprite hidden audio=stopped", Show(output, 0));
        Assert.DoesNotContain("Effect0(Clone)", Show(output));
    }

    [Fact]
    public void Keys_SpawnShakeAndShield()
    {
        // R, E and S are pressed between two shows, giving one more enemy, a camera that goes from
        // no animation to BaoomCam, and a shield.
        string output = Play("MainMenu", "FirstPlay=1", ToLevel(0, "show", "key R", "key E", "key S", "show"));
        Assert.Equal(Count(Show(output, 0), "Shadow (") + 1, Count(Show(output), "Shadow ("));
        Assert.Contains("anim=none", Shown(Show(output, 0), "Main Camera"));
        Assert.Contains("anim=BaoomCam", Shown(Show(output), "Main Camera"));
        Assert.NotNull(Shown(Show(output), "Shield"));
    }
}
