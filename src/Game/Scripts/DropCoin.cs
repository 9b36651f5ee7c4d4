/*
 * Moves a pickup toward _endBossPosition in boss mode or _endPosition otherwise. Within one unit
 * it awards once, 10 coins to global and round money or 5 experience, then animates and is
 * destroyed 0.4 s later.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour
{
    public Vector2 _endPosition;
    public Vector2 _endBossPosition;
    public float smooth;
    public float TimeDestroy;
    public bool Coin;

    private float dist;
    private Animator anim;
    private GameManager gm;

    private bool active = true;
    

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Init();
    }

    private void Init()
    {

        if (!gm.BossMode)
        {
            // Lerp covers a fixed share of the remaining gap; e.g. smooth 5 at 60 fps moves about
            // 8% per frame, so it slows near the target.
            transform.position = Vector2.Lerp(transform.position, _endPosition, Time.deltaTime * smooth);
            dist = Vector2.Distance(transform.position, _endPosition);
        }
        else
        {
            transform.position = Vector2.Lerp(transform.position, _endBossPosition, Time.deltaTime * smooth);
            dist = Vector2.Distance(transform.position, _endBossPosition);
        }


        if (dist < 1)
        {
            if (!active) return;

            if (Coin)
            {
                GlobalData.Coin += 10;
                gm.RoundMoney += 10;
            }
            else
                GlobalData.CurrentExp += 5;

            anim.Play("DropObject");
            Destroy(gameObject, 0.4f);
            active = false;
        }

        if (!Coin)
        {
            transform.Rotate(0, 0, 5);
        }
    }
}
