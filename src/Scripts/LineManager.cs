/*
 * Controls a LineRenderer object during and after a mouse release. On mouse-up it schedules its
 * own destruction after 2.5 s and passes its _type to the shared Chain_Points. When colorCur is
 * set, SetColors tints the line toward the colour for its _type and then raises destroy. Update
 * then fades the line's alpha and destroys it within 0.12 s.
 */
using System.Collections;
using UnityEngine;

public class LineManager : MonoBehaviour
{
    public bool colorCur;
    public string _type;

    private bool destroy;
    private Chain_Points cp;

    private void Start()
    {
        // Holds the first Chain_Points found in the scene, and KillMagic is called on it at
        // mouse-up.
        cp = FindObjectOfType<Chain_Points>();
    }
    private void Update()
    {
        // Mouse-up gives the object 2.5 s to live even if colorCur never turns on.
        if (Input.GetMouseButtonUp(0))
        {
            Destroy(gameObject, 2.5f);
        }

        if (colorCur)
        {
            // A new coroutine starts on every frame while colorCur is true. Each frame therefore
            // applies one more lerp step toward the target colour. Destroy is set about 0.25 s
            // after the first coroutine starts, or 0.15 s for "none".
            StartCoroutine(SetColors(_type));

            if (destroy)
            {
                // Only the alpha is lerped toward 0, at rate Time.deltaTime*20, so the line fades
                // in place. The 0.12 s Destroy call ends the fade.
                GetComponent<LineRenderer>().startColor = Color.Lerp(GetComponent<LineRenderer>().startColor, new Color(GetComponent<LineRenderer>().startColor.r, GetComponent<LineRenderer>().startColor.g, GetComponent<LineRenderer>().startColor.b, 0), Time.deltaTime * 20);
                GetComponent<LineRenderer>().endColor = Color.Lerp(GetComponent<LineRenderer>().endColor, new Color(GetComponent<LineRenderer>().endColor.r, GetComponent<LineRenderer>().endColor.g, GetComponent<LineRenderer>().endColor.b, 0), Time.deltaTime * 20);

                Destroy(gameObject, .12f);
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            cp.KillMagic(_type);
        }     
    }
    private IEnumerator SetColors(string _type)
    {
        switch (_type)
        {
            // Each shape case lerps both ends toward its colour, given as 0–255 channel values
            // divided by 255. It then waits 0.25 s and sets destroy. "none" skips the tint and
            // sets destroy after 0.15 s. Any other _type does nothing, so the line then only goes
            // away through the mouse-up timer.
            case "V":
                GetComponent<LineRenderer>().startColor = Color.Lerp(GetComponent<LineRenderer>().startColor, new Color(63f/255f,171f/255f,227f/255f), Time.deltaTime * 8);
                GetComponent<LineRenderer>().endColor = Color.Lerp(GetComponent<LineRenderer>().endColor, new Color(63f / 255f, 171f / 255f, 227f / 255f), Time.deltaTime * 8);
                
                yield return new WaitForSeconds(0.25f);
                destroy = true;
                yield return new WaitForSeconds(0.05f);
                break;
            case "Z":
                GetComponent<LineRenderer>().startColor = Color.Lerp(GetComponent<LineRenderer>().startColor, new Color(131f/255f,197f/255f,80f/255f), Time.deltaTime * 8);
                GetComponent<LineRenderer>().endColor = Color.Lerp(GetComponent<LineRenderer>().endColor, new Color(131f / 255f, 197f / 255f, 80f / 255f), Time.deltaTime * 8);

                yield return new WaitForSeconds(0.25f);
                destroy = true;
                yield return new WaitForSeconds(0.05f);
                break;
            case "I":
                GetComponent<LineRenderer>().startColor = Color.Lerp(GetComponent<LineRenderer>().startColor, new Color(246f / 255f, 100f / 255f, 160f / 255f), Time.deltaTime * 8);
                GetComponent<LineRenderer>().endColor = Color.Lerp(GetComponent<LineRenderer>().endColor, new Color(246f / 255f, 100f / 255f, 160f / 255f), Time.deltaTime * 8);

                yield return new WaitForSeconds(0.25f);
                destroy = true;
                yield return new WaitForSeconds(0.05f);
                break;
            case "-":
                GetComponent<LineRenderer>().startColor = Color.Lerp(GetComponent<LineRenderer>().startColor, new Color(105f / 255f, 88f / 255f, 164f / 255f), Time.deltaTime * 8);
                GetComponent<LineRenderer>().endColor = Color.Lerp(GetComponent<LineRenderer>().endColor, new Color(105f / 255f, 88f / 255f, 164f / 255f), Time.deltaTime * 8);

                yield return new WaitForSeconds(0.25f);
                destroy = true;
                yield return new WaitForSeconds(0.05f);
                break;
            case "none":
                yield return new WaitForSeconds(0.15f);
                destroy = true;
                break;
        }
    }
}
