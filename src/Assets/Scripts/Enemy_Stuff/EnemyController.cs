/*
 * Drives one enemy per instance. On Start it registers itself in the GameManager's Enemes list,
 * sets the sorting order of its sprite and its sign canvas, and rolls a random speed. Each frame
 * it moves, measures its own velocity to face the right way, strikes the player when within 2
 * units, sets the spacing of its sign icons and handles freezing. Everything it does is gated by
 * the GameManager's OnPause and BossMode flags. GameManager's frost boost writes _frozenTimer from
 * outside.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float MoveSpeed;
    public float BossMoveSpeed;
    public int Health;
    /// <summary>
    /// Sign objects attached to this enemy; only their count is read here, by Spacing.
    /// </summary>
    public List<GameObject> Sign = new List<GameObject>();

    private Transform Player;
    private SpriteRenderer sr;
    private Transform myTransform;
    private HorizontalLayoutGroup HorLG;
    private GameManager _gM;
    private Vector3 _speed;
    private Vector3 _lastPos;
    public GameObject _slash;
    private float _attackTimer;
    public bool AttacketBoss;
    /// <summary>
    /// Length in seconds of the boss patrol pause after AttacketBoss is set; Move sets it back to
    /// 0.15 after each pause.
    /// </summary>
    private float bossAttackedTime = 0.15f;
    private bool BossPosX = false;
    /// <summary>
    /// Seconds left frozen; FrozenBoost counts it down and uses a MoveSpeed of 0 as the marker that
    /// a freeze has just ended.
    /// </summary>
    public float _frozenTimer;
    public GameObject Ice;
    private int _count;
    private float _dist;

    // Start is called before the first frame update
    void Start()
    {
        _gM = FindObjectOfType<GameManager>();
        sr = GetComponent<SpriteRenderer>();
        Player = GameObject.FindGameObjectWithTag("Player").transform;

        // Registering here is what lets GameManager's boosts, DamageEnemy and wave logic reach
        // this enemy; DestroyEnemy removes it again.
        _gM.Enemes.Add(this.gameObject);

        //=========Work With Sorting Layers=========
        if (!_gM.BossMode)
        {
            // Child 1 is drawn at the body sprite's order, so it stays on the lane layer that
            // GameManager.SpawnEnemy gave this enemy.
            transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
        }
        //==========================================


        myTransform = transform;
        // Expects child 0 to be a Canvas whose first child holds the layout group for the sign
        // icons.
        HorLG = myTransform.GetChild(0).GetChild(0).GetComponent<HorizontalLayoutGroup>();
        //==========Canvas Sorting Order============
        if (!_gM.BossMode)
        {
            // One above the body, so the signs draw in front of it; this replaces the equal order
            // GameManager.SpawnEnemy gave the canvas at spawn.
            myTransform.GetChild(0).GetComponent<Canvas>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        }
        //==========================================

        InitSpeed();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        // SpeedDir runs after Move so the measured velocity includes this frame's movement.
        SpeedDir();
        if (!_gM.BossMode)
        {
            DiractionEnemy();
        }
        VisualAttack();
        Spacing();
        FrozenBoost();
    }

    //==========Visual Boss Attack===============
    void VisualAttack()
    {
        if (Attack())
        {
            _gM.Attack = true;
            // The first slash fires at once because _attackTimer starts at 0, then one fires every
            // 2 seconds; the timer only counts down while the player is in range.
            if (_attackTimer <= 0)
            {
                GameObject slash = Instantiate(_slash, gameObject.transform);
                if (!sr.flipX)
                {
                    // The slash sits 2 units to the side the sprite faces and is flipped opposite
                    // to the enemy's sprite.
                    slash.transform.localPosition = new Vector2(2f, -0.8f);
                }
                else
                {
                    slash.transform.localPosition = new Vector2(-2f, -0.8f);
                }
                slash.GetComponent<SpriteRenderer>().flipX = !sr.flipX;
                _attackTimer = 2;
                //If not Invisible and not Shield
                if (!_gM._invisible && _gM.PlayerHealth > 0 && !_gM.shield.activeInHierarchy)
                {
                    _gM.PlayerHealth--;
                }

                if (_gM.PlayerHealth <= 0)
                {
                    _gM.LoseWindow.SetActive(true);
                    _gM.OnPause = true;
                }
            }
            else
            {
                _attackTimer -= Time.deltaTime;
            }

        }
    }

    //===========Configure Spacing===============
    void Spacing()
    {
        // More icons get a tighter overlap, e.g. 2 signs use -150 and 4 use -40; counts other than
        // 1 to 4 leave the spacing as it was.
        switch (Sign.Count)
        {
            case 1:
                HorLG.spacing = 0;
                break;
            case 2:
                HorLG.spacing = -150;
                break;
            case 3:
                HorLG.spacing = -90;

                break;
            case 4:
                HorLG.spacing = -40;
                break;
        }
    }
    //===========================================

    //=========Turn the Monster around===========
    void DiractionEnemy()
    {
        // At exactly 0 horizontal speed the facing is left unchanged.
        if (_speed.x > 0)
        {
            //flip character to right

            sr.flipX = false;
        }
        if (_speed.x < 0)
        {
            //flip character to left

            sr.flipX = true;
        }
    }

    //=========Attack Reach The Player===========
    bool Attack()
    {
        if (_gM.OnPause)
        {
            return false;
        }
        _dist = Vector2.Distance(transform.position, Player.position);
        if (_dist < 2f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //================Enemy Move=================
    void Move()
    {

        // While paused, only bodies in boss mode get their velocity zeroed; normal enemies move by
        // transform, so they simply stop being updated.
        if (_gM.OnPause)
        {
            if (_gM.BossMode)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            return;
        }

        if (Attack())
        {
            // _gM.BossEnemy is a GameObject, so this uses Unity's implicit bool conversion and
            // tests whether that reference is assigned.
            if (_gM.BossEnemy)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }

            return;
        }
        //=============Boss Move Mode============
        if (_gM.BossEnemy)
        {
            if (!AttacketBoss)
            {
                if (!BossPosX)
                {

                    // Ping-pong patrol: the boss heads right until x reaches 4.5, then left until
                    // x reaches -4.5, with the vertical velocity fixed at BossMoveSpeed.
                    if (transform.position.x >= 4.5f)
                    {
                        BossPosX = true;
                    }
                }
                if (BossPosX)
                {
                    if (transform.position.x <= -4.5f)
                    {
                        BossPosX = false;
                    }
                }
                if (!BossPosX)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(2f, BossMoveSpeed);
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-2f, BossMoveSpeed);
                }
            }
            else
            {
                // While AttacketBoss is set the velocity is not rewritten, so the body keeps its
                // last velocity for 0.15 seconds.
                bossAttackedTime -= Time.deltaTime;
                if (bossAttackedTime <= 0)
                {
                    AttacketBoss = false;
                    bossAttackedTime = 0.15f;
                }
            }
            // Other enemies fall through to a Lerp toward the world origin, covering
            // Time.deltaTime × MoveSpeed of the remaining distance each frame; at 0.1 and 60 fps
            // that is about 0.17%, so they slow as they near the centre.
            return;
        }
        //=============Enemy Move================
        myTransform.position = Vector2.Lerp(myTransform.position, Vector2.zero, Time.deltaTime * MoveSpeed);
    }

    //=============Take Enemy Direction==========
    void SpeedDir()
    {
        // _lastPos starts at zero, so the first frame's value is measured from the origin.
        _speed = (transform.position - _lastPos) / Time.deltaTime;
        _lastPos = transform.position;
    }

    //==================Start Speed===============
    void InitSpeed()
    {
        // A base of 0.1 to 0.13 plus a per-wave term of -0.01 to 0.03 per wave; at wave 5 the
        // result ranges from 0.05 to 0.28.
        MoveSpeed = Random.Range(0.1f, 0.13f) + (_gM.NumberWave) * Random.Range(-0.01f, 0.03f);
        // A non-positive roll becomes 0.1; a speed of 0 would also make FrozenBoost take it for
        // the end of a freeze.
        if (MoveSpeed <= 0) { MoveSpeed = 0.1f; }
    }

    //=================Frozen Boost===============
    void FrozenBoost()
    {
        // The frost boost sets this to 3, so the enemy stands still for 3 seconds with the ice
        // child shown.
        if (_frozenTimer > 0)
        {
            Ice.SetActive(true);
            MoveSpeed = 0;
            _frozenTimer -= Time.deltaTime;
        }
        else
        {
            // A non-zero speed means no freeze has just ended; after a freeze a fresh random speed
            // is rolled instead of the old one being restored.
            if (MoveSpeed != 0)
            {
                return;
            }
            InitSpeed();
            Ice.SetActive(false);
        }
    }
    //=========================================
}
