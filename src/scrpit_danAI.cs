/*
 * Pooled enemy bullet that flies straight and returns to the pool when it touches a layer 8 or
 * layer 9 object or leaves view. It deals its fixed 10 damage only when the layer 8 object is
 * target, through StickmanControl.GetHitPlay.
 */
using UnityEngine;

public class scrpit_danAI : CanPoolObject
{
    public GameObject objGuns;
    public GameObject player;
    public GameObject target;
    Rigidbody2D rigid;
    public float speed;
    float dame;
    void Start()
    {
        dame = 10f;
        rigid = GetComponent<Rigidbody2D>();
        speed = 10;
    }

    public void Init(Vector3 pos, Vector3 direct)
    {
        // Init can run before Start on a freshly pooled object, so Start is called here to fetch
        // the rigidbody. This also sets speed back to 10 and damage to 10.
        if (!rigid){
            Start();
        }
        transform.position = pos;
        // Example: direct (1, 1, 0) gives Ange2 45 and Ange 0, so the bullet faces 45 degrees in
        // the x-y plane.
        float Ange2 = Mathf.Atan2(direct.y, direct.x) * Mathf.Rad2Deg;
        float Ange = Mathf.Atan2(direct.z, direct.x) * Mathf.Rad2Deg;

        transform.eulerAngles = new Vector3(0, -Ange, Ange2);
        rigid.velocity = direct.normalized * speed;
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 8)
        {
            if(collision.gameObject == target)
            {
                collision.gameObject.GetComponent<StickmanControl>().GetHitPlay(dame, 0, 0);

                RePool();
            }
            else {
                RePool();
            }
        }
        else if(collision.gameObject.layer == 9)
        {
            RePool();
        }
    }
    

    public override void OnBecameInvisible()
    {
        RePool();
    } 
}
