/*
 * Closes the first-play tutorial panel, records in PlayerPrefs that it was seen, and unpauses the
 * game.
 */
using UnityEngine;

public class Learning : MonoBehaviour {

    public LineRenderer line;
    public GameObject LearningPanel;

    public GameManager gm;

    void Start () {
        // Raises the line's sorting order so it draws above lower-ordered sprites.
        line.sortingOrder = 9;
    }


    public void CloseLearning()
    {
        GlobalData.FirstPlay = 1;

        PlayerPrefs.SetInt("FirstPlay", GlobalData.FirstPlay);
        LearningPanel.SetActive(false);
        gm.OnPause = false;
    }
}
