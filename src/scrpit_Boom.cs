/*
 * Runs a mine that fires once on an enemy. On touching a StickAI while the player is alive, it
 * spawns an explosion, deals 520 damage and then, at 0.1 s steps, plays a sound, flashes its
 * parent's first child and returns obj to the pool.
 */
using UnityEngine;

public class scrpit_Boom : MonoBehaviour
{
    string EnemyTarget = "StickAI";
    public RePoolObject obj;
    private float dameEnemy;
    /// <summary>
    /// Latch that ignores further enemy contacts until dell clears it.
    /// </summary>
    bool check_vacham;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {
        dameEnemy = 520;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Boom() {
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == EnemyTarget&&!check_vacham)
        {
          
            if (!StickmanControl.instance.boolplayDie)
            {
                check_vacham = true;
                Invoke("axcc", .1f); Debug.Log(222);
                // Places the explosion at z = 5 so it shares the mine's x and y on a fixed depth.
                PoolsControll.GetObjectPool(explosion).transform.position = new Vector3(transform.position.x, transform.position.y, 5);
                other.GetComponent<StickmanAI>().GetHitAI(dameEnemy);
            }
        }
       
    }
    void axcc()
    {
        // When the game is closed or won, dell is not scheduled, so the latch stays set and the
        // mine is not returned to the pool.
        if (!Controll_game.saveclose && !Controll_game.savewin)
        {

            controll_sound.Play2D(EffectName.no, 0);
            transform.parent.GetChild(0).gameObject.SetActive(true);
            Debug.Log(1111);
            Invoke("dell", .1f);
        }
    }
    void dell() {
        transform.parent.GetChild(0).gameObject.SetActive(false);
        check_vacham = false;
        obj.poolObject();
    }
}
