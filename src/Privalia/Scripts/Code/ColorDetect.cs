/*
 * Logs the color set on the component once when it starts.
 */
using UnityEngine;

public class ColorDetect : MonoBehaviour
{
    public Color color;

    void Start()
    {
        Debug.Log(color);
    }

}
