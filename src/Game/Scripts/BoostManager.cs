/*
 * Drives the in-game boost buttons. On start, each button is clickable only if its
 * GlobalData.ActiveSkills entry is set. Each frame a per-button cooldown in timer counts down and
 * shows as whole seconds in the button's first child Text. Buttons is the click handler: it
 * triggers the effect and starts that button's cooldown. Index 0 is the shield, which Update hides
 * again after five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostManager : MonoBehaviour
{
    public GameObject[] BoostButton;
    public GameObject Shield;
    [Space(20)]
    public GameManager _gameManager;

    private float timerLifeEffect;
    private float timerShieldEffect;
    /// <summary>
    /// Cooldown seconds left per button, indexed like BoostButton and GlobalData.ActiveSkills;
    /// ManagerButton walks all four, so both arrays need at least four entries.
    /// </summary>
    private float[] timer = new float[4];

    private void Start()
    {
        Init();
    }

    void Update()
    {
        ManagerButton();

        if (Shield.activeInHierarchy)
        {
            timerShieldEffect -= Time.deltaTime;

            if (timerShieldEffect <= 0)
            {
                Shield.SetActive(false);
            }
        }
        else
        {
            // Held at 5 while the shield is hidden, so every activation starts a fresh five-second
            // countdown.
            timerShieldEffect = 5;
        }
    }
    private void Init()
    {
        for (int i = 0; i < BoostButton.Length; i++)
        {
            BoostButton[i].GetComponent<Button>().interactable = GlobalData.ActiveSkills[i];
        }
    }
    private void ManagerButton()
    {
        for (int i = 0; i < timer.Length; i++)
        {
            if (GlobalData.ActiveSkills[i])
            {
                if (timer[i] > 0)
                {
                    timer[i] -= Time.deltaTime;
                    BoostButton[i].GetComponent<Button>().interactable = false;
                    BoostButton[i].transform.GetChild(0).gameObject.SetActive(true);
                    // The "0" format rounds to whole seconds, e.g. 24.6 shows as 25.
                    BoostButton[i].transform.GetChild(0).GetComponent<Text>().text = timer[i].ToString("0");
                }
                else
                {
                    // This returns from the whole method, so buttons after one whose skill is 0
                    // are not refreshed this frame.
                    if (GlobalData.Skills[i] == 0) return;

                    BoostButton[i].GetComponent<Button>().interactable = true;
                    BoostButton[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }
    public void Buttons(int num)
    {
        switch (num)
        {
            case 3:
                _gameManager.Boost(3);
                timer[3] = 30;
                _gameManager.PlayerHealth = 10;
                break;

            case 2:
                _gameManager.Boost(2);
                timer[2] = 25;
                break;

            case 1:
                _gameManager.Boost(1);
                timer[1] = 25;
                break;

            case 0:
                Shield.SetActive(true);
                timer[0] = 15;
                break;
        }
    }
}
