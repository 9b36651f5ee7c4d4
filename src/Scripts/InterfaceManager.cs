/*
 * Shows the player's avatar, experience bar and level, and handles level-ups. Each frame
 * ExpManager copies GlobalData's experience figures into the slider and title. Once CurrentExp
 * passes UpLevelExp, it raises the level, grows the threshold, spawns an effect and calls
 * InitNewContent. InitNewContent flags new shop or skill content at set levels and stores the
 * latest handled level in PlayerPrefs. Experience and level reach PlayerPrefs only when SaveExp is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceManager : MonoBehaviour
{
    //Exp System
    public Image PlayerAvatar;
    public Slider ExpSlider;
    public Text LevelTitle;
    public GameObject LevelUpEffect;
    public Sprite[] AvatarSprite;

    private void Start()
    {
        // CurrentHand is used as an index, so AvatarSprite needs an entry for every value it can
        // take.
        PlayerAvatar.sprite = AvatarSprite[GlobalData.CurrentHand];
    }
    private void Update()
    {
        ExpManager();
    }
    private void ExpManager()
    {
    
        // The max is set before the value on every frame, so the slider measures current
        // experience against the current threshold.
        ExpSlider.maxValue = GlobalData.UpLevelExp;
        ExpSlider.value = GlobalData.CurrentExp;
    
        LevelTitle.text = GlobalData.Level.ToString();
    
        // The test is strictly greater, so exactly reaching UpLevelExp does not level up. Any
        // surplus experience is dropped when CurrentExp is reset to 0.
        if (GlobalData.CurrentExp > GlobalData.UpLevelExp)
        {
            GlobalData.Level += 1;
            // Each level-up raises the threshold by 10%, so 100 becomes 110 and then 121.
            GlobalData.UpLevelExp *= 1.1f;
            GlobalData.CurrentExp = 0;
    
            Instantiate(LevelUpEffect, new Vector2(0, .35f), Quaternion.identity);
            // This runs after Level was incremented, so the switch sees the new level.
            InitNewContent();
        }
    }
    private void InitNewContent()
    {
        // Only the listed levels unlock anything, and other levels fall through. Comparing
        // CurrentNewContent with Level stops a level that was already handled from setting the
        // flags again or rewriting the saved value.
        switch (GlobalData.Level)
        {
            case 10:
                if(GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newShopContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 13:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newShopContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 15:
                // Unlike the other cases, level 15 sets the skills flag without the
                // CurrentNewContent check and without saving.
                GlobalData.newSkillsContent = true;
                break;
            case 20:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newShopContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 23:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newShopContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 27:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newSkillsContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 30:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newShopContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 33:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newShopContent = true;
                    GlobalData.newSkillsContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
            case 40:
                if (GlobalData.CurrentNewContent < GlobalData.Level)
                {
                    GlobalData.newSkillsContent = true;
                    GlobalData.CurrentNewContent = GlobalData.Level;
                    PlayerPrefs.SetInt("CurrentNewContent", GlobalData.CurrentNewContent);
                }
                break;
        }
    }
    /// <summary>
    /// Writes experience, threshold and level under the same keys that Main_Manager.LoadData reads
    /// back at startup.
    /// </summary>
    public void SaveExp()
    {
        PlayerPrefs.SetFloat("CurrentExp", GlobalData.CurrentExp);
        PlayerPrefs.SetFloat("UpLevelExp", GlobalData.UpLevelExp);
        PlayerPrefs.SetInt("Level", GlobalData.Level);
    }
}
