/*
 * Parallax: as ContentScroll moves away from GlobalData.StartTowerPosition, two backgrounds drop
 * from y 12.6 at different rates. At distance 10, Bg1 sits at 9.6 and Big2 at 6.1. Distance has no
 * sign, so moving either way lowers them.
 */
using UnityEngine;

public class ScrollManager : MonoBehaviour
{

    public GameObject Bg1;
    public GameObject Big2, ContentScroll;
    Vector2 StartPosContentScroll;

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        MoveBg();
    }

    private void Init()
    {
        StartPosContentScroll = GlobalData.StartTowerPosition;
    }
    private void MoveBg()
    {
        float distance = Vector2.Distance(StartPosContentScroll, ContentScroll.transform.position);
        Bg1.transform.position = new Vector2(Bg1.transform.position.x, 12.6f - (distance * 0.3f));
        Big2.transform.position = new Vector2(Big2.transform.position.x, 12.6f - (distance * 0.65f));

    }
}
