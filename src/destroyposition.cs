/*
 * Every 5 seconds, starting after 1 second, destroys its object once x leaves the range -15 to 37
 * or y drops below -10.
 */
using UnityEngine;

public class destroyposition : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("desTroy", 1f, 5f);
    }

    void Update()
    {
    }

    void desTroy(){
        if ((this.transform.position.x < -15) || (transform.position.x > 37) || (transform.position.y < -10) ) {
            Destroy(this.gameObject);
        }
    }
}
