/*
 * Each frame, keeps Music playing or stopped to match GlobalData.Music. ButtonPlaySound plays
 * every source in Sounds whose object name matches, unless GlobalData.Sound is off.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] Sounds;
    public AudioSource Music;

    void Update()
    {
        if (GlobalData.Music)
        {
            if (!Music.isPlaying)
            {
                Music.Play();
            }
        }
        else if (Music.isPlaying)
        {
            Music.Stop();
        }
    }

    public void ButtonPlaySound(string _name)
    {
        if (!GlobalData.Sound)
        {
            return;
        }
        for (int i = 0; i < Sounds.Length; i++)
        {
            if (Sounds[i].name == _name)
            {
                Sounds[i].Play();
            }
        }
    }
}
