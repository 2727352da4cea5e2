/*
 * Damage zone that, while colliders stay inside its trigger, applies tag reactions like the flame
 * bullet's on each physics step, without stopping or pooling. Damage is computed once in Start
 * from the shop level values.
 */
using UnityEngine;

public class scrpit_danLZ : MonoBehaviour
{
    private bool check;
    private CircleCollider2D circle;
    private float damex;
    void Start()
    {
        circle = GetComponent<CircleCollider2D>();
        // Uses the same shop formula as Scrpit_gun, scaled by the timeScale at Start. Example: 11
        // at timeScale 0.5 gives 5.5. Later timeScale changes don't affect it.
        damex = (loading_shop.dameCB_GunPlay + (loading_shop.lv_GunPlay * loading_shop.dameUp_GunPlay)) * Time.timeScale;
    }

        /// <summary>
        /// This runs again on each physics step while contact lasts, so damage, the 10-unit crate
        /// impulse and the TNT trigger repeat for as long as the overlap continues.
        /// </summary>
        void OnTriggerStay2D(Collider2D other){
            if (other.tag == "box_xichCung") {
                TurnOffTriggerChilds(other.transform);
                other.transform.parent = null;
                other.gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
                other.gameObject.GetComponent<HingeJoint2D>().enabled = false;
                
            }else if(other.gameObject.tag == "StickAI") {

                other.gameObject.GetComponent<StickmanAI>().GetHitAI(damex);
            }else if (other.gameObject.tag == "ThungGoHP") {
                other.GetComponent<Rigidbody2D>().AddForce(transform.up * 10f, ForceMode2D.Impulse);
                other.gameObject.GetComponent<Scrpit_thunggoHp>().hitHp(damex);
                
            }else if (other.gameObject.tag == "box_TNT"){
                other.gameObject.GetComponent<Scrpit_TNT>().Trigger();
            }
        }

    /// <summary>
    /// Same chain walk as in scrpit_danFire: nodes with children become solid with mass 0, then the
    /// last of them becomes a trigger with mass 5.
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
}
