/*
 * Requests its own destruction after 3 seconds. With DeathEffect set, its audio follows the global
 * sound setting, and its sprite is hidden once TimeDestroy seconds have counted down.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour
{
    public bool DeathEffect;
    public float TimeDestroy;
    public float timer; 

    void Start()
    {
        timer = TimeDestroy;
    }

    void Update()
    {
        Destroy(gameObject, 3);

        if (DeathEffect)
        {
            GetComponent<AudioSource>().enabled = GlobalData.Sound;

            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else if (timer <= 0) 
            {
                GetComponent<SpriteRenderer>().enabled = false; 
            }
        }


    }
}
