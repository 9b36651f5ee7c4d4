/*
 * Runs the main menu: restores saved progress, locks or unlocks game modes by player level, shows
 * "new" stickers for unlocked shop items, keeps coin labels current and routes button presses.
 * Awake calls LoadData, so GlobalData is filled from PlayerPrefs before Start reads Level and
 * CurrentNewContent. Buttons checks a choice, sets GlobalData.GameMode and logs an analytics
 * event. It then hands the transition to AllCorontine, which plays an animation and waits before
 * loading a scene or hiding a window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Main_Manager : MonoBehaviour
{
    //Window
    public GameObject Main_Window;
    public GameObject Shop_Window;
    public GameObject Skill_Window;
    public GameObject Mode_Window;
    public GameObject VideoButton;
    public Text[] Money;
    public Animator BlackPanel;
    public GameObject[] LockMode;

    public GameObject NewShopSticker, NewSkillsSticker;

    public Text PlayerLevelTitle;

    public GameObject WindowsVideoAds;
    /// <summary>
    /// Limits RewardedVideo to one payout per loaded menu.
    /// </summary>
    private bool IsShowRewardedVideo = false;

    private void Awake()
    {
        LoadData();
    }
    private void Start()
    {
        InitMode();
        InitNewStickers();
    }
    private void Update()
    {
        TitleText();
        // Pressing D erases every PlayerPrefs key, while the values already held in GlobalData
        // stay as they are.
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("Delete All Data");
        }
        // Once its window has been opened, a sticker stays hidden for the rest of this menu
        // session. InitNewStickers decides again on the next load.
        if (Shop_Window.activeInHierarchy && NewShopSticker.activeInHierarchy)
        {
            NewShopSticker.SetActive(false);
        }
        if (Skill_Window.activeInHierarchy && NewSkillsSticker.activeInHierarchy)
        {
            NewSkillsSticker.SetActive(false);
        }
        // V triggers the same payout as the rewarded-video button.
        if (Input.GetKeyDown(KeyCode.V))
        {
            RewardedVideo();
        }
    }
    private void InitNewStickers()
    {
        // Each check pairs an unlock level stored by InterfaceManager.InitNewContent with the shop
        // item it opens. A 0 at that Hat or Pen index keeps the sticker shown, so
        // CurrentNewContent 20 with Hat[2] == 0 shows it. Only the latest unlock level is
        // compared, so items from earlier unlocks no longer trigger the sticker.
        if(GlobalData.CurrentNewContent == 10 && GlobalData.Hat[1] == 0)
        {
            NewShopSticker.SetActive(true);
        }
        if (GlobalData.CurrentNewContent == 13 && GlobalData.Pen[1] == 0)
        {
            NewShopSticker.SetActive(true);
        }
        if (GlobalData.CurrentNewContent == 20 && GlobalData.Hat[2] == 0)
        {
            NewShopSticker.SetActive(true);
        }
        if (GlobalData.CurrentNewContent == 23 && GlobalData.Pen[2] == 0)
        {
            NewShopSticker.SetActive(true);
        }
        if (GlobalData.CurrentNewContent == 30 && GlobalData.Hat[3] == 0)
        {
            NewShopSticker.SetActive(true);
        }
        if (GlobalData.CurrentNewContent == 33 && GlobalData.Pen[3] == 0)
        {
            NewShopSticker.SetActive(true);
        }
    }
    private void InitMode()
    {       
        PlayerLevelTitle.text = GlobalData.Level.ToString();

        // These thresholds match the level checks in Buttons for Zen (15) and Arcade (25).
        // LockMode needs at least two entries.
        if(GlobalData.Level >= 15)
        {
            LockMode[0].SetActive(false);
        }
        if (GlobalData.Level >= 25)
        {
            LockMode[1].SetActive(false);       
        }
    }
    private void LoadData()
    {
        // Hat.Length bounds the loop, so Pen and Skills must be at least as long as Hat. Keys
        // missing from PlayerPrefs leave GlobalData's defaults untouched.
        for (int i = 0; i < GlobalData.Hat.Length; i++)
        {
            if (PlayerPrefs.HasKey("Hat" + i))
            {
                GlobalData.Hat[i] = PlayerPrefs.GetInt("Hat" + i);
            }
            if (PlayerPrefs.HasKey("Pen" + i))
            {
                GlobalData.Pen[i] = PlayerPrefs.GetInt("Pen" + i);
            }
            if (PlayerPrefs.HasKey("Skills" + i))
            {
                GlobalData.Skills[i] = PlayerPrefs.GetInt("Skills" + i);
            }
        }
        for (int i = 0; i < GlobalData.OpenedLevel.Length; i++)
        {
            // The per-level keys Level0, Level1 and so on are separate from the plain Level key,
            // which holds the player level.
            if (PlayerPrefs.HasKey("Level" + i))
            {
                GlobalData.OpenedLevel[i] = PlayerPrefs.GetInt("Level" + i);
            }
        }

        // When the first level has no saved entry, it is set to 1 so that a fresh save starts with
        // that entry set.
        if (!PlayerPrefs.HasKey("Level0"))
        {
            GlobalData.OpenedLevel[0] = 1;
        }

        if (PlayerPrefs.HasKey("FirstPlay"))
        {
            GlobalData.FirstPlay = PlayerPrefs.GetInt("FirstPlay");
        }
        if (PlayerPrefs.HasKey("CurrentPen"))
        {
            GlobalData.CurrentPen = PlayerPrefs.GetInt("CurrentPen");
        }
        if (PlayerPrefs.HasKey("CurrentHand"))
        {
            GlobalData.CurrentHand = PlayerPrefs.GetInt("CurrentHand");
        }
        if (PlayerPrefs.HasKey("Coin"))
        {
            GlobalData.Coin = PlayerPrefs.GetInt("Coin");
        }
        if (PlayerPrefs.HasKey("CurrentExp"))
        {
            GlobalData.CurrentExp = PlayerPrefs.GetFloat("CurrentExp");
        }
        if (PlayerPrefs.HasKey("UpLevelExp"))
        {
            GlobalData.UpLevelExp = PlayerPrefs.GetFloat("UpLevelExp");
        }
        if (PlayerPrefs.HasKey("Level"))
        {
            GlobalData.Level = PlayerPrefs.GetInt("Level");
        }
        if(PlayerPrefs.HasKey("CurrentNewContent"))
        {
            GlobalData.CurrentNewContent = PlayerPrefs.GetInt("CurrentNewContent");
        }
    }
    private void TitleText()
    {
        for (int i = 0; i < Money.Length; i++)
        {
            // Every coin label is refreshed each frame, so coin changes show up without any extra
            // calls.
            Money[i].text = GlobalData.Coin.ToString();
        }
    }
    /// <summary>
    /// Scene loads wait 0.4 s after BlackPanelOpen starts. Windows are deactivated only after their
    /// close animation's wait, 0.3 s for the shop and 0.2 s for the others. Unknown names do
    /// nothing.
    /// </summary>
    private IEnumerator AllCorontine(string _type)
    {
        switch(_type)
        { 
            case "SelectLevel":
                BlackPanel.Play("BlackPanelOpen");
                yield return new WaitForSeconds(0.4f);
                SceneManager.LoadScene("SelectLevel");
                break;
            case "Play":
                BlackPanel.Play("BlackPanelOpen");
                yield return new WaitForSeconds(0.4f);
                SceneManager.LoadScene("Game");
                break;
            case "PlayBoss":
                BlackPanel.Play("BlackPanelOpen");
                yield return new WaitForSeconds(0.4f);
                SceneManager.LoadScene("GameBoss");
                break;
            case "CloseShop":
                Shop_Window.GetComponent<Animator>().Play("Close_Shop");
                yield return new WaitForSeconds(0.3f);
                Shop_Window.SetActive(false);
                break;
            case "CloseSkills":
                Skill_Window.GetComponent<Animator>().Play("CloseMode");
                yield return new WaitForSeconds(0.2f);
                Skill_Window.SetActive(false);
                break;
            case "CloseMode":
                Mode_Window.GetComponent<Animator>().Play("CloseMode");
                yield return new WaitForSeconds(0.2f);
                Mode_Window.SetActive(false);
                break;
        }
    }
    
    public void Buttons(string _name)
    {
        switch(_name)
        {
            case "PlayArcade":
                // A locked mode does nothing at all: no mode is set, no event is logged and no
                // scene loads.
                if (GlobalData.Level >= 25)
                {
                    GlobalData.GameMode = "Arcade";
                    GoogleAnal.LogEventAnalitics("GameMode", "Play", "Arcade", 1);
                    StartCoroutine(AllCorontine("Play"));
                }
                break;
            case "PlayClassic":
                GlobalData.GameMode = "Classic";
                GoogleAnal.LogEventAnalitics("GameMode", "Play", "Classic", 1);
                // Classic goes through level selection first. Arcade and Zen both load the Game
                // scene directly, and GlobalData.GameMode tells them apart.
                StartCoroutine(AllCorontine("SelectLevel"));
                break;
            case "PlayZen":
                if (GlobalData.Level >= 15)
                {
                    GlobalData.GameMode = "Zen";
                    GoogleAnal.LogEventAnalitics("GameMode", "Play", "Zen", 1);
                    StartCoroutine(AllCorontine("Play"));
                }
                break;
            case "PlayBoss":
                // Boss play loads GameBoss without changing GlobalData.GameMode.
                StartCoroutine(AllCorontine("PlayBoss"));
                break;
            case "CloseShop":
                StartCoroutine(AllCorontine("CloseShop"));
                break;
            case "CloseSkills":
                StartCoroutine(AllCorontine("CloseSkills"));
                break;
            case "CloseMode":
                StartCoroutine(AllCorontine("CloseMode"));
                break;
            case "Play":
                // These three cases only log an analytics event.
                GoogleAnal.LogEventAnalitics("Buttons", "Push", "Play Button", 1);
                break;
            case "Skills":
                GoogleAnal.LogEventAnalitics("Buttons", "Push", "Skills Button", 1);
                break;
            case "Shop":
                GoogleAnal.LogEventAnalitics("Buttons", "Push", "Shop Button", 1);
                break;
        }
    }
    public void RewardedVideo()
    {
        if (IsShowRewardedVideo)
            return;

        // Grants 450 coins and saves them at once, then shows the ad window. The flag blocks
        // further grants until the menu is reloaded.
        GlobalData.Coin += 450;
        PlayerPrefs.SetInt("Coin", GlobalData.Coin);
        WindowsVideoAds.SetActive(true);
        IsShowRewardedVideo = true;
    }
    
}
