/*
 * Moves a pooled player bullet in a straight line and damages the first enemy it touches. It
 * returns to the pool on hitting an enemy or background, or on leaving the screen.
 */
using UnityEngine;

public class danPlay : CanPoolObject
{
    string EnemyTarget = "StickAI";
    string BgLayer = "box_BgHeight";
    string BgSprite = "box_bg";
    private Vector3 vectorNew = new Vector3(0, 1, 0);
    public GameObject target;
    public float speed;
    float dame;
    Rigidbody2D rigid;
    Vector3 vel;
    AudioSource AuSource;
    private void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        AuSource = GetComponent<AudioSource>();

        // The damage is 35% of the gun's level-scaled damage. For example, base 10, level 2 and
        // step 5 give (10 + 2·5)·0.35 = 7. It is computed once in Start, so a reused bullet keeps
        // this value.
        dame = (loading_shop.dameCB_GunPlay + loading_shop.lv_GunPlay * loading_shop.dameUp_GunPlay) * .35f;


    }
    private void Update()
    {
        // Velocity is set again every frame, so the global stop flag freezes the bullet and
        // clearing it resumes at vel·speed.
        if (Controll_game.check_stop)
        {
            rigid.velocity = Vector3.zero;
        }
        else
        {

            rigid.velocity = vel * speed;
        }

        
    }
    /// <summary>
    /// Fires along the bullet's own up axis. The Rigidbody2D is fetched here because this can run
    /// before Start on a freshly spawned bullet.
    /// </summary>
    public void setVel()
    {
        if (!Controll_game.check_stop)
        {
            vel = transform.up;
            rigid = GetComponent<Rigidbody2D>();
            vel = vel.normalized;
            rigid.velocity = vel * speed;
        }
    }
    /// <summary>
    /// The given vector only sets the direction, since it is normalized. The bullet is also turned
    /// so its up axis faces that way.
    /// </summary>
    public void setVel(Vector3 target)
    {
        if (!Controll_game.check_stop)
        {
            vel = target;
            rigid = GetComponent<Rigidbody2D>();
            vel = vel.normalized;
            rigid.velocity = vel * speed;
            transform.rotation = Quaternion.LookRotation(Vector3.forward, vel);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Damages and recycles on enemies. The two background tags only recycle.
        if (other.tag == EnemyTarget)
        {

            other.GetComponent<StickmanAI>().HPdame(dame, 0);
            RePool();
        }
        else if (other.tag == BgLayer)
        {
            RePool();
        }
        else if (other.tag == BgSprite)
        {
            RePool();
        }
    }
    private void OnBecameInvisible()
    {
        RePool();
    }
}
