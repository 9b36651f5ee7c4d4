/*
 * Gives an enemy its health as sign icons of four kinds. InitDifficulty picks a total from the
 * game mode and level, and Init spreads it at random over SignCount. GenerateSign then creates one
 * UI Image per sign under the enemy's sign container. DamageEnemy lowers a kind's count when its
 * gesture is drawn. Each frame UpdateSign removes an icon whose count has dropped, and EnemyHealth
 * ends the enemy once all four counts reach zero. A boss instead refills its signs
 * BossLifeRegeneration times first; learning enemies build their icons with LearningGenerate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignGenerator : MonoBehaviour
{
    /// <summary>
    /// Remaining signs for each kind. Indices 0 to 3 match the gestures "V", "Z", "-" and "I" in
    /// DamageEnemy, and EnemyHealth reads all four, so the array needs exactly four entries.
    /// </summary>
    public int[] SignCount;
    public Sprite[] ImageSign;
    public GameObject[] DamageEffect;

    EnemyController EnemyContorl;
    /// <summary>
    /// Icon objects for each kind; UpdateSign trims each list toward the matching SignCount value.
    /// </summary>
    List<GameObject>[] SignsObj;
    /// <summary>
    /// Scratch counter, used only while icons are being created.
    /// </summary>
    int[] currenCount = new int[4];
    Transform ParentSign;
    GameManager gm;
    Camera cam;
    int Score;
    /// <summary>
    /// Number of times a boss refills its signs after all of them are cleared.
    /// </summary>
    public int BossLifeRegeneration;
    public bool LearningEnemy;

    void Start()
    {
        cam = Camera.main;
        // Icons are parented to the first child of the enemy's first child.
        ParentSign = transform.GetChild(0).GetChild(0);
        EnemyContorl = GetComponent<EnemyController>();
        SignsObj = new List<GameObject>[4];
        // Looked up before InitDifficulty, which reads gm.BossMode and gm.NumberLevel.
        gm = FindObjectOfType<GameManager>();

        // Start-up
        InitDifficulty();
        // Adds Score to random kinds before GenerateSign turns the counts into icons.
        Init();
        if (!LearningEnemy)
        {
            GenerateSign();
        }
        else
        {
            LearningGenerate();
        }
    }

    void Update()
    {
        // Icon removal runs before the health check in each frame.
        UpdateSign();
        EnemyHealth();
        // While in boss mode, the AudioSource follows GlobalData.Sound: it starts if sound is on
        // and nothing is playing, and stops if sound is off and it is playing.
        if (gm.BossMode)
        {
            if (GlobalData.Sound)
            {
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                if (GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Stop();
                }
            }
        }
    }

    /// <summary>
    /// Sets the total number of signs. Arcade draws 1 to 3, since the integer Random.Range excludes
    /// 4. Otherwise a boss gets 6, and a normal enemy gets 1 below level 3, 2 for levels 3 to 6, 3
    /// for 7 to 9 and 4 from level 10.
    /// </summary>
    void InitDifficulty()
    {
        if (GlobalData.GameMode == "Arcade")
        {
            Score = Random.Range(1, 4);
            return;
        }
        if (!gm.BossMode)
        {
            if (gm.NumberLevel < 3)
            {
                Score = 1;
            }
            else if (gm.NumberLevel >= 3 && gm.NumberLevel < 7)
            {
                Score = 2;
            }
            else if (gm.NumberLevel >= 7 && gm.NumberLevel < 10)
            {
                Score = 3;
            }
            else if (gm.NumberLevel >= 10)
            {
                Score = 4;
            }
        }
        else
        {
            Score = 6;
        }
    }

    void Init()
    {
        if (LearningEnemy)
        {
            return;
        }
        // Each point goes to a random kind, so one kind may get several, and values already in
        // SignCount are added to. Example: Score 2 could give {0,2,0,0} or {1,0,0,1}.
        while (Score > 0)
        {
            SignCount[Random.Range(0, SignCount.Length)]++;
            Score--;
        }
    }

    void GenerateSign()
    {
        // Creates one icon per counted sign and starts a new SignsObj list for each kind; each
        // icon is also added to EnemyController.Sign.
        for (int i = 0; i < SignCount.Length; i++)
        {
            currenCount[i] = SignCount[i];
            SignsObj[i] = new List<GameObject>();
            while (currenCount[i] > 0)
            {
                GameObject Sign = new GameObject();
                Sign.AddComponent<Image>().sprite = ImageSign[i];
                Sign.GetComponent<Image>().preserveAspect = true;
                if (gm.BossMode)
                {
                    // Boss icons are sized 45 by 45 units.
                    Sign.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 45f);
                    Sign.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 45f);
                }
                Sign.transform.SetParent(ParentSign);
                // Scale is reset to 1 after parenting, because SetParent keeps the world scale by
                // default.
                Sign.transform.localScale = new Vector2(1f,1f);
                EnemyContorl.Sign.Add(Sign);
                SignsObj[i].Add(Sign);
                currenCount[i]--;
            }
        }
    }

    /// <summary>
    /// Learning enemies have slot 0 forced to one sign on every pass, and every icon uses sprite 0.
    /// Counts in the other slots still produce icons, all with that same sprite.
    /// </summary>
    void LearningGenerate()
    {
        for (int i = 0; i < SignCount.Length; i++)
        {
            SignCount[0] = 1;
            currenCount[i] = SignCount[i];
            SignsObj[i] = new List<GameObject>();
            while (currenCount[i] > 0)
            {
                GameObject Sign = new GameObject();
                Sign.AddComponent<Image>().sprite = ImageSign[0];
                Sign.GetComponent<Image>().preserveAspect = true;
                Sign.transform.SetParent(ParentSign);
                Sign.transform.localScale = new Vector2(1f, 1f);
                EnemyContorl.Sign.Add(Sign);
                SignsObj[i].Add(Sign);
                currenCount[i]--;
            }
        }
    }

    /// <summary>
    /// When a kind's count is below its icon count, removes that kind's oldest icon, spawns the
    /// damage effect for the equipped pen and plays "BaoomCam" on the camera's Animator. Only one
    /// icon per kind goes each frame, so a larger gap closes over later frames.
    /// </summary>
    void UpdateSign()
    {
        for (int i = 0; i < SignCount.Length; i++)
        {
            if (SignCount[i] < SignsObj[i].Count)
            {
                GameObject obj = SignsObj[i][0];
                Destroy(obj);
                SignsObj[i].Remove(obj);
                Instantiate(DamageEffect[GlobalData.CurrentPen], transform.position , Quaternion.identity);
                cam.GetComponent<Animator>().Play("BaoomCam");
            }
        }
    }

    /// <summary>
    /// Maps a drawn gesture to its kind and lowers that count, never below zero. Unrecognised
    /// strings are ignored.
    /// </summary>
    public void DamageEnemy(string _sign)
    {
        switch (_sign)
        {
            case "V":
                if(SignCount[0] > 0)
                {
                    SignCount[0]--;
                }
                break;
            case "Z":
                if (SignCount[1] > 0)
                {
                    SignCount[1]--;
                }
                break;
            case "-":
                if (SignCount[2] > 0)
                {
                    SignCount[2]--;
                }
                break;
            case "I":
                if (SignCount[3] > 0)
                {
                    SignCount[3]--;
                }
                break;
        }
    }

    /// <summary>
    /// Once all four counts are zero, a normal enemy raises the combo count and is passed to
    /// GameManager.DestroyEnemy.
    /// </summary>
    void EnemyHealth()
    {
        if(SignCount[0] == 0 && SignCount[1] == 0 && SignCount[2] == 0 && SignCount[3] == 0)
        {
            if (!gm.BossMode)
            {
                gm.ComboCount++;
                gm.DestroyEnemy(gameObject);
            }
            else
            {
                // A boss with refills left gets 6 new signs spread by Init and rebuilt by
                // GenerateSign. It loses one refill, slows by 0.1 and is pushed up by a 600-unit
                // force; with none left it goes to DestroyBoss. Example: BossLifeRegeneration 2
                // gives three full sets of signs.
                if(BossLifeRegeneration > 0)
                {
                    Score = 6;
                    Init();
                    GenerateSign();
                    BossLifeRegeneration--;
                    EnemyContorl.AttacketBoss = true;
                    EnemyContorl.BossMoveSpeed -= 0.1f;
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, 600f));
                }
                else
                {
                    gm.DestroyBoss(gameObject);
                }
            }
        }
    }
}
