/*
 * Shows and toggles the music and sound flags held in GlobalData. Init matches each button's
 * sprite to its flag. Setting swaps the sprite and flips the flag for the named setting, and
 * nothing here saves the flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour {

    public GameObject Music, Sound;

    /// <summary>
    /// Index 0 holds the music sprites and index 1 the sound sprites. Both Music and Sound need an
    /// Image component.
    /// </summary>
    public Sprite[] ButtonOn, ButtonOff;
    private void Start()
    {
        Init();
    }

    private void Init()
    {
        if (GlobalData.Music)
        {
            Music.GetComponent<Image>().sprite = ButtonOn[0];
        }
        else
        {
            Music.GetComponent<Image>().sprite = ButtonOff[0];
        }
        if (GlobalData.Sound)
        {
            Sound.GetComponent<Image>().sprite = ButtonOn[1];
        }
        else
        {
            Sound.GetComponent<Image>().sprite = ButtonOff[1];
        }
    }

    /// <summary>
    /// The sprite is chosen from the old value before the flag flips. Unknown names change nothing.
    /// </summary>
    public void Setting(string _type)
    {
        switch(_type)
        {
            case "Music":
                if (GlobalData.Music)
                {
                    Music.GetComponent<Image>().sprite = ButtonOff[0];
                }
                else
                {
                    Music.GetComponent<Image>().sprite = ButtonOn[0];
                }
                GlobalData.Music = !GlobalData.Music;
                break;
            case "Sound":
                if (GlobalData.Sound)
                {
                    Sound.GetComponent<Image>().sprite = ButtonOff[1];
                }
                else
                {
                    Sound.GetComponent<Image>().sprite = ButtonOn[1];
                }
                GlobalData.Sound = !GlobalData.Sound;
                break;
        }
    }
}
