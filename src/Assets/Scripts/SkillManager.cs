/*
 * Shows the player's level progress and skill slots, and switches the worn hat and pen models.
 * Start unlocks each skill whose level gate is met, fills the level labels and the slider range,
 * and draws each skill slot's panels. It then turns on the equipped models. Update keeps the
 * experience slider at GlobalData.CurrentExp, and ShopManager calls PlayerManager whenever it
 * refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillManager : MonoBehaviour
{
    public GameObject[] PriceTitle;
    public GameObject[] PriceLockLevel;
    public Text[] LevelTitle;
    public Slider ExpTitle;
    public Sprite Equip;
    public GameObject[] Had;
    public GameObject[] Pen;

    void Start()
    {
        BuySkill();
        TitleManager();
        SkillManagerCheck();
        PlayerManager();
        Debug.Log(GlobalData.CurrentExp);

    }

    void Update()
    {
        ExpTitle.value = GlobalData.CurrentExp;
    }

    /// <summary>
    /// Unlocks skills at no cost once the level allows: skills 0 to 3 need levels 15, 27, 33 and
    /// 40. The gates rise with the index, so returning at the first unmet gate leaves all later
    /// skills unchanged. Example: level 30 unlocks skills 0 and 1 and stops at skill 2.
    /// </summary>
    public void BuySkill()
    {
        for (int i = 0; i < GlobalData.Skills.Length; i++)
        {
            if(i == 0 && GlobalData.Level < 15)
            {
                return;
            }
            else if (i == 1 && GlobalData.Level < 27)
            {
                return;
            }
            else if (i == 2 && GlobalData.Level < 33)
            {
                return;
            }
            else if (i == 3 && GlobalData.Level < 40)
            {
                return;
            }
            if (GlobalData.Skills[i] == 0)
            {
                GlobalData.Skills[i] = 1;
                // Saved under "Skills" plus the index.
                PlayerPrefs.SetInt("Skills" + i, GlobalData.Skills[i]);
            }
        }
        SkillManagerCheck();
    }

    /// <summary>
    /// For an unowned skill (0) below its gate, hides the price panel and shows the lock. An owned
    /// skill (1) shows the price panel with the Equip sprite and hides the lock.
    /// </summary>
    void SkillManagerCheck()
    {
        for (int i = 0; i < GlobalData.Skills.Length; i++)
        {
            switch (GlobalData.Skills[i])
            {
                case 0:
                    if(i == 0 && GlobalData.Level < 15)
                    {
                        PriceTitle[i].SetActive(false); 
                        PriceLockLevel[i].SetActive(true);
                    } else if(i == 1 && GlobalData.Level  < 27)
                    {
                        PriceTitle[i].SetActive(false);
                        PriceLockLevel[i].SetActive(true);
                    } else if(i == 2 && GlobalData.Level < 33)
                    {
                        PriceTitle[i].SetActive(false);
                        PriceLockLevel[i].SetActive(true);
                    } else if (i == 3 && GlobalData.Level < 40)
                    {
                        PriceTitle[i].SetActive(false);
                        PriceLockLevel[i].SetActive(true);
                    }
                    break;
                case 1:
                    PriceTitle[i].SetActive(true);
                    PriceTitle[i].GetComponent<Image>().sprite = Equip;
                    PriceLockLevel[i].SetActive(false);
                    break;
            } 
        }
    }

    /// <summary>
    /// Sets the slider range before Update starts writing the value. Labels 0 and 1 show the
    /// current level and label 2 the next one, for example 7, 7 and 8.
    /// </summary>
    void TitleManager()
    {
        ExpTitle.maxValue = GlobalData.UpLevelExp; 
        LevelTitle[0].text = GlobalData.Level.ToString();
        LevelTitle[1].text = GlobalData.Level.ToString();
        LevelTitle[2].text = (GlobalData.Level + 1).ToString();
    }
    
    /// <summary>
    /// Turns on the hat at GlobalData.CurrentHand and the pen at GlobalData.CurrentPen and hides
    /// the rest. The loop runs over GlobalData.Hat.Length for both, so Had and Pen each need that
    /// many entries.
    /// </summary>
    public void PlayerManager()
    {
        for (int i = 0; i < GlobalData.Hat.Length; i++)
        {
            if (GlobalData.CurrentHand == i)
            {
                Had[i].SetActive(true);
            }
            else
            {
                Had[i].SetActive(false);
            }

            if (GlobalData.CurrentPen == i)
            {
                Pen[i].SetActive(true);
            }
            else
            {
                Pen[i].SetActive(false);
            }
        }
    }
}
