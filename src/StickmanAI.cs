/*
 * A poolable enemy stickman. Awake raises its HP by the saved wave. Start picks a random skin,
 * subscribes to Spine animation events and rolls a coin reward by wave tier. HandleEvent turns
 * animation events into movement toggles, melee hits on the player and run smoke. Damage arrives
 * through GetHitAI, BulletGetHitAI or HPdame; each subtracts HP and shows a pooled damage number.
 * On death each awards score, decrements the online enemy count, drops coins and ends the level
 * once all map enemies are counted and none remain. resetEnemy restores state when the object is
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;


public class StickmanAI : CanPoolObject
{
    Controll_game controll;
    public MoveAI ScrMoveAI;

    public Transform targetPlay;
    [SerializeField] private int idAI;
    private Vector3 direction;
    public int khoangcach;
    private float distanceStop = 2f;
    float rdKhoangCach;
    float khoangcachNew;
    public float HP;
    float HP_Old;
    [SerializeField] private float dameAI;
    private int dir = 1;
    bool rotateToTarget;
    bool isFire;
    float timeRotate;
    public GameObject[] bulletPref;
    Rigidbody2D rigid;
    StickmanControl targetPlayer;
    int coinStick;
    private int[] minCoin = { 2, 5, 10, 15, 25 };
    private int[] MaxCoin = { 4, 7, 13, 18, 29 };

    private int[] minCoin1 = { 3, 6, 12, 20, 30 };
    private int[] MaxCoin1 = { 6, 9, 16, 23, 34 };
    [SerializeField] private MoveAI Moveai;
    [SerializeField] private SkeletonAnimationController SpineChar;
    public SkeletonAnimation anim_char;
    public Skin customSkin;
    [SerializeField] private int expAI;
    int rdSkin;
    [SerializeField] GameObject effectdame;
    GameObject effbullet;
    [SerializeField] Color[] effecColor;
    GameObject dameText;
    void Awake()
    {
        // Adds 20 HP per saved wave; base 100 at wave 3 gives 160, which HP_Old keeps as the base
        // for resetEnemy.
        HP = HP + 20 * PlayerPrefs.GetInt("WaveMap");
        HP_Old = HP;
    }
    Vector3 vectortxt = new Vector3(0f, 2f, 0f);
    void Start()
    {
        // Without a SkeletonAnimation nothing else in Start runs, so controll, rigid, targetPlayer
        // and coinStick keep their defaults.
        if (anim_char == null)
            return;

        anim_char.state.Event += HandleEvent;
        // The int overload excludes the max, so rdSkin is 1 to 3; BulletGetHitAI reuses it to
        // index effecColor.
        rdSkin = UnityEngine.Random.Range(1, 4);
        anim_char.Skeleton.SetSkin("running_skin0" + rdSkin);
        controll = Controll_game.instance;
        rdKhoangCach = Random.Range(0, 1);
        khoangcachNew = khoangcach + rdKhoangCach;
        rigid = GetComponent<Rigidbody2D>();
        // After 5 seconds the coroutine sets rotateToTarget.
        StartCoroutine(checkBullet(5f));

        targetPlayer = targetPlay.GetComponent<StickmanControl>();
        // Waves below 20 give tier 0, then each band of 20 waves adds one, up to tier 4 from wave
        // 80.
        int coinTier = 0;
        if (LoadingScene.instance.intWave < 20)
        {
            coinTier = 0;
        }
        else if (LoadingScene.instance.intWave >= 20 && LoadingScene.instance.intWave < 40)
        {
            coinTier = 1;
        }
        else if (LoadingScene.instance.intWave >= 40 && LoadingScene.instance.intWave < 60)
        {
            coinTier = 2;
        }
        else if (LoadingScene.instance.intWave >= 60 && LoadingScene.instance.intWave < 80)
        {
            coinTier = 3;
        }
        else if (LoadingScene.instance.intWave >= 80)
        {
            coinTier = 4;
        }
        if (idAI == 0)
        {
            // The max is exclusive: wave 45 gives tier 2, so idAI 0 rolls 10 to 12 coins and idAI
            // 1 rolls 12 to 15.
            coinStick = Random.Range(minCoin[coinTier], MaxCoin[coinTier]);
        }
        else if (idAI == 1)
        {
            coinStick = Random.Range(minCoin1[coinTier], MaxCoin1[coinTier]);
        }

    }

    string dautru = "-";
    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        var data = e.Data;

        // Dispatches on event names keyed into the Spine animations; unknown names are ignored.
        switch (data.Name)
        {
            case "start_jump":
                // Movement stays off between start_jump and end_jump.
                ScrMoveAI.checkMove = false;
                break;

            case "end_jump":
                ScrMoveAI.checkMove = true;
                break;

            case "hit":
                if (idAI == 0)
                    targetPlayer.GetHitPlay(dameAI, 1, 2);
                else if (idAI == 1)
                    targetPlayer.GetHitPlay(dameAI, 1, (int)transform.localScale.x);
                break;
            case "run_smoke":
                ScrMoveAI.showrun();
                break;
        }

    }
    IEnumerator checkBullet(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        rotateToTarget = true;

    }
    // Update is called once per frame
    void Update()
    {
    }
    // nhan dame
    public void GetHitAI(float damex)
    {
        // The HP guard makes a dead enemy ignore later hits, so the death sequence runs once.
        if (HP > 0)
        {
            HP = HP - damex;
            dameText = PoolsControll.GetObjectPool(controll.textDame);
            dameText.GetComponent<Scrpit_TextHp>().Init(transform.position + vectortxt);
            // Damage below 1 is shown as "-1", so the text never reads "-0".
            if (damex < 1)
            {
                dameText.GetComponent<TextMesh>().text = dautru + 1;
            }
            else
            {
                dameText.GetComponent<TextMesh>().text = dautru + (int)damex;
            }
            if (HP <= 0)
            {
                // Layer 20 marks the body as dead; resetEnemy puts it back to 8.
                gameObject.layer = 20;

                Moveai.checkDieAI(true);
                SpineChar.AnimationPlayerDie();
                anim_char.state.SetAnimation(0, "die1", false).timeScale = Time.timeScale;

                controll.ScoreIngame(expAI);
                // The counter is decremented before the end-of-level check, so the last kill can
                // trigger endgameok.
                Controll_map.instance.SL_EnemyOnline--;
                controll.InstantiateCoin(coinStick, new Vector2(transform.position.x, transform.position.y + 2f));
                // Returns the object to the pool 1.5 seconds later, after die1 has had time to
                // play.
                Invoke("spineDie", 1.5f);

                if (Controll_map.instance.SL_Enemyok >= Controll_map.instance.SL_EnemyMap
                    && Controll_map.instance.SL_EnemyOnline == 0)
                {
                    Controll_game.instance.endgameok();
                }
            }
        }

    }

    public void BulletGetHitAI(float damex, Vector3 vectorX)
    {
        if (HP > 0)
        {
            HP = HP - damex;
            dameText = PoolsControll.GetObjectPool(controll.textDame);
            dameText.GetComponent<Scrpit_TextHp>().Init(transform.position + vectortxt);
            effbullet = PoolsControll.GetObjectPool(effectdame);
            effbullet.GetComponent<scrpit_poolAll>().showDell();
            effbullet.transform.position = new Vector2(transform.position.x, transform.position.y + 1f);
            // Points the hit effect right for a positive x direction, otherwise turns it 180
            // degrees.
            if (vectorX.x > 0)
            {
                effbullet.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                effbullet.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
            }
            // The particle color follows the skin picked in Start, so effecColor needs at least
            // three entries.
            effbullet.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = effecColor[rdSkin - 1];
            if (damex < 1)
            {
                dameText.GetComponent<TextMesh>().text = dautru + 1;
            }
            else
            {
                dameText.GetComponent<TextMesh>().text = dautru + (int)damex;
            }

            if (HP <= 0)
            {
                gameObject.layer = 20;

                Moveai.checkDieAI(true);
                SpineChar.AnimationPlayerDie();
                anim_char.state.SetAnimation(0, "die1", false).timeScale = Time.timeScale;

                controll.ScoreIngame(expAI);
                Controll_map.instance.SL_EnemyOnline--;
                controll.InstantiateCoin(coinStick, new Vector2(transform.position.x, transform.position.y + 2f));

                // Clears the current velocity before applying a knockback of 350 times the hit
                // direction.
                rigid.velocity = Vector2.zero;
                rigid.AddForce(vectorX * 350f);

                Invoke("spineDie", 1.5f);

                if (Controll_map.instance.SL_Enemyok >= Controll_map.instance.SL_EnemyMap
                    && Controll_map.instance.SL_EnemyOnline == 0)
                {
                    Controll_game.instance.endgameok();
                }
            }
        }
    }
    void spineDie()
    {
        RePool();
    }
    public void resetEnemy()
    {
        gameObject.layer = 8;

        rigid = GetComponent<Rigidbody2D>();
        Moveai.checkDieAI(false);

        // HP grows 10 percent per wave after the first: HP_Old 100 at wave 3 gives 121, and wave 1
        // keeps 100.
        HP = HP_Old * Mathf.Pow(1.1f, Controll_game.instance.intWave - 1);
        anim_char.state.SetAnimation(0, "run1", true).timeScale = Time.timeScale;

        // Both track 0 and track 1 are set to loop run1.
        anim_char.state.SetAnimation(1, "run1", true).timeScale = Time.timeScale;
    }
    public void HPdame(float damex, int loaiSatthuong)
    {
        if (HP > 0)
        {
            // Unlike the other two entry points, this path neither changes the layer nor plays a
            // death animation; the body is repooled at once.
            float dame = damex;

            HP = HP - dame;
            dameText = PoolsControll.GetObjectPool(controll.textDame);
            dameText.GetComponent<Scrpit_TextHp>().Init(transform.position + vectortxt);
            if (damex < 1)
            {
                dameText.GetComponent<TextMesh>().text = dautru + 1;
            }
            else
            {
                dameText.GetComponent<TextMesh>().text = dautru + (int)damex;

            }

            if (HP <= 0)
            {
                // Type 0 awards exp; other types give no score.
                if (loaiSatthuong == 0)
                {
                    controll.ScoreIngame(expAI);
                }
                else
                {
                    // Calls ScoreIngame with 0 instead of skipping the call.
                    controll.ScoreIngame(0);
                }

                Controll_map.instance.SL_EnemyOnline--;

                controll.InstantiateCoin(coinStick, new Vector2(transform.position.x, transform.position.y + 2f));

                if (Controll_map.instance.SL_Enemyok >= Controll_map.instance.SL_EnemyMap
                    && Controll_map.instance.SL_EnemyOnline == 0)
                {
                    Controll_game.instance.endgameok();
                }

                // RePool runs right after coins and the end check, with no delay.
                RePool();
            }
        }

    }

}
