using UnityEngine;

/// <summary>
/// Damages every StickAI it touches on each entry, with no cooldown.
/// </summary>
public class scrpit_BoomTrigger : MonoBehaviour
{
    string EnemyTargetEnemy = "StickAI";
    private float dameEnemy;
    // Start is called before the first frame update
    void Start()
    {
        // 3.2 times the gun's levelled damage; with base 10, level 2 and gain 5 that gives 20*3.2
        // = 64.
        dameEnemy = (loading_shop.dameCB_GunPlay + loading_shop.lv_GunPlay * loading_shop.dameUp_GunPlay) * 3.2f;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == EnemyTargetEnemy)
        {
            other.GetComponent<StickmanAI>().GetHitAI(dameEnemy);
        }

    }
}
