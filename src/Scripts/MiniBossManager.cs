/*
 * Drives a mini-boss that drifts toward the player, slashes when within 2 units and tracks its own
 * health. Each frame Update moves it, refreshes the health slider and attacks. It then flips the
 * sprite by its last measured velocity and measures velocity for the next frame. Damage is the
 * public entry point: at zero health it reports the win to GameManager, drops rewards and destroys
 * the boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniBossManager : MonoBehaviour {

    public float MoveSpeed;  
    private float Health = 100;
    public Slider HealthTitle;

    private float _attackTimer;

    Transform Player;
    public GameObject _slash;

    GameManager gm;
    SpriteRenderer sr;
    Vector3 _speed;
    Vector3 _lastPos;

    public GameObject DropCoin;
    public GameObject DropExp;

    private void Start()
    {
        Player = GameObject.FindWithTag("Player").transform;
        gm = FindObjectOfType<GameManager>();
        sr = GetComponent<SpriteRenderer>();
        // Replaces any inspector value with a random speed for each spawn.
        MoveSpeed = Random.Range(0.2f, 0.8f);
    }
    private void Update()
    {
        Move();
        HealthManager();

        VisualAttack();
        DiractionEnemy();
        SpeedDir();
    }
    private void Move()
    {
        if (gm.OnPause)
            return;

        if (Attack())
            return;

        // Lerping by Time.deltaTime*MoveSpeed covers a fraction of the remaining gap each frame,
        // so the boss slows as it nears. It stops at 2 units, where Attack turns true.
        transform.position = Vector2.Lerp(transform.position, Player.position, Time.deltaTime * MoveSpeed);
    }
    private void DiractionEnemy()
    {
        // This runs before SpeedDir in Update, so it reads the velocity measured at the end of the
        // previous frame. Zero horizontal velocity keeps the current flip.
        if (_speed.x > 0) sr.flipX = false;
        if (_speed.x < 0) sr.flipX = true;
    }
    private void SpeedDir()
    {
        _speed = (transform.position - _lastPos) / Time.deltaTime;
        _lastPos = transform.position;
    }

    private bool Attack()
    {
        float distance = Vector2.Distance(transform.position, Player.position);

        if (gm.OnPause)
            return false;

        if (distance > 2f)
            return false;
        else
        {
            return true;
        }
    }
    private void VisualAttack()
    {
        if(Attack())
        {
            gm.Attack = true;
            // _attackTimer starts at 0, so the first slash comes at once and then one every 2 s
            // while in range. Leaving range pauses the countdown.
            if (_attackTimer <= 0)
            {
                GameObject slash = Instantiate(_slash, gameObject.transform);
                if (!sr.flipX)
                {
                    // The slash is parented to the boss and placed on the side it faces, with its
                    // sprite flipped opposite to the boss's sprite.
                    slash.transform.localPosition = new Vector2(2, -0.8f);
                }
                else
                {
                    slash.transform.localPosition = new Vector2(-2, -0.8f);
                }
                slash.GetComponent<SpriteRenderer>().flipX = !sr.flipX;
                _attackTimer = 2;

                // The player loses 1 health per slash unless invisible, shielded or already at 0.
                // The lose check runs even when no damage was dealt.
                if (!gm._invisible)
                {
                    if (gm.PlayerHealth > 0 && !gm.shield.activeInHierarchy)
                        gm.PlayerHealth -= 1;
                }
                if (gm.PlayerHealth <= 0)
                {
                    gm.LoseWindow.SetActive(true);
                    gm.OnPause = true;
                }
            }
            else
                _attackTimer -= Time.deltaTime;
        }
    }
    private void HealthManager()
    {
        HealthTitle.value = Health;
    }
    public void Damage(float _damage)
    {
        Health -= _damage;

        // Each call subtracts directly, so from 100, four hits of 25 trigger the win. The win
        // spawns 5 coins and 5 experience drops at the boss's position.
        if (Health <= 0)
        {
            gm.PlayerWin();
            for (int i = 0; i < 5; i++)
            {
                Instantiate(DropCoin, transform.position, Quaternion.identity);
                Instantiate(DropExp, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }
}
