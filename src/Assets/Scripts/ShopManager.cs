/*
 * Runs the hat and pen shop. BuyHat and BuyPen check a level gate for each item, then either buy
 * an unowned item, taking its price in coins, or equip an owned one, and save the changed
 * GlobalData fields to PlayerPrefs. Every change ends with the same refresh: PenManager,
 * HatManager, then InitShopObject. Together they redraw the worn models and the owned or equipped
 * sprites, and for items 1 to 3 they choose which of the price, no-money or level-lock panels
 * shows. Ownership, the equipped indices, coins and level all live in static GlobalData. Model
 * switching goes through a SkillManager that must sit on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour

{
    /// <summary>
    /// Worn hat models, indexed by item number; HatManager keeps only the one at
    /// GlobalData.CurrentHand active.
    /// </summary>
    public GameObject[] Accessories;
    public GameObject[] Pen;
    /// <summary>
    /// Panel for each hat item. Its first child is hidden once the item is owned, and its Image
    /// then shows one of the Equip sprites.
    /// </summary>
    public GameObject[] PanelPriceHat; 
    /// <summary>
    /// The lock-level and no-money arrays for both hats and pens are indexed one below the item
    /// number: entry 0 belongs to item 1 and entry 2 to item 3.
    /// </summary>
    public GameObject[] PanelPriceHatLockLevel; 
    public GameObject[] PanelPriceHatNoMoney; 
    public GameObject[] PanelPricePen; 
    public GameObject[] PanelPricePenLockLevel; 
    public GameObject[] PanelPricePenNoMoney; 
    public GameObject Had_Window, Pen_Window;
    public Image Had_Button, Pen_Button;
    public Sprite[] Had_Sprite_Button, Pen_Sprite_Button;
    /// <summary>
    /// Equip[0] marks an owned item that is not worn, and Equip[1] marks the one being worn.
    /// </summary>
    public Sprite[] Equip;
    /// <summary>
    /// Coin price for each item index. Item 0 costs 0, and BuyHat sets no level gate for it.
    /// Example: item 3 needs 4500 coins.
    /// </summary>
    int[] priceHad = new int[] { 0, 1000, 2000, 4500 };
    /// <summary>
    /// Pen prices use the same index scheme and are checked in BuyPen and InitShopObject.
    /// </summary>
    int[] pricePen = new int[] { 0, 1300, 2400, 9000 };
    public AudioManager am;

    /// <summary>
    /// Builds the first shop display from the current GlobalData values.
    /// </summary>
    void Start()
    {
        InitShopObject();
        HatManager();
        PenManager();
    }

    void Update()
    {
        Debug.Log(GlobalData.Hat[1]);
    }

    /// <summary>
    /// Handles a tap on hat item _count (0 to 3). Items 1, 2 and 3 need player levels 10, 20 and
    /// 30; a request below the gate returns with no change and no sound.
    /// </summary>
    public void BuyHat(int _count)
    {
        if(_count == 1 && GlobalData.Level < 10)
        {
            return;
        }else if(_count == 2 && GlobalData.Level < 20)
        {
            return;
        }else if(_count == 3 && GlobalData.Level < 30)
        {
            return;
        }
        // Hat[_count] is 0 for an unowned hat and 1 for an owned one. Any other value matches
        // neither case and only refreshes the display.
        switch (GlobalData.Hat[_count])
        {
            case 0:
                // Too few coins ends the call with nothing changed.
                if (GlobalData.Coin < priceHad[_count])
                {
                    return;
                }
                // Buying also equips the item. Example: BuyHat(2) at level 20 with 2500 coins sets
                // Hat[2] = 1 and CurrentHand = 2, and leaves 500 coins.
                GlobalData.Hat[_count] = 1;
                GlobalData.CurrentHand = _count;
                GlobalData.Coin -= priceHad[_count];
                // Coins, ownership (key "Hat" plus the index) and the equipped hat are saved
                // together, so a restart keeps the purchase.
                PlayerPrefs.SetInt("Coin", GlobalData.Coin);
                PlayerPrefs.SetInt("Hat" + _count, GlobalData.Hat[_count]);
                PlayerPrefs.SetInt("CurrentHand", GlobalData.CurrentHand);
                Accessories[_count].SetActive(true);
                am.ButtonPlaySound("Buy");
                break;
            case 1:
                // Tapping the hat already worn returns early, which skips the sound and the
                // refresh.
                if (GlobalData.CurrentHand == _count)
                {
                    return;
                }
                GlobalData.CurrentHand = _count;
                PlayerPrefs.SetInt("CurrentHand", GlobalData.CurrentHand);
                Accessories[_count].SetActive(true);
                am.ButtonPlaySound("Button");
                break;
        }
        // Redraws everything: both managers resync the models through SkillManager.PlayerManager,
        // then the price panels are recomputed from the new coin total.
        PenManager();
        HatManager();
        InitShopObject();
    }

    /// <summary>
    /// Calls SkillManager.PlayerManager, then makes only the equipped hat active. For each owned
    /// hat it hides the panel's first child and sets Equip[1] for the worn hat and Equip[0] for the
    /// others; panels of unowned hats are left as they are.
    /// </summary>
    void HatManager()
    {
        GetComponent<SkillManager>().PlayerManager();
        for (int i = 0; i < Accessories.Length; i++)
        {
            Accessories[GlobalData.CurrentHand].SetActive(true);
            if(i!= GlobalData.CurrentHand)
            {
                Accessories[i].SetActive(false);
            }
            if (GlobalData.Hat[i] == 1)
            {
                PanelPriceHat[i].transform.GetChild(0).gameObject.SetActive(false);
                if (i != GlobalData.CurrentHand)
                {
                    PanelPriceHat[i].GetComponent<Image>().sprite = Equip[0];
                }
                else if(i == GlobalData.CurrentHand)
                {
                    PanelPriceHat[i].GetComponent<Image>().sprite = Equip[1];
                }
            }
        }
         
    }

    /// <summary>
    /// Same flow as BuyHat but for pens. Items 1 to 3 need levels 13, 23 and 33, prices come from
    /// pricePen, and the PlayerPrefs keys are "Pen" plus the index and "CurrentPen".
    /// </summary>
    public void BuyPen(int _count)
    {
        if (_count == 1 && GlobalData.Level < 13)
        {
            return;
        }
        else if (_count == 2 && GlobalData.Level < 23)
        {
            return;
        }
        else if (_count == 3 && GlobalData.Level < 33)
        {
            return;
        }
        switch (GlobalData.Pen[_count])
        {
            case 0:
                if (GlobalData.Coin < pricePen[_count])
                {
                    return;
                }
                // Example: BuyPen(1) at level 13 with 1300 coins buys and equips pen 1 and leaves
                // 0 coins.
                GlobalData.Pen[_count] = 1;
                GlobalData.CurrentPen = _count;
                GlobalData.Coin -= pricePen[_count];
                PlayerPrefs.SetInt("Coin", GlobalData.Coin);
                PlayerPrefs.SetInt("Pen" + _count, GlobalData.Pen[_count]);
                PlayerPrefs.SetInt("CurrentPen", GlobalData.CurrentPen);
                Pen[_count].SetActive(true);
                am.ButtonPlaySound("Buy");
                break;
            case 1:
                if (GlobalData.CurrentPen == _count)
                {
                    return;
                }
                GlobalData.CurrentPen = _count;
                PlayerPrefs.SetInt("CurrentPen", GlobalData.CurrentPen);
                Pen[_count].SetActive(true);
                am.ButtonPlaySound("Button");
                break;
        }
        PenManager();
        HatManager();
        InitShopObject();
    }

    /// <summary>
    /// Pen version of HatManager, keyed by GlobalData.CurrentPen and GlobalData.Pen. It loops over
    /// Pen.Length, so PanelPricePen needs at least that many entries.
    /// </summary>
    void PenManager()
    {
        GetComponent<SkillManager>().PlayerManager(); 
        for (int i = 0; i < Pen.Length; i++)
        {
            Pen[GlobalData.CurrentPen].SetActive(true);
            if (i != GlobalData.CurrentPen)
            {
                Pen[i].SetActive(false);
            }
            if (GlobalData.Pen[i] == 1)
            {
                PanelPricePen[i].transform.GetChild(0).gameObject.SetActive(false);
                if (i != GlobalData.CurrentPen)
                {
                    PanelPricePen[i].GetComponent<Image>().sprite = Equip[0];
                }
                else if (i == GlobalData.CurrentPen)
                {
                    PanelPricePen[i].GetComponent<Image>().sprite = Equip[1];
                }
            }
        }
    }

    /// <summary>
    /// Entry point for UI buttons. "Costume_button" shows the hat window and "Magic_button" the pen
    /// window; each swaps the two tab sprites, using index 0 for the active tab and 1 for the
    /// other. "InitShop" reruns the full refresh, as VideoADS_Button does after adding coins.
    /// Unknown strings do nothing.
    /// </summary>
    public void Buttons(string _type)
    {
        switch (_type)
        {
          case "Costume_button":
                Had_Window.SetActive(true); 
                Had_Button.sprite = Had_Sprite_Button[0];
                Pen_Window.SetActive(false);
                Pen_Button.sprite = Pen_Sprite_Button[1];
                break;
            case "Magic_button":
                Had_Window.SetActive(false);
                Had_Button.sprite = Had_Sprite_Button[1];
                Pen_Window.SetActive(true);
                Pen_Button.sprite = Pen_Sprite_Button[0];
                break;
            case "InitShop":
                PenManager();
                HatManager();
                InitShopObject();
                break;
        }
    }
    
    /// <summary>
    /// Picks one of three panels for items 1 to 3 of each kind: price, no-money or level-lock. Hats
    /// check ownership first, so an owned hat keeps its price panel visible. Pens check the level
    /// first.
    /// </summary>
    void InitShopObject()
    {
        // Example: at level 15 with 1500 coins, unowned hat 1 reaches the last branch (1500 >=
        // 1000) and shows its price panel. Hat 2 at the same level hits the Level < 20 branch and
        // shows its lock panel.
        if (GlobalData.Hat[1] >= 1)
        {
            PanelPriceHat[1].SetActive(true);
            PanelPriceHatNoMoney[0].SetActive(false);
            PanelPriceHatLockLevel[0].SetActive(false);
        } else if (GlobalData.Level < 10)
        {
            PanelPriceHat[1].SetActive(false);
            PanelPriceHatNoMoney[0].SetActive(false);
            PanelPriceHatLockLevel[0].SetActive(true);
        }
        else if(GlobalData.Level >= 10 && GlobalData.Coin < priceHad[1])
        {
            if(GlobalData.Hat[1] >= 1)
            {
                return;
            }
            PanelPriceHat[1].SetActive(false);
            PanelPriceHatNoMoney[0].SetActive(true);
            PanelPriceHatLockLevel[0].SetActive(false); 
        } else if(GlobalData.Level >= 10 && GlobalData.Coin >= priceHad[1])
        {
            PanelPriceHat[1].SetActive(true);
            PanelPriceHatNoMoney[0].SetActive(false);
            PanelPriceHatLockLevel[0].SetActive(false);
        }
       

        if (GlobalData.Hat[2] >= 1)
        {
            PanelPriceHat[2].SetActive(true);
            PanelPriceHatNoMoney[1].SetActive(false);
            PanelPriceHatLockLevel[1].SetActive(false);
        }
        else if(GlobalData.Level < 20)
        {
            PanelPriceHat[2].SetActive(false);
            PanelPriceHatNoMoney[1].SetActive(false);
            PanelPriceHatLockLevel[1].SetActive(true);
        }
        else if (GlobalData.Level >= 20 && GlobalData.Coin < priceHad[2])
        {
            if (GlobalData.Hat[2] >= 1)
            {
                return;
            }
            PanelPriceHat[2].SetActive(false);
            PanelPriceHatNoMoney[1].SetActive(true);
            PanelPriceHatLockLevel[1].SetActive(false);
        } else if(GlobalData.Level >= 20 && GlobalData.Coin >= priceHad[2])
        {
            PanelPriceHat[2].SetActive(true);
            PanelPriceHatNoMoney[1].SetActive(false);
            PanelPriceHatLockLevel[1].SetActive(false);
        }
       

        if (GlobalData.Hat[3] == 1)
        {
            PanelPriceHat[3].SetActive(true);
            PanelPriceHatNoMoney[2].SetActive(false);
            PanelPriceHatLockLevel[2].SetActive(false);
        } else if (GlobalData.Level < 30)
        {
            PanelPriceHat[3].SetActive(false);
            PanelPriceHatNoMoney[2].SetActive(false);
            PanelPriceHatLockLevel[2].SetActive(true);
        }
        else if (GlobalData.Level >= 30 && GlobalData.Coin < priceHad[3])
        {
            if (GlobalData.Hat[3] >= 1)
            {
                return;
            }
            PanelPriceHat[3].SetActive(false);
            PanelPriceHatNoMoney[2].SetActive(true);
            PanelPriceHatLockLevel[2].SetActive(false);
        }else if(GlobalData.Level >= 30 && GlobalData.Coin >= priceHad[3])
        {
            PanelPriceHat[3].SetActive(true);
            PanelPriceHatNoMoney[2].SetActive(false);
            PanelPriceHatLockLevel[2].SetActive(false);
        }

        // The no-money panel for a pen appears only when the pen is unowned (Pen[1] == 0) and its
        // price is more than the coins held.
        if (GlobalData.Level < 13)
        {
            PanelPricePen[1].SetActive(false);
            PanelPricePenNoMoney[0].SetActive(false);
            PanelPricePenLockLevel[0].SetActive(true);
        }
        else if (GlobalData.Level >= 13 && GlobalData.Coin < pricePen[1] && GlobalData.Pen[1] == 0)
        {
            PanelPricePen[1].SetActive(false);
            PanelPricePenNoMoney[0].SetActive(true);
            PanelPricePenLockLevel[0].SetActive(false);
        }
        else if (GlobalData.Level >= 13 && GlobalData.Coin >= pricePen[1])
        {
            PanelPricePen[1].SetActive(true);
            PanelPricePenNoMoney[0].SetActive(false);
            PanelPricePenLockLevel[0].SetActive(false);
        }


        if (GlobalData.Level < 23)
        {
            PanelPricePen[2].SetActive(false);
            PanelPricePenNoMoney[1].SetActive(false);
            PanelPricePenLockLevel[1].SetActive(true);
        }
        else if (GlobalData.Level >= 23 && GlobalData.Coin < pricePen[2] && GlobalData.Pen[2] == 0)
        {
            PanelPricePen[2].SetActive(false);
            PanelPricePenNoMoney[1].SetActive(true);
            PanelPricePenLockLevel[1].SetActive(false);
        }
        else if (GlobalData.Level >= 23 && GlobalData.Coin >= pricePen[2])
        {
            PanelPricePen[2].SetActive(true);
            PanelPricePenNoMoney[1].SetActive(false);
            PanelPricePenLockLevel[1].SetActive(false);
        }

        if (GlobalData.Level < 33)
        {
            PanelPricePen[3].SetActive(false);
            PanelPricePenNoMoney[2].SetActive(false);
            PanelPricePenLockLevel[2].SetActive(true);
        }
        else if (GlobalData.Level >= 33 && GlobalData.Coin < pricePen[3] && GlobalData.Pen[3] == 0)
        {
            PanelPricePen[3].SetActive(false);
            PanelPricePenNoMoney[2].SetActive(true);
            PanelPricePenLockLevel[2].SetActive(false);
        }
        else if (GlobalData.Level >= 33 && GlobalData.Coin >= pricePen[3])
        {
            PanelPricePen[3].SetActive(true);
            PanelPricePenNoMoney[2].SetActive(false);
            PanelPricePenLockLevel[2].SetActive(false);
        }
    }
}
