/*
 * Runs one game scene. Awake and Start read the mode from GlobalData, set up the UI for Classic,
 * Arcade or Zen, and spawn a wave, a boss or the learning enemy. Enemies add themselves to Enemes,
 * and this class removes them when they die or are hit by the volt boost; an empty list starts the
 * next wave through AllCorontine. OnPause is the shared flag that enemies check and that SetPause
 * turns into enabling or disabling _brush and _cPoint each frame. Wins, losses and scene exits
 * update GlobalData, store progress and coins in PlayerPrefs and trigger interstitial ads.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    //==============Common Fields==============
    public bool _invisible;
    //=========================================

    //===============Game Objects==============
    public int RoundMoney;
    public int PlayerHealth;
    public List<GameObject> Enemes = new List<GameObject>();
    public Transform[] Spawns;
    public GameObject[] Enemy;
    public GameObject BossEnemy;
    public GameObject MagicTouch;
    /// <summary>
    /// Shared pause flag: read by every EnemyController and by SetPause, and set by windows, the
    /// Zen timer, wins and losses.
    /// </summary>
    public bool OnPause;
    public Animator BlackPanel; //Play To Cene Close
    public Brush _brush;
    public Chain_Points _cPoint;
    //=========================================

    //=========Boost Button GameObject========= 
    public bool Attack;
    public GameObject _voltEffect;
    public GameObject _frostVolt;
    public GameObject HealthEffect;
    public GameObject DropCoin;
    public GameObject DropExp;
    public GameObject shield;
    public GameObject ComboObject;
    //=========================================

    //============Sliders And Titles============
    public GameObject WaveTitle;
    public GameObject TimerTitle;
    /// <summary>
    /// Zen mode duration in seconds; Update counts it down only while the game is not paused.
    /// </summary>
    private float TimerZenModeGame = 120;
    public Image NextButton;
    public Sprite[] NextButtonSprite;
    //=========================================

    //============Sprite Elements===============
    public Sprite[] ComboImage;
    public InterfaceManager im;
    public Image BG;
    public Sprite[] BgSprite;
    public GameObject MiniBoss;
    public GameObject AttackMiniBoss;
    public GameObject BoostButtonAll;
    public GameObject[] DamageEffect;
    //=========================================

    //===============State Mods================
    public GameObject LearningWindow;
    public GameObject LearningEnemy;
    public bool BossMode;
    public bool MiniBossMode;
    public bool LearningMode;
    //=========================================

    //=============Windows And ADS=============
    [Space(20)]
    public GameObject Win_Window;
    public GameObject LoseWindow;
    public GameObject Continue_Window;
    public GameObject Pause_Window;
    //=========================================

    //=============Titles For Game=============
    [Space(20)]
    public Text CoinTitle;
    public Slider HealthTitle;
    public int ComboCount;
    //=========================================

    //============ADS Navigation================
    [Space(20)]
    public GameObject WindowsVideoAds;
    //=========================================

    //=================Other===================
    public GameObject TowerImprovements;
    public int NumberLevel;
    public int NumberWave;

    private Appodeal_Runner ADS;
    private Camera mainCamera;
    private bool ADSShow;
    private ParticleSystem MagicTouchParticle;
    private bool DropRewarded;
    /// <summary>
    /// Seconds until the next Arcade spawn; starts at 0, so the first Arcade spawn happens at once.
    /// </summary>
    private float ArcadeTimerRespawn;
    /// <summary>
    /// Set by SpawnMiniBoss; while null, DamageMiniBoss does nothing.
    /// </summary>
    private MiniBossManager mbm = null;
    //=========================================



    private void Awake()
    {
        //=========Activate Learning Mode===========
        if (GlobalData.FirstPlay == 0 && GlobalData.GameMode == "Classic" && !BossMode)
        {
            // Awake runs before Start, so Start sees LearningMode and spawns the tutorial enemy
            // instead of a wave.
            LearningMode = true;
            LearningWindow.SetActive(true);
            OnPause = true;
        }
        else
        {
            LearningMode = false;
        }
        //==========================================
    }

    void Start()
    {
        if (ADS == null)
        {
            ADS = FindObjectOfType<Appodeal_Runner>();
        }

        NumberLevel = GlobalData.LevelGame;

        // In boss mode InitGameMode returns early, so the wave slider, timer and boost buttons
        // keep their scene defaults.
        InitGameMode();

        // The starting health becomes the slider maximum, so the bar starts full.
        HealthTitle.maxValue = PlayerHealth;

        mainCamera = Camera.main;
        MagicTouchParticle = MagicTouch.GetComponent<ParticleSystem>();

        //=========Spawn Enemy By Mode===========
        if (!LearningMode)
        {
            if (!BossMode)
            {
                // Random.Range with ints excludes the upper bound, so this spawns 1 to 6 enemies
                // at Spawns[0..n-1]; Spawns needs at least six entries.
                SpawnEnemy(Random.Range(1, 7));
            }
            else
            {
                SpawnBoss();
            }
        }
        else
        {
            Instantiate(LearningEnemy, new Vector2(-4.4f, 0), Quaternion.identity);
        }
        //=======================================

        if (!MagicTouch.activeInHierarchy)
        {
            // The particle object is switched on but stopped, so MiracleTouch only has to call
            // Play and Stop.
            MagicTouch.SetActive(true);
            MagicTouch.GetComponent<ParticleSystem>().Stop();
        }

        BG.sprite = BgSprite[Random.Range(0, BgSprite.Length)];

        if (GlobalData.GameMode == "Classic") { NextButton.sprite = NextButtonSprite[0]; }
        else { NextButton.sprite = NextButtonSprite[1]; }
    }

    void Update()
    {
        // The bar turns red at 4 health or less and goes back to green (64, 185, 119) above that.
        if (PlayerHealth <= 4)
        { HealthTitle.fillRect.GetComponent<Image>().color = Color.red; }
        else { HealthTitle.fillRect.GetComponent<Image>().color = new Color(64.0f / 255, 185.0f / 255, 119.0f / 255, 1); }

        // In Arcade mode this calls SpawnEnemy every frame, and SpawnEnemy's own one-second timer
        // spaces out the spawns.
        if (Input.GetKeyDown(KeyCode.R) || GlobalData.GameMode == "Arcade") { SpawnEnemy(1); }
        if (Input.GetKeyDown(KeyCode.E)) { mainCamera.GetComponent<Animator>().Play("BaoomCam"); }
        if (Input.GetKeyDown(KeyCode.S)) { Boost(0); }
        if (Input.GetKeyDown(KeyCode.D)) { DamageMiniBoss(); }

        //=========Game Mode Work Timers========
        if (!BossMode)
        {
            if (WaveTitle.activeInHierarchy)
            { WaveTitle.GetComponent<Slider>().value = NumberWave; }
            else if (TimerTitle.activeInHierarchy)
            {
                // Format "0" shows whole seconds, rounded.
                TimerTitle.transform.GetChild(0).GetComponent<Text>().text = TimerZenModeGame.ToString("0") + " sec.";
                if (TimerZenModeGame > 0 && !OnPause)
                {
                    TimerZenModeGame -= Time.deltaTime;
                }
                else if (TimerZenModeGame <= 0)
                {
                    // Reached in Zen mode once the countdown hits zero; the win window opens and
                    // the game pauses.
                    Win_Window.SetActive(true);
                    OnPause = true;
                }
            }
        }
        //======================================

        //=========Player Lose Play ADS=========
        if (PlayerHealth <= 0 && !ADSShow)
        {
            // ADSShow is only ever set to true here, so the death event and the interstitial
            // happen once per scene load.
            GoogleAnal.LogEventAnalitics("Player Dead", "Number Level", GlobalData.LevelGame.ToString(), 1);
            ADS.ShowInterstitial();
            ADSShow = true; print("ShowADS");
        }
        //=============End ADS=================

        TextTitle();
        SetPause();
    }

    // Обработка игровых режимов
    void InitGameMode()
    {
        // Boss scenes skip the per-mode UI setup; a mode string other than the three cases changes
        // nothing.
        if (BossMode) { return; }
        switch (GlobalData.GameMode)
        {
            case "Arcade":
                BoostButtonAll.SetActive(false);
                break;
            case "Classic":
                WaveTitle.SetActive(true);
                BoostButtonAll.SetActive(true);
                break;
            case "Zen":
                TimerTitle.SetActive(true);
                BoostButtonAll.SetActive(false);
                break;
        }
    }

    //=============Spawn Boss==============
    void SpawnBoss()
    {
        // The boss always appears at the first spawn point.
        Instantiate(BossEnemy, Spawns[0].position, Quaternion.identity);
    }

    //=============Text In The Game==============
    void TextTitle()
    {
        CoinTitle.text = GlobalData.Coin.ToString();
        HealthTitle.value = PlayerHealth;
    }
    //============================================

    //=============Brush not Interested==============
    void MiracleTouch()
    {
        if (Input.GetMouseButton(0))
        {
            if (!MagicTouchParticle.isPlaying)
            {
                MagicTouchParticle.Play();
            }
            // The particle follows the cursor in world space but keeps its own z, so it stays on
            // its rendering plane.
            MagicTouch.transform.position = new Vector3(mainCamera.ScreenToWorldPoint(Input.mousePosition).x, mainCamera.ScreenToWorldPoint(Input.mousePosition).y, MagicTouch.transform.position.z);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // On the release frame GetMouseButton is already false, so this branch is reached and
            // the particle stops.
            MagicTouchParticle.Stop();
        }
    }
    //============================================

    //============Control Platform=================
    void SetPause()
    {
        if (OnPause)
        {
            // The early returns keep the components from being toggled every frame once they are
            // in the right state.
            if (!_brush.enabled && !_cPoint.enabled)
            {
                return;
            }
            // In learning mode the drawing input stays enabled even while paused.
            if (LearningMode) { return; }
            _brush.enabled = false;
            _cPoint.enabled = false;
        }
        else if (!OnPause)
        {
            if (_brush.enabled && _cPoint.enabled)
            {
                return;
            }
            // During a mini-boss fight drawing input stays off after unpausing; SpawnMiniBoss
            // switched it off.
            if (!MiniBossMode)
            {
                _brush.enabled = true;
                _cPoint.enabled = true;
            }
        }
    }
    //============================================

    //===============Spawn Mini Boss==============
    void SpawnMiniBoss()
    {
        // The spawn point is chosen at random, unlike regular waves, which fill the spawn points
        // in order.
        Transform spawn = Spawns[Random.Range(0, Spawns.Length)];
        GameObject _go = Instantiate(MiniBoss, spawn.position, Quaternion.identity);
        mbm = _go.GetComponent<MiniBossManager>();
        // Setting MiniBossMode keeps SetPause from turning drawing input back on.
        MiniBossMode = true;
        AttackMiniBoss.SetActive(true);
        BoostButtonAll.SetActive(false);
        _brush.enabled = false;
        _cPoint.enabled = false;
    }
    //============================================

    //===========Damage Mini Boss==================
    public void DamageMiniBoss()
    {
        if (mbm != null)
        {
            // Levels up to 3 deal 2 to 4 damage per hit; later levels deal 0 to 2, since the int
            // Random.Range excludes its upper bound.
            if (NumberLevel <= 3)
            { mbm.Damage(Random.Range(2, 5)); }
            else
            { mbm.Damage(Random.Range(0, 3)); }

            // The effect prefab is picked by the equipped pen index and placed within ±0.5 units
            // of the mini boss.
            GameObject _damageEffect = Instantiate(DamageEffect[GlobalData.CurrentPen], new Vector2(mbm.gameObject.transform.localPosition.x + Random.Range(-0.5f, 0.5f), mbm.gameObject.transform.localPosition.y + Random.Range(-0.5f, 0.5f)), Quaternion.identity);
            _damageEffect.transform.localScale = new Vector2(0.3f, 0.3f);
            mainCamera.GetComponent<Animator>().Play("BaoomCam");
        }

    }
    //============================================

    //===============Player Win===================
    public void PlayerWin()
    {
        // Level states: 2 marks the current level complete and 1 unlocks the next one. Example:
        // NumberLevel 5 sets [5] to 2 and [6] to 1 unless [6] is already 2. Level 21 is the last
        // index of the 22-entry array, so nothing follows it.
        GlobalData.OpenedLevel[NumberLevel] = 2;
        if (NumberLevel != 21 && GlobalData.OpenedLevel[NumberLevel + 1] != 2)
        {
            GlobalData.OpenedLevel[NumberLevel + 1] = 1;
        }
        Win_Window.SetActive(true);
        ADS.ShowInterstitial();
        OnPause = true;
    }
    //============================================

    //============Boost Button Player=============
    public void Boost(int _type)
    {

        switch (_type)
        {
            //===Healing Button 3===
            case 3:
                // Only the heal effect is spawned at a fixed spot; health is not changed in this
                // method.
                GameObject Heoling = Instantiate(HealthEffect);
                Heoling.transform.position = new Vector2(-0.05f, 0.52f);
                break;
            //===Healing Button 3===

            //===Volt Shot Button 2===
            case 2:
                // Volt shot: every enemy gets an effect and a coin drop, is destroyed, and adds
                // one coin; the list is then cleared and the next wave starts.
                if (Enemes.Count > 0)
                {
                    mainCamera.GetComponent<Animator>().Play("BaoomCam");
                    for (int i = 0; i < Enemes.Count; i++)
                    {
                        GameObject VoltEffect = Instantiate(_voltEffect);
                        VoltEffect.transform.position = new Vector2(Enemes[i].transform.position.x, Enemes[i].transform.position.y + 1f);
                        Instantiate(DropCoin, Enemes[i].transform.position, Quaternion.identity);
                        Destroy(Enemes[i]);
                        GlobalData.Coin++;
                    }
                    Enemes.Clear();
                    if (Enemes.Count == 0)
                    {
                        StartCoroutine(AllCorontine("Start_Generation"));
                    }
                }
                break;
            //===Volt Shot Button 2===

            //===Frost Volt Button 1===
            case 1:
                if (Enemes.Count > 0)
                {
                    mainCamera.GetComponent<Animator>().Play("BaoomCam");
                    for (int i = 0; i < Enemes.Count; i++)
                    {
                        GameObject FrostVolt = Instantiate(_frostVolt);
                        FrostVolt.transform.position = new Vector2(Enemes[i].transform.position.x, Enemes[i].transform.position.y + 1f);
                        FrostVolt.GetComponent<SpriteRenderer>().color = Color.cyan;
                        // Each enemy's FrozenBoost then holds it still for 3 seconds.
                        Enemes[i].GetComponent<EnemyController>()._frozenTimer = 3;
                    }
                }
                break;
                //===Frost Volt Button 1===

            //===Shield Button 0===
            case 0:
                // EnemyController skips damage while this object is active.
                shield.SetActive(true);
                break;
        }
    }
    //============================================

    //============UI Button Player================
    public void Buttons(string _name)
    {
        switch (_name)
        {
            // Кнопка и Домой
            case "Home":
                Debug.Log(GlobalData.CurrentExp);
                StartCoroutine(AllCorontine("Home"));
                break;
            // ----------------

            // Кнопка Перезапуск
            case "Restart":
                Debug.Log(GlobalData.CurrentExp);
                StartCoroutine(AllCorontine("Restart"));
                break;
            // ----------------

            // Кнопка Далее
            case "Next":
                Debug.Log(GlobalData.CurrentExp);
                StartCoroutine(AllCorontine("Next"));
                break;
            // ----------------

            // Кнопка Пауза
            case "OpenPause":
                // Opening the pause takes effect at once; closing goes through the coroutine so
                // the close animation plays before play resumes.
                OnPause = true;
                Pause_Window.SetActive(true);
                break;
            // ----------------

            // Закрыть Пауза
            case "ClosePause":
                StartCoroutine(AllCorontine("ClosePause"));
                break;
                // ----------------
        }
    }
    //============================================

    //===============Damage Enemy=================
    public void DamageEnemy(string _sign)
    {
        for (int i = 0; i < Enemes.Count; i++)
        {
            // Each enemy is expected to carry a SignGenerator, which decides what the drawn sign
            // does to it.
            Enemes[i].GetComponent<SignGenerator>().DamageEnemy(_sign);
        }
        // Combo runs 0.1 s later, reads ComboCount and resets it.
        StartCoroutine(AllCorontine("Combo"));
    }
    //============================================

    //===========Combos For More Coins============
    public void Combo()
    {
        Debug.Log("Combo: " + ComboCount);
        // Reward by count: 2 gives +20 coins, 3 gives +60 and 4 gives +120, each with its own
        // combo image; counts outside 2 to 4 give nothing.
        if (ComboCount >= 2 && ComboCount <= 4)
        {
            GameObject cmb = Instantiate(ComboObject);
            switch (ComboCount)
            {
                case 2:
                    cmb.GetComponent<SpriteRenderer>().sprite = ComboImage[0];
                    GlobalData.Coin += 20;
                    break;
                case 3:
                    cmb.GetComponent<SpriteRenderer>().sprite = ComboImage[1];
                    GlobalData.Coin += 60;
                    break;
                case 4:
                    cmb.GetComponent<SpriteRenderer>().sprite = ComboImage[2];
                    GlobalData.Coin += 120;
                    break;
                case 5:
                    GlobalData.Coin += 200;
                    break;
                case 6:
                    GlobalData.Coin += 300;
                    break;
            }
        }
        // The count is reset whether or not a reward was given.
        ComboCount = 0;
    }
    //============================================

    //=============Destroy Enemy==================
    public void DestroyEnemy(GameObject enemy)
    {
        Enemes.Remove(enemy);
        // Destroy takes effect at the end of the frame, so enemy.transform can still be read for
        // the drop positions below.
        Destroy(enemy);
        // RoundMoney collects this round's earnings; RewardedVideo adds it to the coins.
        RoundMoney += 10;
        Instantiate(DropCoin, enemy.transform.position, Quaternion.identity);
        Instantiate(DropExp, enemy.transform.position, Quaternion.identity);
        // Killing the last enemy starts the next wave, or the mini boss, through Start_Generation.
        if (Enemes.Count == 0)
        {
            StartCoroutine(AllCorontine("Start_Generation"));
        }
    }
    //============================================

    //================Destroy Boss================
    public void DestroyBoss(GameObject boss)
    {
        int countCoinDrop = 15;
        Enemes.Remove(boss);
        Destroy(boss);
        // Same unlock rule as PlayerWin; here it is followed by 15 coin drops and 15 experience
        // drops at the boss position.
        GlobalData.OpenedLevel[NumberLevel] = 2;
        if (NumberLevel != 21 && GlobalData.OpenedLevel[NumberLevel + 1] != 2)
        {
            GlobalData.OpenedLevel[NumberLevel + 1] = 1;
        }
        Debug.Log(GlobalData.OpenedLevel[NumberLevel]);
        Win_Window.SetActive(true);
        ADS.ShowInterstitial();
        OnPause = true;
        for (; countCoinDrop > 0; countCoinDrop--)
        {
            Instantiate(DropCoin, boss.transform.position, Quaternion.identity);
            Instantiate(DropExp, boss.transform.position, Quaternion.identity);

        }

    }
    //============================================

    //============Spawn Enemys Func===============
    public void SpawnEnemy(int _Count)
    {
        //===========Rewrite Spawn Enemy===============
        if (GlobalData.GameMode == "Arcade")
        {
            // In Arcade mode _Count is ignored. Because Update calls this every frame, the
            // countdown gives one enemy per second at a random spawn point.
            if (ArcadeTimerRespawn > 0)
            {
                ArcadeTimerRespawn -= Time.deltaTime;
                return;
            }
            else if (ArcadeTimerRespawn <= 0)
            {
                Transform spawn = Spawns[Random.Range(0, Spawns.Length)];
                GameObject _enemy = Instantiate(Enemy[Random.Range(0, Enemy.Length)], spawn.position, Quaternion.identity);
                // Sorting by lane name: "up" draws at -5, "center" at -3 and "Down" at -1, so
                // lower lanes draw in front; other names keep the prefab's order.
                if (spawn.name == "up")
                {
                    _enemy.GetComponent<SpriteRenderer>().sortingOrder = -5;
                }
                else if (spawn.name == "center")
                {
                    _enemy.GetComponent<SpriteRenderer>().sortingOrder = -3;
                }
                else if (spawn.name == "Down")
                {
                    _enemy.GetComponent<SpriteRenderer>().sortingOrder = -1;
                }
                // The canvas first gets the body's order; EnemyController.Start later raises it by
                // one outside boss mode.
                _enemy.transform.GetChild(0).GetComponent<Canvas>().sortingOrder = _enemy.GetComponent<SpriteRenderer>().sortingOrder;
                ArcadeTimerRespawn = 1;
                return;
            }
        }
        //===============================================

        for (int i = 0; i < _Count; i++)
        {
            // Enemy i is placed at Spawns[i], so _Count must not exceed Spawns.Length.
            GameObject _enemy = Instantiate(Enemy[Random.Range(0, Enemy.Length)], Spawns[i].position, Quaternion.identity);
            if (Spawns[i].name == "up")
            {
                _enemy.GetComponent<SpriteRenderer>().sortingOrder = -5;
            }
            else if (Spawns[i].name == "center")
            {
                _enemy.GetComponent<SpriteRenderer>().sortingOrder = -3;
            }
            else if (Spawns[i].name == "Down")
            {
                _enemy.GetComponent<SpriteRenderer>().sortingOrder = -1;
            }
            _enemy.transform.GetChild(0).GetComponent<Canvas>().sortingOrder = _enemy.GetComponent<SpriteRenderer>().sortingOrder;
        }
    }
    //============================================

    //============ADS At The End Game===========
    public void RewardedVideo()
    {
        // The reward is granted once per scene: RoundMoney is added to the coins and saved, and
        // later calls return.
        if (!DropRewarded)
        {
            WindowsVideoAds.SetActive(true);
            GlobalData.Coin += RoundMoney;
            PlayerPrefs.SetInt("Coin", GlobalData.Coin);
            DropRewarded = true;
        }
        else
        {
            return;
        }
    }
    //============================================

    // OverLoaded Corroutines
    public IEnumerator AllCorontine(string _type)
    {
        switch (_type)
        {
            case "Start_Generation":
                // WaveTitle is only shown in Classic mode, so only Classic reaches the mini boss,
                // once the wave count is 10 or more.
                if (NumberWave >= 10 && WaveTitle.activeInHierarchy)
                {
                    yield return new WaitForSeconds(0.5f);
                    SpawnMiniBoss();
                }
                else
                {
                    // After a 1.2 s pause a new wave of 1 to 6 enemies spawns and the wave counter
                    // rises.
                    yield return new WaitForSeconds(1.2f);
                    SpawnEnemy(Random.Range(1, 7));
                    NumberWave++;
                }
                break;
            case "ClosePause":
                // The pause window stays until its close animation has played for 0.25 s; only
                // then does the game unpause.
                Pause_Window.GetComponent<Animator>().Play("Close_Shop");
                yield return new WaitForSeconds(0.25f);
                Pause_Window.SetActive(false);
                OnPause = false;
                break;
            case "Home":
                im.SaveExp();
                if (GlobalData.GameMode == "Classic")
                {
                    // Classic level states are stored under keys "Level" plus the level number,
                    // for the current level and the next one.
                    PlayerPrefs.SetInt("Level" + NumberLevel, GlobalData.OpenedLevel[NumberLevel]);
                    if (NumberLevel != 21)
                    {
                        PlayerPrefs.SetInt("Level" + (NumberLevel + 1), GlobalData.OpenedLevel[NumberLevel + 1]);
                    }
                }
                PlayerPrefs.SetInt("Coin", GlobalData.Coin);
                BlackPanel.Play("BlackPanelOpen");
                // Active skills are reset when leaving via Home or Next, but not on Restart.
                for (int i = 0; i < GlobalData.ActiveSkills.Length; i++)
                {
                    GlobalData.ActiveSkills[i] = false;
                }
                yield return new WaitForSeconds(0.4f);
                SceneManager.LoadScene("MainMenu");
                break;
            case "Next":
                im.SaveExp();
                if (GlobalData.GameMode == "Classic")
                {
                    PlayerPrefs.SetInt("Level" + NumberLevel, GlobalData.OpenedLevel[NumberLevel]);
                    if (NumberLevel != 21)
                    {
                        PlayerPrefs.SetInt("Level" + (NumberLevel + 1), GlobalData.OpenedLevel[NumberLevel + 1]);
                    }
                }
                PlayerPrefs.SetInt("Coin", GlobalData.Coin);
                for (int i = 0; i < GlobalData.ActiveSkills.Length; i++)
                {
                    GlobalData.ActiveSkills[i] = false;
                }
                BlackPanel.Play("BlackPanelOpen");
                yield return new WaitForSeconds(0.4f);
                // Classic returns to level selection; other modes reload the "Game" scene for
                // another run.
                if (GlobalData.GameMode == "Classic")
                {
                    SceneManager.LoadScene("SelectLevel");
                }
                else
                { SceneManager.LoadScene("Game"); }

                break;
            case "Restart":
                im.SaveExp();
                PlayerPrefs.SetInt("Coin", GlobalData.Coin);
                BlackPanel.Play("BlackPanelOpen");
                yield return new WaitForSeconds(0.4f);
                // Reloads the current scene by name, so boss and regular scenes both restart in
                // place.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case "Combo":
                // This delay is what runs Combo 0.1 s after DamageEnemy.
                yield return new WaitForSeconds(0.1f);
                Combo();
                break;
        }
    }
}
