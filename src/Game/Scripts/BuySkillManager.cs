/*
 * Runs the skill shop screen. On start it unlocks each skill whose level threshold is met: 15, 27,
 * 33 and 40 for indices 0 to 3. It then refreshes the price widgets, the level and experience
 * display, and the shown hat and pen. The public BuySkill(int) is the purchase handler: it
 * rechecks the level, spends coins to set an unlocked skill in GlobalData.ActiveSkills, and
 * refreshes the widgets. GlobalData.Skills holds unlock state, 0 locked and 1 unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuySkillManager : MonoBehaviour
{
    public GameObject[] PriceTitle;
    public GameObject[] PriceLockLevel;
    public GameObject[] PriceNoMoney;
    public Text[] LevelTitle;
    public Text MoneyTitle;
    public Slider ExpTitle;
    public GameObject[] Had;
    public GameObject[] Pen;
    public Sprite[] Equip;

      public AudioManager am;

    /// <summary>
    /// Coin cost per skill index, read by both BuySkill(int) and SkillManager.
    /// </summary>
    int[] Price = { 500, 1500, 2300, 5000 };

    private void Start()
    {
        BuySkill();
        SkillManager();
        TitleManager();
        PlayerManager();
    }

    // Update is called once per frame
    void Update()
    {
        MoneyTitle.text = GlobalData.Coin.ToString();
    }

    public void BuySkill(int _type)
    {
        // Logged before any check, so refused attempts are counted too.
        GoogleAnal.LogEventAnalitics("Buy", "Skill", _type.ToString(), 1);

        if (_type == 0)
        {
            if (GlobalData.Level < 15) return;
        }
        else if (_type == 1)
        {
            if (GlobalData.Level < 27) return;
        }
        else if (_type == 2)
        {
            if (GlobalData.Level < 33) return;
        }
        else if (_type == 3)
        {
            if (GlobalData.Level < 40) return;
        }

        // Only an unlocked, not yet active skill can be bought, and the early returns leave coins
        // unchanged. The brace block below runs whenever the coin check passes.
        if (GlobalData.Skills[_type] == 1)
        {
            if (GlobalData.ActiveSkills[_type]) return;

            if (GlobalData.Coin < Price[_type]) return;
            {
                GlobalData.ActiveSkills[_type] = true;
                GlobalData.Coin -= Price[_type];
                am.ButtonPlaySound("Buy");
            }

        }

        SkillManager();
    }
    
    /// <summary>
    /// Stops at the first unmet threshold. Because the thresholds rise with the index, this skips
    /// exactly the higher skills; e.g. at level 30, skills 0 and 1 unlock and the loop ends at 2.
    /// New unlocks are saved to PlayerPrefs as "Skills" plus the index.
    /// </summary>
    private void BuySkill()
    {
        for (int i = 0; i < GlobalData.Skills.Length; i++)

        {
            if (i == 0)
            {
                if (GlobalData.Level < 15) return;
            }
            else if (i == 1)
            {
                if (GlobalData.Level < 27) return;
            }
            else if (i == 2)
            {
                if (GlobalData.Level < 33) return;
            }
            else if (i == 3)
            {
                if (GlobalData.Level < 40) return;
            }

            if (GlobalData.Skills[i] == 0)
            {
                GlobalData.Skills[i] = 1;

                PlayerPrefs.SetInt("Skills" + i, GlobalData.Skills[i]);
            }
        }
    }
    /// <summary>
    /// Sets one of three looks per skill. A locked skill shows the level-lock widget. An unlocked,
    /// unaffordable one shows the no-money widget. Otherwise the price widget shows Equip[0] with
    /// its price child when buyable, or Equip[1] without it once bought.
    /// </summary>
    public void SkillManager()
    {

        for (int i = 0; i < GlobalData.Skills.Length; i++)
        {
            if (GlobalData.Skills[i] == 1)
            {
                bool _value = GlobalData.ActiveSkills[i];

                if (!_value)
                {
                    if (GlobalData.Coin < Price[i])
                    {
                        PriceTitle[i].SetActive(false);
                        PriceLockLevel[i].SetActive(false); 
                        PriceNoMoney[i].SetActive(true);
                    } 
                    else
                    {
                        PriceTitle[i].SetActive(true);
                        PriceLockLevel[i].SetActive(false); 
                        PriceNoMoney[i].SetActive(false); 
                        PriceTitle[i].GetComponent<Image>().sprite = Equip[0];
                        PriceTitle[i].transform.GetChild(0).gameObject.SetActive(true);
                        PriceLockLevel[i].SetActive(false);
                    }
 
                }
                else if (_value == true)
                {
                    PriceTitle[i].SetActive(true);
                    PriceTitle[i].GetComponent<Image>().sprite = Equip[1];
                    PriceTitle[i].transform.GetChild(0).gameObject.SetActive(false);
                    PriceLockLevel[i].SetActive(false);
                }
            }
            else
            {
                PriceTitle[i].SetActive(false);
                PriceLockLevel[i].SetActive(true);
                PriceNoMoney[i].SetActive(false);
            }
        }
    }

    private void TitleManager()
    {
        for (int i = 0; i < LevelTitle.Length; i++)
        {
            LevelTitle[i].text = GlobalData.Level.ToString();
        }

        // Index 2 is overwritten after the loop with Level + 1, so LevelTitle needs at least three
        // entries.
        LevelTitle[2].text = (GlobalData.Level + 1).ToString();

        ExpTitle.maxValue = GlobalData.UpLevelExp;
        ExpTitle.value = GlobalData.CurrentExp;
    }

    public void PlayerManager()
    {
        // Had and Pen are indexed up to GlobalData.Hat.Length, so both need that many entries;
        // only the entries equal to CurrentHand and CurrentPen are shown.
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
