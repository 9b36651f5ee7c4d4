/*
 * Controls the level-select map of doors. Awake restores the tower position saved when this scene
 * was last left, or records the scene's starting position. Init styles each door from
 * GlobalData.OpenedLevel, where 0, 1 and 2 pick the closed, highlighted and opened looks, and may
 * attach the rewarded-video button to an opened door. LoadLevel is the shared click handler:
 * special codes close the skill panel, return to the main menu or start the chosen level. A door
 * number either opens the skill panel or, for boss doors, loads the boss scene at once. Scene
 * changes go through LevelLoad, which saves the tower position and plays a fade first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DoorManager : MonoBehaviour
{
    public GameObject[] Doors;
    public Sprite[] OpenedDoor;
    public Sprite[] CloseDoor;
    public Animator BlackPlanel;
    public Animator Scenaries;
    public GameObject ScenariesObj;
    public GameObject FlagWin;
    public GameObject ObjectWin;
    public GameObject HomeButton;
    public GameObject Skills;
    public Transform Tower;
    public GameObject Player;

    public GameObject VideoHandButton;
    public GameObject WindowsVideoAds;

    int NumerLevelReady;

    bool IsVideoShow;

    private void Awake()
    {
        Debug.Log(GlobalData.TowerPosition);

        // A zero vector means no position has been saved yet, so the scene's own placement is kept
        // and stored as the start.
        if (GlobalData.TowerPosition != Vector2.zero)
        {
            Tower.position = GlobalData.TowerPosition;
        }
        else
        {
            GlobalData.StartTowerPosition = Tower.position;
        }
    }

    void Start()
    {
        Init();     

        if (GlobalData.FirstPlay == 0)
        {       
            StartCoroutine(LoadScenaries());
        }
    }

    private void Init()
    {
        // Index 21 is the last door; when its state is 2, the end-of-game flag, object and player
        // animation are shown.
        if (GlobalData.OpenedLevel[21] == 2)
        {
            FlagWin.SetActive(true);
            ObjectWin.SetActive(true);
            Player.GetComponent<Animator>().Play("PlayerEndGame");
        }

        for (int i = 0; i < GlobalData.OpenedLevel.Length; i++)
        {
            switch (GlobalData.OpenedLevel[i])
        {
                case 0:
                    Doors[i].GetComponent<Image>().sprite = CloseDoor[i];
                    Doors[i].transform.GetChild(0).gameObject.SetActive(true);
                    break;

                case 1:
                    Doors[i].GetComponent<Image>().sprite = CloseDoor[i];
                    Doors[i].GetComponent<BackLight>().enabled = true;
                    Doors[i].transform.GetChild(0).gameObject.SetActive(false);
                    break;

                case 2:
                    Doors[i].GetComponent<Image>().sprite = OpenedDoor[i];
                    Doors[i].transform.GetChild(0).gameObject.SetActive(false);

                    // Random.Range(0, 15) yields 0 to 14, so each opened door has a one-in-fifteen
                    // chance. If several doors win, the last one processed keeps the button.
                    int _videoChance = Random.Range(0, 15);

                    if (_videoChance == 10)
                    {
                        VideoHandButton.transform.SetParent(Doors[i].transform);

                        // Doors 0–5 and 12–17 place the button at x -20.43; doors 6–11 and 18–21
                        // centre it.
                        if (i >= 0 && i <= 5 || i >= 12 && i <= 17)
                        {
                            VideoHandButton.transform.localPosition = new Vector2(-20.43f, -16.72f);
                        }
                        else if (( i >= 6 && i <= 11 || i >= 18 && i <= 21))
                        {
                            VideoHandButton.transform.localPosition = new Vector2(0, -16.72f);
                        } 
               
                    }


                    // Every opened door except the last is resized to 171.5 by 147.8.
                    if (i != 21)
                    {
                        Doors[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 171.5f);
                        Doors[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 147.8f);
                    
                    }
                    break;
            }
        }
    }

    public void LoadLevel(int numerLevel)
    {
        GoogleAnal.LogEventAnalitics("Play", "Stage", numerLevel.ToString(), 1);

        // Code 77 is handled before the OpenedLevel check. Codes 66 and 88 act only if the door
        // held in NumerLevelReady, initially 0, is not locked.
        if (numerLevel == 77)
        {
            StartCoroutine(CloseSkills());
            return;
        }
        if (GlobalData.OpenedLevel[NumerLevelReady] == 0) return;
        if (numerLevel == 66)
        {
            // Returning to the main menu clears all bought skills.
            for (int i = 0; i < GlobalData.ActiveSkills.Length; i++)
            {
                GlobalData.ActiveSkills[i] = false;
            }
          
            StartCoroutine(LevelLoad("MainMenu"));     
        }
        else if (numerLevel == 88)
        {
            GlobalData.LevelGame = NumerLevelReady;
             // Coins are saved before entering the game scene.
             PlayerPrefs.SetInt("Coin", GlobalData.Coin);
            StartCoroutine(LevelLoad("Game"));
        }
        else if(GlobalData.OpenedLevel[numerLevel] != 0)
        {
            // Doors 5, 10, 15 and 21 load GameBoss directly. Any other open door only shows the
            // Skills panel and remembers the door, so a later 88 starts it.
            if (numerLevel != 5 && numerLevel != 10 && numerLevel != 15 && numerLevel != 21)
            {
                Skills.SetActive(true);
                NumerLevelReady = numerLevel;

            } else
            {
               GlobalData.LevelGame = numerLevel;
                StartCoroutine(LevelLoad("GameBoss"));
            }
        
        }
    }

    /// <summary>
    /// IsVideoShow is never cleared here, so the 450-coin reward is granted at most once per scene
    /// load.
    /// </summary>
    public void RewardedVideo()
    {
        if (IsVideoShow) return;

        GlobalData.Coin = GlobalData.Coin + 450;
        PlayerPrefs.SetInt("Coin", GlobalData.Coin);
        WindowsVideoAds.SetActive(true);
        IsVideoShow = true;
    }

    IEnumerator CloseSkills()
    {
        Skills.GetComponent<Animator>().Play("CloseMode");

        yield return new WaitForSeconds(0.4f);

        Skills.SetActive(false);
    }

    IEnumerator LevelLoad(string name)
    {
        Debug.Log(Tower.position);

        // Awake reads this value back when the map loads again; the 0.4 s wait lets the fade play
        // before the scene is replaced.
        GlobalData.TowerPosition = Tower.position;

        BlackPlanel.Play("BlackPanelOpen");

        yield return new WaitForSeconds(0.4f);

        SceneManager.LoadScene(name);
    }

    /// <summary>
    /// Runs only when GlobalData.FirstPlay is 0, and the Home button stays hidden for the 9 s the
    /// intro plays.
    /// </summary>
    IEnumerator LoadScenaries()
    {
        yield return new WaitForSeconds(0.3f);

        HomeButton.SetActive(false);
        ScenariesObj.SetActive(true);

        Scenaries.enabled = true;
        Scenaries.Play("ScensFirsAnimations");

        yield return new WaitForSeconds(9f);

        ScenariesObj.SetActive(false);
        Scenaries.enabled = false;
        HomeButton.SetActive(true);
    }

}
