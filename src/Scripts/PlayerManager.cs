/*
 * Dresses and poses the player figure. Init applies the chosen hat and pen sprites once. Each
 * frame MoveBody mirrors the body toward the side the mouse is on. MouseInput then points the
 * right hand at the held mouse, or in mini-boss mode faces the boss and relaxes the hand. The
 * public Hit jolts the hand by an angle tied to the facing.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

    public Sprite[] HatSprite;
    public Sprite[] PenSprite;

    public SpriteRenderer Hat, Pen;
    public GameObject RightHand;

    public GameManager gm;
    float RotZ;

    Camera mainCam;
    Transform myTransform;

    public GameObject MiniBoss;

    private void Start()
    {
        Init();
        mainCam = Camera.main;
        myTransform = transform;
    }
    private void Update()
    {
        if (gm.MiniBossMode)
        {
            // The boss is searched for by tag every frame in mini-boss mode. With no match
            // MiniBoss is null, which sends MouseInput to the mouse branch.
            MiniBoss = GameObject.FindWithTag("MiniBoss");
        }

        MoveBody();
        MouseInput();
    }
    private void Init()
    {
        Hat.sprite = HatSprite[GlobalData.CurrentHand];
        Pen.sprite = PenSprite[GlobalData.CurrentPen];
    }
    private void MoveBody()
    {
        if (!gm.BossMode)
        {
            // A mouse left of world x 0 gives a positive x scale, and right of it a negative one.
            // Boss mode uses 0.3 instead of 0.4.
            if (mainCam.ScreenToWorldPoint(Input.mousePosition).x < 0)
            {
                myTransform.localScale = new Vector2(.4f, .4f);
            }
            else
            {
                myTransform.localScale = new Vector2(-.4f, .4f);
            }
        }
        else
        {
            if (mainCam.ScreenToWorldPoint(Input.mousePosition).x < 0)
            {
                myTransform.localScale = new Vector2(.3f, .3f);
            }
            else
            {
                myTransform.localScale = new Vector2(-.3f, .3f);
            }
        }
    }
    private void MouseInput()
    {
        // This runs after MoveBody, so in mini-boss mode this facing overrides the mouse-based
        // one.
        if (gm.MiniBossMode && MiniBoss != null)
        {
            if (MiniBoss.transform.position.x > myTransform.position.x)
            {
                myTransform.localScale = new Vector2(-.4f, .4f);
            }
            else
            {
                myTransform.localScale = new Vector2(.4f, .4f);
            }
            RightHand.transform.rotation = Quaternion.Lerp(RightHand.transform.rotation, Quaternion.identity, Time.deltaTime * 2f);
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 difference = mainCam.ScreenToWorldPoint(Input.mousePosition) - RightHand.transform.position;
                difference.Normalize();

                // Gives the angle in degrees from the hand to the mouse, so straight up is 90. The
                // -145 or -15 offset depends on which half of the world the mouse is in.
                RotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

                if (mainCam.ScreenToWorldPoint(Input.mousePosition).x < 0)
                {
                    RightHand.transform.rotation = Quaternion.Euler(RightHand.transform.rotation.x, RightHand.transform.rotation.y, RotZ - 145);
                }
                else
                {
                    RightHand.transform.rotation = Quaternion.Euler(RightHand.transform.rotation.x, RightHand.transform.rotation.y, RotZ - 15);
                }
            }
            else
            {
                // On release the hand eases back to no rotation, closing a share of the gap each
                // frame.
                RightHand.transform.rotation = Quaternion.Lerp(RightHand.transform.rotation, Quaternion.identity, Time.deltaTime * 2f);
            }
        }
    }
    public void Hit()
    {
        // The double minus adds localScale.x*100 to z. Facing right (scale -0.4) turns the hand by
        // -40 degrees, and facing left (0.4) by +40.
        RightHand.transform.rotation = Quaternion.Euler(RightHand.transform.rotation.eulerAngles.x, RightHand.transform.rotation.eulerAngles.y, RightHand.transform.rotation.eulerAngles.z - - (myTransform.localScale.x * 100));
    }
}
