/*
 * Pooled flame bullet, launched by an impulse, that reacts by tag to what it touches and then
 * returns to the pool after a delay. Scrpit_gun calls ResetBuletFire, then Init, then sets
 * dameDan. On a crate, box_bg, dell_Bullet or ThungGoNo hit it freezes by turning static. It
 * passes through enemies and TNT.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scrpit_danFire : CanPoolObject
{
    private Vector2 direction;
    public float speed;
    public float dameDan;
    public LayerMask layer_taget;

    private Controll_game controll;
    [SerializeField]
    private GameObject effectbullet;
    /// <summary>
    /// OnTriggerEnter2D matches tags by position in this array, so the order decides which branch
    /// handles which tag.
    /// </summary>
    private string[] StringVC = {"box_xichCung", "StickAI", "ThungGoHP", "box_bg", "box_TNT", "dell_Bullet", "ThungGoNo"};

    private Rigidbody2D rigid;
    private GameObject eff;
    private Vector2 huongdan;

    private CircleCollider2D Iscircle;
 
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// ResetBuletFire must run first, because rigid is only fetched there. The impulse adds to any
    /// existing velocity.
    /// </summary>
    public void Init(Vector2 dir)
    {
        transform.rotation = Quaternion.LookRotation(Vector3.forward, dir);
        rigid.AddForce(transform.up * speed, ForceMode2D.Impulse);
        huongdan = dir;
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == StringVC[0]) {
            // The touched object leaves its parent, becomes solid and loses its hinge, after its
            // child chain is reworked below.
            TurnOffTriggerChilds(other.transform);
            other.transform.parent = null;
            other.gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
            other.gameObject.GetComponent<HingeJoint2D>().enabled = false;
            
        }else if(other.gameObject.tag == StringVC[1]) {

            // Enemies take damage along the stored launch direction; the bullet keeps moving.
            other.gameObject.GetComponent<StickmanAI>().BulletGetHitAI(dameDan, huongdan);
        }else if (other.gameObject.tag == StringVC[2]) {
            // A static body stops the bullet at the crate. The crate is pushed along the bullet's
            // up vector and takes damage.
            rigid.bodyType = RigidbodyType2D.Static;
            other.GetComponent<Rigidbody2D>().AddForce(transform.up * 5f, ForceMode2D.Impulse);
            other.gameObject.GetComponent<Scrpit_thunggoHp>().hitHp(dameDan);
            
        }else if (other.gameObject.tag == StringVC[3]) {
                rigid.bodyType = RigidbodyType2D.Static;
                // Against box_bg the collider is also turned off, so the bullet triggers nothing
                // more before it repools.
                Iscircle.enabled = false;
                eff = PoolsControll.GetObjectPool(effectbullet);
                eff.GetComponent<scrpit_poolAll>().showDell();
                eff.transform.position = transform.position;
        }else if (other.gameObject.tag == StringVC[4]){
            other.gameObject.GetComponent<Scrpit_TNT>().Trigger();
        }else if (other.gameObject.tag == StringVC[5]){ 
            rigid.bodyType = RigidbodyType2D.Static;
                eff = PoolsControll.GetObjectPool(effectbullet);
                eff.GetComponent<scrpit_poolAll>().showDell();
                eff.transform.position = transform.position;
        }else if (other.gameObject.tag == StringVC[6]) {
                rigid.bodyType = RigidbodyType2D.Static;
                eff = PoolsControll.GetObjectPool(effectbullet);
                eff.GetComponent<scrpit_poolAll>().showDell();
                eff.transform.position = transform.position;
        }

        // Any trigger entry, matched or not, starts a 1 second repool timer. Several entries start
        // several timers.
        StartCoroutine(timeRepool(1));
    }
    IEnumerator timeRepool(int timex)
    {
        yield return new WaitForSeconds(timex);
        StartCoroutine(timeRepool(2));
        RePool();
    }

    /// <summary>
    /// Walks down the first-child chain. Each node with children gets mass 0 and a solid collider.
    /// The last such node is then changed to mass 5 and a trigger collider, and the final leaf is
    /// not touched. Example: A→B→C leaves A solid with mass 0, B a trigger with mass 5, and C
    /// unchanged. With no children, the input itself gets mass 5 and becomes a trigger. Each
    /// visited node needs a Rigidbody2D and a Collider2D.
    /// </summary>
    void TurnOffTriggerChilds(Transform parrentTransform) {
        Transform aObj = parrentTransform;

        Transform childOfI = aObj;

        while (aObj.childCount > 0) {
            aObj.GetComponent<Rigidbody2D>().mass = 0f;
            childOfI = aObj;
            aObj.GetComponent<Collider2D>().isTrigger = false;
            aObj = aObj.GetChild(0);
        }
        childOfI.GetComponent<Rigidbody2D>().mass = 5f;
        childOfI.GetComponent<Collider2D>().isTrigger = true;
    }

    /// <summary>
    /// Restores the collider and a dynamic body, which the trigger handling may have changed during
    /// the last use.
    /// </summary>
    public void ResetBuletFire() {
        if (Iscircle == null) {
            Iscircle = GetComponent<CircleCollider2D>();
        }
        if (rigid == null) {
            rigid = GetComponent<Rigidbody2D>();
        }
        Iscircle.enabled = true;
        rigid.bodyType = RigidbodyType2D.Dynamic;
    }
}
