/*
 * Closes the reward-video window on a left mouse press, grants coins based on the active scene,
 * then hides itself one second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VideoADS_Button : MonoBehaviour
{

    Animator anim;
    bool close;
    float timer = 1f;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        
        // While closing, counts down one second, then deactivates the object and resets the timer;
        // presses during that second are ignored.
        if (close)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                timer = 1f;
                close = false;
                gameObject.SetActive(false);
            }
        }
        if (Input.GetMouseButtonDown(0) && !close)
        {
            RewardADS();
        }
    }

    /// <summary>
    /// MainMenu and SelectLevel add 450 coins and refresh the shop or skill screen, and Game adds
    /// the round's money. Other scenes add nothing, but the coin total is still saved.
    /// </summary>
    void RewardADS()
    {
        anim.Play("Close_WindowVideoADS");
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                GlobalData.Coin += 450;
                FindObjectOfType<ShopManager>().Buttons("InitShop");
                break;
            case "SelectLevel":
                GlobalData.Coin += 450; 
                FindObjectOfType<BuySkillManager>().SkillManager();
                break;
            case "Game":
                GlobalData.Coin += FindObjectOfType<GameManager>().RoundMoney;
                break;
        }
        PlayerPrefs.SetInt("Coin", GlobalData.Coin); 
        close = true;
        if (GlobalData.Sound)
        {
            GetComponent<AudioSource>().Play();
        } 
    }
}
