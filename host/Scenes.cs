// The host's part of Unity's scene files: builds each scene's objects in code from the project's classes, with
// every field that their code reads. Art is a blank placeholder sprite named after its field and index.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene in code and fills the public fields of the project's components
/// with everything their code reads: children, sprites, sounds and prefabs. Register maps each
/// scene name to a builder. The builders share small helpers that name, place and activate objects
/// and attach one component at a time. Shared things such as effects, enemies and drops are built
/// as ordinary objects and then handed to Engine.MakePrefab, and the resulting prefab is stored in
/// a field. Game and GameBoss use one builder, and the flag decides BossMode and whether a boss
/// prefab exists.
/// </summary>
static class Scenes
{
    internal static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["SelectLevel"] = SelectLevel;
        // The two scenes differ only by this flag: BossMode is set and a Boss prefab is added.
        Engine.scenes["Game"] = () => Game(false);
        Engine.scenes["GameBoss"] = () => Game(true);
    }

    //=================Helpers=================
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition, so x and y are offsets from the parent, or world
        // coordinates when there is no parent.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Objects are built active and switched off last when asked, so the caller gets parent and
        // position in either case.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Gives the component itself, so one call makes a named object and its component, e.g.
    /// Add&lt;Text&gt;("Title", panel.transform).
    /// </summary>
    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) where T : Component, new() =>
        Go(name, parent, x, y, active).AddComponent<T>();

    /// <summary>
    /// Placeholder names join the field and the index: Art("Hat", 2) is Hat2, and Arts("Equip", 2)
    /// gives Equip0 and Equip1.
    /// </summary>
    static Sprite Art(string field, int index = 0) => new Sprite(field + index);
    static Sprite[] Arts(string field, int count) => Enumerable.Range(0, count).Select(i => Art(field, i)).ToArray();
    /// <summary>
    /// Calls make once for each index from 0 to count-1, in order, so names and positions can be
    /// worked out from i.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    // An Image with a child Text (a price panel, a boost button).
    static GameObject Panel(string name, Transform parent, float x, float y, string title = "")
    {
        GameObject panel = Add<Image>(name, parent, x, y).gameObject;
        // The title becomes child 0 of the panel, which the boost buttons rely on when they hide
        // it through GetChild(0).
        Add<Text>("Title", panel.transform).text = title;
        return panel;
    }

    static GameObject Window(string name, Transform parent)
    {
        // Windows start inactive and carry an Animator; they appear only after something calls
        // SetActive(true) on them.
        GameObject window = Go(name, parent, 0, 0, false);
        window.AddComponent<Animator>();
        return window;
    }

    static Slider Bar(string name, Transform parent, float x, float y, float max, bool active = true)
    {
        Slider slider = Add<Slider>(name, parent, x, y, active);
        slider.maxValue = max;
        // Assumes the transform of an object with an Image is a RectTransform; this cast throws if
        // it is not.
        slider.fillRect = (RectTransform)Add<Image>("Fill", slider.transform).transform;
        return slider;
    }

    static AudioSource Sound(string name, Transform parent) => Add<AudioSource>(name, parent);

    static AudioManager Audio()
    {
        AudioManager am = Add<AudioManager>("AudioManager");
        // ButtonPlaySound finds sounds by object name, so "Button" and "Buy" are the names callers
        // must pass.
        am.Sounds = new[] { Sound("Button", am.transform), Sound("Buy", am.transform) };
        // AudioManager.Update starts or stops this source every frame to follow GlobalData.Music.
        am.Music = Sound("Music", am.transform);
        return am;
    }

    static GameObject VideoWindow(Transform parent)
    {
        // Built the same way in all three scenes: hidden, with an Image, an AudioSource and the
        // VideoADS_Button component.
        GameObject window = Window("WindowsVideoAds", parent);
        window.AddComponent<Image>();
        window.AddComponent<AudioSource>();
        window.AddComponent<VideoADS_Button>();
        return window;
    }

    // A hat and a pen for each item, on a player preview.
    static void Wardrobe(Transform parent, out GameObject[] hats, out GameObject[] pens)
    {
        // The preview player sits one unit up under the parent window. Hats go one unit above the
        // player and pens one unit to its right.
        Transform player = Go("Player", parent, 0, 1).transform;
        hats = Many(4, i => Add<Image>("Hat" + i, player, 0, 1).gameObject);
        pens = Many(4, i => Add<Image>("Pen" + i, player, 1, 0).gameObject);
        for (int i = 0; i < 4; i++)
        {
            // Item i wears sprite Hat{i} or Pen{i}, so the hat at index 2 shows Hat2.
            hats[i].GetComponent<Image>().sprite = Art("Hat", i);
            pens[i].GetComponent<Image>().sprite = Art("Pen", i);
        }
    }

    static GameObject Prefab(GameObject go) => Engine.MakePrefab(go);

    static GameObject Effect(string name, bool death = false, float time = 0)
    {
        // TimeDestroy and DeathEffect are set here; effects made without arguments keep false and
        // 0.
        DestroyObj effect = Add<DestroyObj>(name);
        effect.DeathEffect = death;
        effect.TimeDestroy = time;
        effect.gameObject.AddComponent<SpriteRenderer>().sprite = Art(name);
        // playing is set directly, so the source counts as playing from the start with no Play
        // call. isPlaying still needs the source enabled and active.
        if (death) effect.gameObject.AddComponent<AudioSource>().playing = true;
        // Callers store the prefab this returns, not the object that was built.
        return Prefab(effect.gameObject);
    }

    //=================MainMenu=================
    static void MainMenu()
    {
        Transform canvas = Go("Canvas").transform;
        Main_Manager main = Add<Main_Manager>("Main_Manager");
        main.Main_Window = Go("Main_Window", canvas);
        Transform mainWindow = main.Main_Window.transform;
        main.PlayerLevelTitle = Add<Text>("PlayerLevelTitle", mainWindow, -6, 4);
        main.NewShopSticker = Add<Image>("NewShopSticker", mainWindow, 3, -3, false).gameObject;
        main.NewSkillsSticker = Add<Image>("NewSkillsSticker", mainWindow, 5, -3, false).gameObject;
        main.VideoButton = Add<Button>("VideoButton", mainWindow, 6, 3).gameObject;
        main.Shop_Window = Window("Shop_Window", canvas);
        main.Skill_Window = Window("Skill_Window", canvas);
        main.Mode_Window = Window("Mode_Window", canvas);
        // Index 0 is the Zen lock and index 1 the Arcade lock, two units below it.
        main.LockMode = new[] { Add<Image>("LockZen", main.Mode_Window.transform, 0, 0).gameObject, Add<Image>("LockArcade", main.Mode_Window.transform, 0, -2).gameObject };
        // Three texts share the name MoneyTitle, one for each window in this order: main, shop,
        // skills. Only their index tells them apart.
        main.Money = new[] { mainWindow, main.Shop_Window.transform, main.Skill_Window.transform }.Select(w => Add<Text>("MoneyTitle", w, 6, 4)).ToArray();
        main.BlackPanel = Add<Animator>("BlackPanel", canvas);
        main.WindowsVideoAds = VideoWindow(canvas);

        SettingManager setting = Add<SettingManager>("SettingManager", mainWindow, -6, -4);
        setting.Music = Add<Image>("Music", setting.transform, 0, 0).gameObject;
        setting.Sound = Add<Image>("Sound", setting.transform, 1, 0).gameObject;
        // Two sprites for each state: ButtonOn0, ButtonOn1, ButtonOff0 and ButtonOff1.
        setting.ButtonOn = Arts("ButtonOn", 2);
        setting.ButtonOff = Arts("ButtonOff", 2);

        AudioManager am = Audio();

        MyADS ads = Add<MyADS>("MyADS", mainWindow, 0, -4);
        string folder = Path.Combine(AppContext.BaseDirectory, "ads");
        // The five URLs are file: URLs into an ads folder beside the host binary. WWW reads them
        // from disk and logs a missing file instead of throwing. There are four icons and a
        // banner, one for each of the five Ad images.
        ads.wwwIcon = new[] { "icon0.png", "icon1.png", "icon2.png", "icon3.png", "banner.png" }.Select(f => new Uri(Path.Combine(folder, f)).AbsoluteUri).ToArray();
        ads.sprite = Many(5, i => Add<Image>("Ad" + i, ads.transform, i, 0));

        // The shop and the skills window share one object that stays active
        GameObject managers = Go("ShopManager");
        ShopManager shop = managers.AddComponent<ShopManager>();
        SkillManager skills = managers.AddComponent<SkillManager>();
        Transform shopWindow = main.Shop_Window.transform;
        shop.Had_Window = Go("Had_Window", shopWindow);
        // The hat page starts visible and the pen page hidden.
        shop.Pen_Window = Go("Pen_Window", shopWindow, 0, 0, false);
        shop.Had_Button = Add<Image>("Had_Button", shopWindow, -2, 4);
        shop.Pen_Button = Add<Image>("Pen_Button", shopWindow, 2, 4);
        shop.Had_Sprite_Button = Arts("Had_Sprite_Button", 2);
        shop.Pen_Sprite_Button = Arts("Pen_Sprite_Button", 2);
        shop.Equip = Arts("Equip", 2);
        shop.am = am;
        // The out arguments fill the shop's arrays directly.
        Wardrobe(shopWindow, out shop.Accessories, out shop.Pen);
        Transform hatWindow = shop.Had_Window.transform, penWindow = shop.Pen_Window.transform;
        // Four hat panels at x = 2i - 3, that is -3, -1, 1 and 3, titled with their prices; item 0
        // costs 0.
        shop.PanelPriceHat = Many(4, i => Panel("PanelPriceHat" + i, hatWindow, 2 * i - 3, -1, new[] { "0", "1000", "2000", "4500" }[i]));
        // Lock and no-money overlays exist only for items 1 to 3. That is why the names use i + 1
        // and x = 2i - 1 puts each overlay over panels 1 to 3.
        shop.PanelPriceHatLockLevel = Many(3, i => Add<Image>("PanelPriceHatLockLevel" + (i + 1), hatWindow, 2 * i - 1, -1, false).gameObject);
        shop.PanelPriceHatNoMoney = Many(3, i => Add<Image>("PanelPriceHatNoMoney" + (i + 1), hatWindow, 2 * i - 1, -1, false).gameObject);
        shop.PanelPricePen = Many(4, i => Panel("PanelPricePen" + i, penWindow, 2 * i - 3, -1, new[] { "0", "1300", "2400", "9000" }[i]));
        shop.PanelPricePenLockLevel = Many(3, i => Add<Image>("PanelPricePenLockLevel" + (i + 1), penWindow, 2 * i - 1, -1, false).gameObject);
        shop.PanelPricePenNoMoney = Many(3, i => Add<Image>("PanelPricePenNoMoney" + (i + 1), penWindow, 2 * i - 1, -1, false).gameObject);

        Transform skillWindow = main.Skill_Window.transform;
        // In this scene the skill price panels have empty titles, and all four get a lock overlay.
        skills.PriceTitle = Many(4, i => Panel("PriceTitle" + i, skillWindow, 2 * i - 3, -1));
        skills.PriceLockLevel = Many(4, i => Add<Image>("PriceLockLevel" + i, skillWindow, 2 * i - 3, -1, false).gameObject);
        skills.LevelTitle = Many(3, i => Add<Text>("LevelTitle" + i, skillWindow, 2 * i - 2, 3));
        // An experience bar with a maximum of 10.
        skills.ExpTitle = Bar("ExpTitle", skillWindow, 0, 2, 10);
        // Only one Equip sprite here, Equip1, while the shop and BuySkillManager hold two.
        skills.Equip = Art("Equip", 1);
        Wardrobe(skillWindow, out skills.Had, out skills.Pen);
    }

    //=================SelectLevel=================
    static void SelectLevel()
    {
        Transform canvas = Go("Canvas").transform;
        DoorManager doors = Add<DoorManager>("DoorManager");
        doors.Tower = Go("Tower", canvas, 0, -4).transform;
        // The 22 doors zigzag up the tower: even doors at x -2, odd doors at x 2, each 3 units
        // higher. Door21 is at y 63, below the win flag at 66.
        doors.Doors = Many(22, i =>
        {
            GameObject door = Add<Image>("Door" + i, doors.Tower, i % 2 == 0 ? -2 : 2, 3 * i).gameObject;
            Add<Image>("Lock", door.transform).sprite = Art("Lock");
            // BackLight is added disabled, so a door does not pulse until something enables it.
            door.AddComponent<BackLight>().enabled = false;
            return door;
        });
        // One open sprite and one closed sprite for each door index.
        doors.OpenedDoor = Arts("OpenedDoor", 22);
        doors.CloseDoor = Arts("CloseDoor", 22);
        doors.BlackPlanel = Add<Animator>("BlackPanel", canvas);
        // The scenery object starts inactive and its Animator disabled.
        doors.ScenariesObj = Go("Scenaries", canvas, 0, 0, false);
        doors.Scenaries = doors.ScenariesObj.AddComponent<Animator>();
        doors.Scenaries.enabled = false;
        doors.FlagWin = Add<Image>("FlagWin", doors.Tower, 0, 66, false).gameObject;
        doors.ObjectWin = Add<Image>("ObjectWin", doors.Tower, 1, 66, false).gameObject;
        doors.HomeButton = Add<Button>("HomeButton", canvas, -6, 4).gameObject;
        doors.Skills = Window("Skills", canvas);
        doors.Player = Add<Animator>("Player", doors.Tower, 0, 0).gameObject;
        doors.VideoHandButton = Add<Button>("VideoHandButton", canvas, 6, -4).gameObject;
        doors.WindowsVideoAds = VideoWindow(canvas);

        // The Tower holds the ScrollManager and is also its ContentScroll, so the host's scroll
        // command moves the tower and every door on it.
        ScrollManager scroll = doors.Tower.gameObject.AddComponent<ScrollManager>();
        // Both backgrounds are root objects at the same height, outside the tower.
        scroll.Bg1 = Add<SpriteRenderer>("Bg1", null, 0, 12.6f).gameObject;
        scroll.Big2 = Add<SpriteRenderer>("Big2", null, 0, 12.6f).gameObject;
        scroll.ContentScroll = doors.Tower.gameObject;

        BuySkillManager buy = Add<BuySkillManager>("BuySkillManager");
        Transform skills = doors.Skills.transform;
        // Here every skill has a price and every skill has its own no-money overlay.
        buy.PriceTitle = Many(4, i => Panel("PriceTitle" + i, skills, 2 * i - 3, -1, new[] { "500", "1500", "2300", "5000" }[i]));
        buy.PriceLockLevel = Many(4, i => Add<Image>("PriceLockLevel" + i, skills, 2 * i - 3, -1, false).gameObject);
        buy.PriceNoMoney = Many(4, i => Add<Image>("PriceNoMoney" + i, skills, 2 * i - 3, -1, false).gameObject);
        buy.LevelTitle = Many(3, i => Add<Text>("LevelTitle" + i, skills, 2 * i - 2, 3));
        buy.MoneyTitle = Add<Text>("MoneyTitle", canvas, 6, 4);
        buy.ExpTitle = Bar("ExpTitle", skills, 0, 2, 10);
        buy.Equip = Arts("Equip", 2);
        // This scene builds its own AudioManager, as MainMenu does.
        buy.am = Audio();
        Wardrobe(skills, out buy.Had, out buy.Pen);
    }

    //=================Game and GameBoss=================
    static GameObject Enemy(string name, GameObject slash, GameObject[] damage, bool learning = false, int regeneration = 0)
    {
        SpriteRenderer body = Add<SpriteRenderer>(name);
        body.sprite = Art(name);
        GameObject enemy = body.gameObject;
        // A canvas 1.5 units above the body holds the Signs layout group.
        GameObject canvas = Add<Canvas>("Canvas", enemy.transform, 0, 1.5f).gameObject;
        Add<HorizontalLayoutGroup>("Signs", canvas.transform);
        Add<SpriteRenderer>("Shadow", enemy.transform, 0, -1).sprite = Art(name + "Shadow");
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<AudioSource>();
        EnemyController controller = enemy.AddComponent<EnemyController>();
        controller._slash = slash;
        controller.Ice = Add<SpriteRenderer>("Ice", enemy.transform, 0, 0, false).gameObject;
        SignGenerator signs = enemy.AddComponent<SignGenerator>();
        // SignCount starts as four zeros, the same length as the four sign sprites.
        signs.SignCount = new int[4];
        signs.ImageSign = Arts("ImageSign", 4);
        signs.DamageEffect = damage;
        signs.LearningEnemy = learning;
        signs.BossLifeRegeneration = regeneration;
        // Every enemy becomes a prefab, and the slash and damage effects it refers to are prefabs
        // as well.
        return Prefab(enemy);
    }

    static GameObject Drop(string name, bool coin)
    {
        DropCoin drop = Add<DropCoin>(name);
        drop.Coin = coin;
        // A coin ends at (-7, 4.5), where CoinTitle sits in Game, and experience ends at (-4,
        // 4.5). The boss targets are the same points mirrored to x 7 and 4.
        drop._endPosition = coin ? new Vector2(-7, 4.5f) : new Vector2(-4, 4.5f);
        drop._endBossPosition = coin ? new Vector2(7, 4.5f) : new Vector2(4, 4.5f);
        drop.smooth = 3;
        drop.gameObject.AddComponent<Animator>();
        drop.gameObject.AddComponent<SpriteRenderer>().sprite = Art(name);
        return Prefab(drop.gameObject);
    }

    static void Game(bool boss)
    {
        GameObject camera = Add<Camera>("Main Camera").gameObject;
        // Camera.main looks up this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Animator>();
        Transform canvas = Go("Canvas").transform;
        GameManager gm = Add<GameManager>("GameManager");
        gm.BossMode = boss;
        // Starting health is 10, the same as the maximum of the HealthTitle bar.
        gm.PlayerHealth = 10;

        PlayerManager player = Add<PlayerManager>("Player", null, 0, -0.5f);
        player.gameObject.tag = "Player";
        player.gm = gm;
        player.HatSprite = Arts("HatSprite", 4);
        player.PenSprite = Arts("PenSprite", 4);
        player.Hat = Add<SpriteRenderer>("Hat", player.transform, 0, 1);
        player.RightHand = Go("RightHand", player.transform, 0.5f, 0.3f);
        player.Pen = Add<SpriteRenderer>("Pen", player.RightHand.transform, 0.5f, 0);
        // A hidden shield on the player; BoostManager gets the same object later.
        gm.shield = Add<SpriteRenderer>("Shield", player.transform, 0, 0, false).gameObject;

        Brush brush = Add<Brush>("Brush");
        brush._lineMaterial = new Material { name = "LineMaterial" };
        Chain_Points points = brush.gameObject.AddComponent<Chain_Points>();
        points._gm = gm;
        // GameManager, Brush and Chain_Points refer to one another, so all three links are set.
        gm._brush = brush;
        gm._cPoint = points;

        string[] rows = { "up", "up", "center", "center", "Down", "Down" };
        // Six spawn points: even i at x -8 and odd i at x 8, with y = 2 - 2(i/2) giving 2, 2, 0,
        // 0, -2, -2, named by row.
        gm.Spawns = Many(6, i => Go(rows[i], null, i % 2 == 0 ? -8 : 8, 2 - 2 * (i / 2)).transform);
        gm.DamageEffect = Many(4, i => Effect("DamageEffect" + i, true, 0.5f));
        // One Slash prefab is shared by every enemy and by the mini boss.
        GameObject slash = Effect("Slash");
        gm.Enemy = new[] { Enemy("Enemy0", slash, gm.DamageEffect), Enemy("Enemy1", slash, gm.DamageEffect) };
        gm.LearningEnemy = Enemy("LearningEnemy", slash, gm.DamageEffect, learning: true);
        if (boss)
        {
            gm.BossEnemy = Enemy("Boss", slash, gm.DamageEffect, regeneration: 2);
            // Only the boss gets a move speed, and it is negative.
            gm.BossEnemy.GetComponent<EnemyController>().BossMoveSpeed = -0.05f;
        }
        // Starts hidden, as a root object with a particle system.
        gm.MagicTouch = Go("MagicTouch", null, 0, 0, false);
        gm.MagicTouch.AddComponent<ParticleSystem>();
        gm.BlackPanel = Add<Animator>("BlackPanel", canvas);
        gm._voltEffect = Effect("VoltEffect");
        gm._frostVolt = Effect("FrostVolt");
        gm.HealthEffect = Effect("HealthEffect");
        gm.DropCoin = Drop("DropCoin", true);
        gm.DropExp = Drop("DropExp", false);
        gm.ComboObject = Effect("ComboObject");
        gm.ComboImage = Arts("ComboImage", 3);

        MiniBossManager miniBoss = Add<MiniBossManager>("MiniBoss");
        miniBoss.gameObject.tag = "MiniBoss";
        miniBoss.gameObject.AddComponent<SpriteRenderer>().sprite = Art("MiniBoss");
        // The mini boss's health bar has a maximum of 100 and sits on its own canvas two units
        // above it.
        miniBoss.HealthTitle = Bar("HealthTitle", Add<Canvas>("Canvas", miniBoss.transform, 0, 2).transform, 0, 0, 100);
        miniBoss._slash = slash;
        miniBoss.DropCoin = gm.DropCoin;
        miniBoss.DropExp = gm.DropExp;
        // The tag and every field are set before the mini boss becomes a prefab.
        gm.MiniBoss = Prefab(miniBoss.gameObject);

        // The wave bar and the timer both start hidden at the same place on the canvas.
        gm.WaveTitle = Bar("WaveTitle", canvas, 0, 4.5f, 10, false).gameObject;
        gm.TimerTitle = Go("TimerTitle", canvas, 0, 4.5f, false);
        Add<Text>("Title", gm.TimerTitle.transform);
        gm.BG = Add<Image>("BG", canvas);
        gm.BgSprite = Arts("BgSprite", 3);
        // ColorDetect on the background is given this fixed green.
        gm.BG.gameObject.AddComponent<ColorDetect>().color = new Color(0.25f, 0.73f, 0.47f);
        gm.AttackMiniBoss = Add<Button>("AttackMiniBoss", canvas, 6, -4, false).gameObject;
        gm.CoinTitle = Add<Text>("CoinTitle", canvas, -7, 4.5f);
        gm.HealthTitle = Bar("HealthTitle", canvas, -2, 4.5f, 10);
        gm.Win_Window = Window("Win_Window", canvas);
        gm.LoseWindow = Window("LoseWindow", canvas);
        gm.Continue_Window = Window("Continue_Window", canvas);
        gm.Pause_Window = Window("Pause_Window", canvas);
        gm.WindowsVideoAds = VideoWindow(canvas);
        gm.NextButton = Add<Image>("NextButton", gm.Win_Window.transform, 2, -3);
        gm.NextButtonSprite = Arts("NextButtonSprite", 2);
        gm.TowerImprovements = Go("TowerImprovements", canvas);

        gm.LearningWindow = Window("LearningWindow", canvas);
        // Learning's panel is the window that carries it, and its line is a child of that window.
        Learning learning = gm.LearningWindow.AddComponent<Learning>();
        learning.line = Add<LineRenderer>("LearningLine", gm.LearningWindow.transform);
        learning.LearningPanel = gm.LearningWindow;
        learning.gm = gm;

        gm.BoostButtonAll = Go("BoostButtonAll", canvas, 0, -4, false);
        BoostManager boosts = gm.BoostButtonAll.AddComponent<BoostManager>();
        // Four boost panels at x -3, -1, 1 and 3; the Panel titles stay empty.
        boosts.BoostButton = Many(4, i => Panel("BoostButton" + i, gm.BoostButtonAll.transform, 2 * i - 3, 0));
        foreach (GameObject button in boosts.BoostButton)
        {
            button.AddComponent<Button>();
            // Hides each panel's title, which Panel made child 0.
            button.transform.GetChild(0).gameObject.SetActive(false);
        }
        boosts.Shield = gm.shield;
        boosts._gameManager = gm;

        InterfaceManager face = Add<InterfaceManager>("InterfaceManager", canvas, -5, 4.5f);
        face.PlayerAvatar = Add<Image>("PlayerAvatar", face.transform);
        face.ExpSlider = Bar("ExpSlider", face.transform, 1, 0, 10);
        face.LevelTitle = Add<Text>("LevelTitle", face.transform, -1, 0);
        face.LevelUpEffect = Effect("LevelUpEffect");
        face.AvatarSprite = Arts("AvatarSprite", 4);
        // GameManager reaches the interface through this field.
        gm.im = face;

        Go("Appodeal_Runner").AddComponent<Appodeal_Runner>();
    }
}
