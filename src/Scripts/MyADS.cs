/*
 * Downloads an image for each URL in wwwIcon, one after another, and puts each on the Image at the
 * same index in sprite. OpenUrl opens a link through Application.OpenURL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyADS : MonoBehaviour
{
    public string[] wwwIcon;
    public Image[] sprite;

    private int _currentDay;

    void Start()
    {
        StartCoroutine(LoadImageUrl());
        if (PlayerPrefs.HasKey("day"))
        {
            _currentDay = PlayerPrefs.GetInt("day");
        }

    }
    IEnumerator LoadImageUrl()
    {
        for (int i = 0; i < wwwIcon.Length; i++)
        {
            WWW www = new WWW(wwwIcon[i]);
            yield return www;
            // Index 4 takes a 960x540 rect and every other index a 100x100 rect. Each texture must
            // be at least that large, and sprite needs an entry for every URL.
            if (i != 4)
            {
                Sprite mySprite = Sprite.Create(www.texture, new Rect(0, 0, 100, 100), new Vector2(.1f, .1f));
                sprite[i].sprite = mySprite;
            }
            else
            {
                Sprite mySprite = Sprite.Create(www.texture, new Rect(0, 0, 960, 540), new Vector2(.1f, .1f));
                sprite[i].sprite = mySprite;
            }
        }
        yield return new WaitForSeconds(.2f);
    }
    public void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }
}
