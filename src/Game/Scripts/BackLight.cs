/*
 * Each frame, pulses the alpha of the Image between 0.5 and 1 with PingPong over time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackLight : MonoBehaviour
{
    private Image image;

    void Start()
    {
        image = GetComponent<Image>();
    }

    // The door glows: its colour pulses
    void Update()
    {
        image.color = new Color(1f, 1f, 1f, 0.5f + Mathf.PingPong(Time.time, 0.5f));
    }
}
