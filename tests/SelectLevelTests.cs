/*
 * Each test passes Play a start scene, a space-separated list of stored key=value pairs and a
 * command script, which is ToMap followed by clicks, waits, scrolls and "show" steps. It then
 * picks snapshots out of the text output with Show and checks single objects in them with Shown
 * and Count. Some tests also check GlobalData and stored values through Pref afterwards.
 */
using System.Linq;
using Xunit;
using static Host;

public class SelectLevelTests
{
    [Fact]
    public void LevelMap_ShowsDoorStatesIntroAndKeepsTheTowerWhereItWasScrolled()
    {
        // The first "show" comes half a second in, during the intro. The second comes after the
        // wait and the scroll of -5. The last comes after leaving the map through LoadLevel 66 and
        // coming back with PlayClassic, and its Tower must still sit at the scrolled (0.00,
        // -9.00).
        string output = Play("MainMenu", "Level0=2 Level1=2 Level2=2 Level3=2 Level4=2 Level5=1", ToMap.Concat(new[] { "wait 0.5", "show", "wait 9", "scroll -5", "show",
            "click DoorManager LoadLevel 66", "wait 0.5", "click Main_Manager Buttons PlayClassic", "wait 0.5", "show" }).ToArray());
        string intro = Show(output, 0), map = Show(output, 1);
        Assert.Contains("anim=ScensFirsAnimations", Shown(intro, "Scenaries"));
        Assert.Null(Shown(intro, "HomeButton"));
        Assert.Null(Shown(map, "Scenaries"));
        Assert.NotNull(Shown(map, "HomeButton"));
        Assert.Contains("size=171.5x147.8 image=OpenedDoor4", Shown(map, "Door4"));
        // With Level5=1, the closed door's alpha must fall between 0.5 and 0.9, so the regex
        // accepts any digit from 5 to 9 after "0.".
        Assert.Matches("image=CloseDoor5 color=RGBA\\(1.000, 1.000, 1.000, 0.[5-9]", Shown(map, "Door5"));
        Assert.Contains("image=CloseDoor6 BackLight=off", Shown(map, "Door6"));
        // Sixteen objects whose names start with "Lock (" must be in the map snapshot.
        Assert.Equal(16, Count(map, "Lock ("));
        Assert.Contains("(0.00, -9.00)", Shown(map, "Tower"));
        Assert.Contains("(0.00, 11.10)", Shown(map, "Bg1"));
        Assert.Contains("(0.00, 9.35)", Shown(map, "Big2"));
        Assert.Contains("(0.00, -9.00)", Shown(Show(output), "Tower"));
    }

    [Fact]
    public void LevelMap_AllLevelsDone_ShowsTheFlagAndTheEndGame()
    {
        // Builds Level0=2 through Level21=2, which is 22 entries, so Door21 is the last door and
        // is expected to show no size.
        string doors = string.Join(" ", Enumerable.Range(0, 22).Select(i => "Level" + i + "=2"));
        string map = Show(Play("MainMenu", "FirstPlay=1 " + doors, ToMap.Concat(new[] { "show" }).ToArray()));
        Assert.NotNull(Shown(map, "FlagWin"));
        Assert.NotNull(Shown(map, "ObjectWin"));
        Assert.Contains("anim=PlayerEndGame", Shown(map, "Player"));
        Assert.DoesNotContain("size=", Shown(map, "Door21"));
    }

    [Fact]
    public void LoadLevel_OpensSkillsThenPlaysTheChosenLevel()
    {
        string output = Play("MainMenu", "FirstPlay=1 Level=15 Coin=600 Level0=2 Level1=2 Level2=2 Level3=1", ToMap.Concat(new[] {
            "click DoorManager LoadLevel 8", "show", "click DoorManager LoadLevel 3", "click DoorManager LoadLevel 77", "wait 0.5", "show",
            "click DoorManager LoadLevel 2", "click BuySkillManager BuySkill 0", "click DoorManager LoadLevel 88", "wait 0.3", "show", "wait 0.2" }).ToArray());
        // LoadLevel 8 and LoadLevel 77 leave Skills hidden, while LoadLevel 3 is the step expected
        // to log the analytics event with stage 3.
        Assert.Null(Shown(Show(output, 0), "Skills"));
        Assert.Contains("Analytics event: Play / Stage / 3 / 1", output);
        Assert.Null(Shown(Show(output, 1), "Skills"));
        Assert.Contains("anim=BlackPanelOpen", Shown(Show(output, 2), "BlackPanel"));
        Assert.Contains("Scene loaded: Game", output);
        // LevelGame must end as 2, from the LoadLevel 2 click. Coin falls from 600 to 100 after
        // BuySkill 0.
        Assert.Equal(2, GlobalData.LevelGame);
        Assert.Equal("100", Pref("Coin"));
    }

    [Fact]
    public void LoadLevel_BossLevelsStartTheBossAndHomeClearsSkills()
    {
        string output = Play("MainMenu", "FirstPlay=1 Level=15 Coin=600 Level5=1", ToMap.Concat(new[] { "click DoorManager LoadLevel 5", "wait 0.5" }).ToArray());
        Assert.Contains("Scene loaded: GameBoss", output);
        Assert.Equal(5, GlobalData.LevelGame);
        output = Play("MainMenu", "FirstPlay=1 Level=15 Coin=600", ToMap.Concat(new[] { "click BuySkillManager BuySkill 0", "click DoorManager LoadLevel 66", "wait 0.5" }).ToArray());
        // One MainMenu load comes from the start and the second comes from LoadLevel 66, after
        // which skill 0 must be off again.
        Assert.Equal(2, Count(output, "Scene loaded: MainMenu"));
        Assert.False(GlobalData.ActiveSkills[0]);
    }

    [Fact]
    public void BuySkill_NeedsLevelAndPriceAndShowsThePanels()
    {
        string output = Play("MainMenu", "FirstPlay=1 Level=27 Coin=1900 CurrentExp=12 UpLevelExp=14.6", ToMap.Concat(new[] { "click BuySkillManager BuySkill 2",
            "click BuySkillManager BuySkill 0", "click BuySkillManager BuySkill 0", "click BuySkillManager BuySkill 1", "click Skills SetActive true", "show" }).ToArray());
        string skills = Show(output);
        Assert.Equal(new[] { true, false, false, false }, GlobalData.ActiveSkills);
        // 1900 minus 1400 is 500, the same drop as the 600 to 100 in the LoadLevel test.
        Assert.Equal(1400, GlobalData.Coin);
        Assert.Equal(("1", "1", null), (Pref("Skills0"), Pref("Skills1"), Pref("Skills2")));
        Assert.Contains("audio=playing", Shown(skills, "Buy"));
        Assert.Contains("image=Equip1", Shown(skills, "PriceTitle0"));
        Assert.NotNull(Shown(skills, "PriceNoMoney1"));
        Assert.NotNull(Shown(skills, "PriceLockLevel2"));
        Assert.Contains("slider=12/14.6", Shown(skills, "ExpTitle"));
        // With Level=27 stored, LevelTitle2 must read 28.
        Assert.Contains("text=\"28\"", Shown(skills, "LevelTitle2"));
        Assert.Contains("text=\"1400\"", Shown(skills, "MoneyTitle"));
    }

    [Fact]
    public void RewardedVideo_PaysOnceAndTheWindowTapPaysAgain()
    {
        string output = Play("MainMenu", "FirstPlay=1 Coin=100", ToMap.Concat(new[] { "click DoorManager RewardedVideo", "click DoorManager RewardedVideo", "show",
            "draw 0,0", "wait 1.1", "show" }).ToArray());
        // Two RewardedVideo clicks raise Coin from 100 to only 550, which is one payment of 450. A
        // tap at 0,0 followed by 1.1 seconds adds another 450, reaching 1000 and closing
        // WindowsVideoAds.
        Assert.Contains("text=\"550\"", Shown(Show(output, 0), "MoneyTitle"));
        Assert.NotNull(Shown(Show(output, 0), "WindowsVideoAds"));
        Assert.Contains("text=\"1000\"", Shown(Show(output, 1), "MoneyTitle"));
        Assert.Null(Shown(Show(output, 1), "WindowsVideoAds"));
        Assert.Equal("1000", Pref("Coin"));
    }
}
