/*
 * Drives the main menu through Host.Play and checks that saved prefs reach GlobalData and the
 * titles, which modes and buttons open, and the shop, skills window, settings, rewarded video,
 * cross-promotion images and the D key that wipes the save. Windows are often opened with
 * "SetActive true" clicks, and results are read from the shows, the prefs file as it stands when
 * the run ends, and GlobalData.
 */
using Xunit;
using static Host;

public class MainMenuTests
{
    [Fact]
    public void Start_LoadsSavedProgressIntoTitlesBadgesAndSticker()
    {
        // Every saved key is given so each can be checked after loading. The first show has the
        // mode window open, the second the shop 0.1 seconds after it opens, when the new-content
        // sticker must be gone.
        string output = Play("MainMenu", "Coin=1234 Level=16 CurrentNewContent=13 Level3=2 Hat1=1 Pen2=1 Skills0=1 FirstPlay=1 CurrentPen=2 CurrentHand=1 CurrentExp=4.5 UpLevelExp=17",
            "click Mode_Window SetActive true", "show", "click Shop_Window SetActive true", "wait 0.1", "show");
        // OpenedLevel takes Level3=2 at index 3 and reads 1 at index 0 although no Level0 key is
        // saved.
        Assert.Equal(new[] { 1, 0, 0, 2 }, GlobalData.OpenedLevel[..4]);
        Assert.Equal((16, 1234, 13, 1, 2, 1), (GlobalData.Level, GlobalData.Coin, GlobalData.CurrentNewContent, GlobalData.FirstPlay, GlobalData.CurrentPen, GlobalData.CurrentHand));
        Assert.Equal((4.5f, 17f, 1, 1, 1), (GlobalData.CurrentExp, GlobalData.UpLevelExp, GlobalData.Hat[1], GlobalData.Pen[2], GlobalData.Skills[0]));
        string menu = Show(output, 0);
        // At level 16 Zen is unlocked, Arcade is still locked and the shop sticker shows.
        Assert.Contains("text=\"16\"", Shown(menu, "PlayerLevelTitle"));
        Assert.Contains("text=\"1234\"", Shown(menu, "MoneyTitle"));
        Assert.Null(Shown(menu, "LockZen"));
        Assert.NotNull(Shown(menu, "LockArcade"));
        Assert.NotNull(Shown(menu, "NewShopSticker"));
        Assert.Null(Shown(Show(output), "NewShopSticker"));
    }

    [Fact]
    public void Modes_OpenAtTheirLevelWithEventAndBlackPanel()
    {
        // At level 20 the Arcade click must leave no trace in the output, not even an event. Zen
        // logs its event, and 0.3 seconds later the show still starts with MainMenu and the black
        // panel is opening; the game scene loads afterwards.
        string output = Play("MainMenu", "Level=20", "click Main_Manager Buttons PlayArcade", "wait 0.5",
            "click Main_Manager Buttons PlayZen", "wait 0.3", "show", "wait 0.2");
        Assert.DoesNotContain("Arcade", output);
        Assert.Contains("Analytics event: GameMode / Play / Zen / 1", output);
        Assert.StartsWith("MainMenu", Show(output));
        Assert.Contains("anim=BlackPanelOpen", Shown(Show(output), "BlackPanel"));
        Assert.Contains("Scene loaded: Game", output);
        Assert.Equal("Zen", GlobalData.GameMode);
    }

    [Fact]
    public void Buttons_SendEventsCloseWindowsAndStartTheBoss()
    {
        // With empty prefs the three menu buttons each log a Push event. The shop, opened by hand,
        // plays Close_Shop 0.2 seconds after CloseShop and is gone 0.15 seconds later; PlayBoss
        // then loads GameBoss.
        string output = Play("MainMenu", "", "click Main_Manager Buttons Play", "click Main_Manager Buttons Skills", "click Main_Manager Buttons Shop",
            "click Shop_Window SetActive true", "click Main_Manager Buttons CloseShop", "wait 0.2", "show", "wait 0.15", "show",
            "click Main_Manager Buttons PlayBoss", "wait 0.5");
        Assert.Contains("Push / Play Button", output);
        Assert.Contains("Push / Skills Button", output);
        Assert.Contains("Push / Shop Button", output);
        Assert.Contains("anim=Close_Shop", Shown(Show(output, 0), "Shop_Window"));
        Assert.Null(Shown(Show(output, 1), "Shop_Window"));
        Assert.Contains("Scene loaded: GameBoss", output);
    }

    [Fact]
    public void Shop_RefusesBelowLevelOrPriceThenBuysAndEquips()
    {
        // Level 20 and 1200 coins: hat 3 shows its level lock, hat 2 its no-money panel, and the
        // pen click changes nothing, so the first show still reads 1200. Hat 1 then takes 1000,
        // leaving 200. BuyHat 0 and Magic_button come last: hat 0 shows and the pen window
        // replaces the hat window.
        string output = Play("MainMenu", "Level=20 Coin=1200", "click Shop_Window SetActive true", "click Skill_Window SetActive true",
            "click ShopManager BuyHat 3", "click ShopManager BuyHat 2", "click ShopManager BuyPen 1", "show",
            "click ShopManager BuyHat 1", "show", "click ShopManager BuyHat 0", "click ShopManager Buttons Magic_button", "show");
        string refused = Show(output, 0), bought = Show(output, 1), equipped = Show(output, 2);
        Assert.Contains("text=\"1200\"", Shown(refused, "MoneyTitle"));
        Assert.NotNull(Shown(refused, "PanelPriceHatLockLevel3"));
        Assert.NotNull(Shown(refused, "PanelPriceHatNoMoney2"));
        Assert.Contains("text=\"200\"", Shown(bought, "MoneyTitle"));
        Assert.Contains("image=Equip1", Shown(bought, "PanelPriceHat1"));
        Assert.Contains("audio=playing", Shown(bought, "Buy"));
        Assert.NotNull(Shown(bought, "Hat1"));
        Assert.Null(Shown(bought, "Hat0"));
        // Pref reads the file at the end of the run, so these are the values after every click,
        // BuyHat 0 included.
        Assert.Equal(("200", "1", "0"), (Pref("Coin"), Pref("Hat1"), Pref("CurrentHand")));
        Assert.Contains("audio=playing", Shown(equipped, "Button"));
        Assert.NotNull(Shown(equipped, "Hat0"));
        Assert.NotNull(Shown(equipped, "Pen_Window"));
        Assert.Null(Shown(equipped, "Had_Window"));
        Assert.Contains("image=Pen_Sprite_Button0", Shown(equipped, "Pen_Button"));
    }

    [Fact]
    public void Shop_OwnedFirstHatAndPenLeaveTheOtherPanelsRefreshed()
    {
        // Hat 1 and pen 1 are already owned at level 23 with 1000 coins. The hat panels show no
        // money for 2 and a lock for 3, and after Magic_button the pen panels show the same, with
        // pen 1 on Equip0.
        string output = Play("MainMenu", "Level=23 Coin=1000 Hat1=1 Pen1=1", "click Shop_Window SetActive true", "show",
            "click ShopManager Buttons Magic_button", "show");
        Assert.NotNull(Shown(Show(output, 0), "PanelPriceHatNoMoney2"));
        Assert.NotNull(Shown(Show(output, 0), "PanelPriceHatLockLevel3"));
        Assert.Contains("image=Equip0", Shown(Show(output), "PanelPricePen1"));
        Assert.NotNull(Shown(Show(output), "PanelPricePenNoMoney2"));
        Assert.NotNull(Shown(Show(output), "PanelPricePenLockLevel3"));
    }

    [Fact]
    public void SkillsWindow_UnlocksSkillsByLevelAndShowsExp()
    {
        // Level 27 opens the first two skills, which the window saves as Skills0=1 and Skills1=1
        // while Skills2 stays unsaved; skill 2 shows a lock with 28 as its level title.
        string output = Play("MainMenu", "Level=27 CurrentExp=4 UpLevelExp=30", "click Skill_Window SetActive true", "show");
        Assert.Equal(("1", "1", null), (Pref("Skills0"), Pref("Skills1"), Pref("Skills2")));
        Assert.Contains("image=Equip", Shown(Show(output), "PriceTitle1"));
        Assert.NotNull(Shown(Show(output), "PriceLockLevel2"));
        Assert.Contains("text=\"28\"", Shown(Show(output), "LevelTitle2"));
        // The exp slider shows CurrentExp over UpLevelExp, 4/30.
        Assert.Contains("slider=4/30", Shown(Show(output), "ExpTitle"));
    }

    [Fact]
    public void Settings_SwitchMusicAndSound()
    {
        // Music and sound are turned off before a purchase: hat 1 still takes 1000 of 5000 coins,
        // but the Buy sound stays stopped. Turning music back on plays the second object named
        // Music in the last show.
        string output = Play("MainMenu", "Level=10 Coin=5000", "click SettingManager Setting Music", "click SettingManager Setting Sound",
            "click ShopManager BuyHat 1", "show", "click SettingManager Setting Music", "show");
        Assert.Contains("image=ButtonOff0", Shown(Show(output, 0), "Music"));
        Assert.Contains("image=ButtonOff1", Shown(Show(output, 0), "Sound"));
        Assert.Contains("audio=stopped", Shown(Show(output, 0), "Buy"));
        Assert.Equal(4000, GlobalData.Coin);
        Assert.Contains("audio=playing", Show(output, 1).Split("Music (")[2]);
    }

    [Fact]
    public void RewardedVideo_PaysOnceAndTheWindowTapPaysOnceMoreAndRefreshesTheShop()
    {
        // Key V grants the video reward; pressing it twice still pays 450 only once, 100 to 550.
        // Two taps on the window pay 450 once more, 1000 in the prefs, while the window plays
        // Close_WindowVideoADS and is gone 1.1 seconds after the taps, with hat 1's price panel
        // shown.
        string output = Play("MainMenu", "Coin=100 Level=10", "click Shop_Window SetActive true", "key V", "key V", "show", "draw 0,0", "draw 0,0", "wait 0.5", "show", "wait 0.6", "show");
        Assert.Contains("text=\"550\"", Shown(Show(output, 0), "MoneyTitle"));
        Assert.Contains("anim=Close_WindowVideoADS", Shown(Show(output, 1), "WindowsVideoAds"));
        Assert.Null(Shown(Show(output, 2), "WindowsVideoAds"));
        Assert.NotNull(Shown(Show(output, 2), "PanelPriceHat1"));
        Assert.Equal("1000", Pref("Coin"));
    }

    [Fact]
    public void CrossPromotion_FillsImagesAndOpensUrl()
    {
        // After 0.1 seconds the cross-promotion images are filled, each shown by file name and
        // size; OpenUrl logs the address it was given.
        string output = Play("MainMenu", "", "wait 0.1", "click MyADS OpenUrl https://example.com/game", "show");
        Assert.Contains("image=icon0.png[100x100]", Shown(Show(output), "Ad0"));
        Assert.Contains("image=banner.png[960x540]", Shown(Show(output), "Ad4"));
        Assert.Contains("Application.OpenURL: https://example.com/game", output);
    }

    [Fact]
    public void KeyD_DeletesAllSavedData()
    {
        // In the menu, key D logs "Delete All Data" and leaves no Coin or Level key in the prefs
        // file.
        string output = Play("MainMenu", "Coin=100 Level=3", "key D");
        Assert.Contains("Delete All Data", output);
        Assert.Null(Pref("Coin"));
        Assert.Null(Pref("Level"));
    }
}
