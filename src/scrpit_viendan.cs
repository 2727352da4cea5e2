/*
 * Handles a pooled projectile that reacts to what it hits by tag. Init aims it along a direction
 * and pushes it with an impulse, and MathfShot pushes it sideways instead. OnTriggerEnter2D picks
 * the reaction from the tag: it cuts chain links loose, damages enemies and crates, sets off TNT,
 * or just shows an impact effect. In most cases it then returns to the pool. Leaving the screen
 * also returns it.
 */
using UnityEngine;

public class scrpit_viendan : CanPoolObject
{
    public float dameDan;
    public bool Right;

    public float speed;
    Vector2 direction;
    Controll_game controll;
    [SerializeField]
    GameObject effectbullet;
    public LayerMask layer_taget;
    Rigidbody2D rigid;
    int ax;
    Vector3 huongdan;
    private void OnBecameInvisible()
    {

        RePool();
    }
    // Use this for initialization
    void Start()
    {

        direction = transform.position;
        controll = Controll_game.instance;


    }
    /// <summary>
    /// Pushes the bullet along its right axis scaled by a, so a = -1 shoots left. It returns a
    /// unchanged.
    /// </summary>
    public int MathfShot(int a)
    {
        ax = a;
        rigid = GetComponent<Rigidbody2D>();
        rigid.AddForce(transform.right * ax * speed, ForceMode2D.Impulse);
        return ax;


    }
    public void Init(Vector3 dir)
    {
        transform.rotation = Quaternion.LookRotation(Vector3.forward, dir);
        rigid = GetComponent<Rigidbody2D>();
        rigid.AddForce(transform.up * speed, ForceMode2D.Impulse);
        // Kept so enemy hits can be knocked back along the firing direction.
        huongdan = dir;
    }

    /// <summary>
    /// The tags that OnTriggerEnter2D tests, by index. The order must match the branches below.
    /// </summary>
    string[] StringVC = new string[]{
            "box_xichCung",
            "StickAI",
            "ThungGoHP",
            "box_bg",
            "box_TNT",
            "dell_Bullet",
            "ThungGoNo",
            "boxAI_chide"
        };
    // Update is called once per frame
    void Update()
    {

    }
    GameObject eff;
    private void OnTriggerEnter2D(Collider2D other)
    {

        // A chain hit does not recycle the bullet, so it passes on through the links.
        if (other.tag == StringVC[0])
        {

            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            TurnOffTriggerChilds(other.transform);
            // The struck link is detached, made solid and unhinged, so it falls free of its chain.
            other.transform.parent = null;
            other.gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
            other.gameObject.GetComponent<HingeJoint2D>().enabled = false;
        }
        else if (other.gameObject.tag == StringVC[1])
        {

            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            other.gameObject.GetComponent<StickmanAI>().BulletGetHitAI(dameDan, huongdan);



            RePool();
        }
        else if (other.gameObject.tag == StringVC[2])
        {

            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            // Crates are knocked along the bullet's up axis with half the bullet's speed as
            // impulse before taking damage.
            other.GetComponent<Rigidbody2D>().AddForce(transform.up * speed / 2, ForceMode2D.Impulse);
            other.gameObject.GetComponent<Scrpit_thunggoHp>().hitHp(dameDan);


            RePool();
        }
        else if (other.gameObject.tag == StringVC[3])
        {
            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            RePool();
        }
        else if (other.gameObject.tag == StringVC[4])
        {
            // TNT is triggered without spawning the impact effect.
            other.gameObject.GetComponent<Scrpit_TNT>().Trigger();
            RePool();
        }
        else if (other.gameObject.tag == StringVC[5])
        {
            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            RePool();
        }
        else if (other.gameObject.tag == StringVC[6])
        {
            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            RePool();
        }
        else if (other.gameObject.tag == StringVC[7])
        {
            eff = PoolsControll.GetObjectPool(effectbullet);
            eff.transform.position = transform.position;
            // This tag's object passes the hit to the enemy script it refers to, with the same
            // damage and direction.
            other.GetComponent<scrpit_AIchide>().scrpitparen.BulletGetHitAI(dameDan, huongdan);


            RePool();

        }

    }


    /// <summary>
    /// Walks down the first-child chain under the given link. Each node that has a child gets mass
    /// 0 and a solid collider. The last node visited with a child then becomes mass 5 and a
    /// trigger. For a chain A→B→C, A and B are set to mass 0, then B becomes mass 5 and a trigger,
    /// and the leaf C is left as is.
    /// </summary>
    void TurnOffTriggerChilds(Transform parrentTransform)
    {

        Transform parentTranform = parrentTransform;
        Transform closetMemPos = parentTranform;
        while (parentTranform.childCount > 0)
        {

            parentTranform.GetComponent<Rigidbody2D>().mass = 0;
            closetMemPos = parentTranform;

            parentTranform.GetComponent<Collider2D>().isTrigger = false;
            parentTranform = parentTranform.GetChild(0);

        }

        closetMemPos.GetComponent<Rigidbody2D>().mass = 5;
        closetMemPos.GetComponent<Collider2D>().isTrigger = true;
    }
}
