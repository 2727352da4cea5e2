/*
 * Runs an auto-firing turret that targets the nearest object on the target layers. Once a second,
 * FindClosestTarget scans a 20-unit circle and stores the nearest hit in closest. Each frame,
 * Update aims at that object: it flips the sprite's x scale to face it and eases ObjRotation
 * toward it. Every 0.05 s it takes a pooled bullet, places it at the muzzle and sends it along the
 * barrel's line.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gun_lienthanh :CanPoolObject
{
    Controll_game control;
    // Start is called before the first frame update

    [SerializeField]
    private GameObject danPow1, pointShot, ObjRotation;

    /// <summary>
    /// Set only by the once-a-second scan, so Update keeps aiming at it for up to a second even if
    /// it has left the circle.
    /// </summary>
    GameObject closest;

    GameObject boxOBJ;
    int dir;
    float timeRun;
    float timeShot;
    public LayerMask layer_taget;
    int flipAngle;
    [SerializeField]
    private GameObject effdaudan,duoisung;
    float circle;

    Vector2 _mousePosition;

    Vector2 _direction;
    float _angle;
    void Start()
    {
        control = Controll_game.instance;

        // The repeated call works through the stored closest field; its return value is not read.
        InvokeRepeating("FindClosestTarget", 0f, 1);
        circle = 20;

        timeShot = 0.05f;
        
    }

    GameObject FindClosestTarget()
    {
        List<GameObject> listOBJ = new List<GameObject>();
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, circle, layer_taget);

        foreach (var hitCollider in colliders)
        {
            listOBJ.Add(hitCollider.gameObject);
        }
        // Cleared before the search, so an empty circle leaves the turret with no target and
        // Update stops aiming and firing.
        closest = null;

        float distance =Mathf.Infinity;
        Vector3 position = transform.position;
        
        foreach (GameObject go in listOBJ)
        {
           
               
                Vector3 diff = go.transform.position - position;
                // Compares squared distances. This keeps the same order as real distances without
                // a square root.
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
            
        }
        return closest;
        
    }

  
    void Update()
    {

        // Counts up even with no target, so the first shot comes at once when a target appears.
        timeRun += Time.deltaTime;

        if (closest != null)
        {
           
            _mousePosition =closest.transform.position;


            _direction = (_mousePosition - (Vector2)transform.position).normalized;
            
            // With the target to the right, the x scale is made negative and no extra turn is
            // added. To the left the scale stays positive and 180° is added. For a target straight
            // left, the angle is 180°, plus 180° gives 360°, which is the same as no rotation on
            // the unflipped sprite.
            if (_direction.x > 0)
            {
                dir = -1;
                flipAngle = 0;
            }
            else
            {
                dir = 1;
                flipAngle = 180;
            }
            _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg;
            transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x) * dir, transform.localScale.y);

            Quaternion rotation = Quaternion.AngleAxis(_angle + flipAngle, Vector3.forward);
            // Eases toward the aim. At 60 fps the step is about 0.33 of the remaining angle each
            // frame, so the barrel lags a fast-moving target.
            ObjRotation.transform.rotation = Quaternion.Slerp(ObjRotation.transform.rotation, rotation, Time.deltaTime * 20);

            if (timeRun >= timeShot)
            {

                timeRun = 0;
                effdaudan.SetActive(true);
                if (!Controll_game.saveclose && !Controll_game.savewin)
                {
                    controll_sound.Play2D(EffectName.dan1, 0);
                }

                boxOBJ = PoolsControll.GetObjectPool(danPow1);

                boxOBJ.transform.position = pointShot.transform.position;
                boxOBJ.GetComponent<danPlay>().speed = 10;
                // The bullet follows the barrel's current line from duoisung to pointShot, not the
                // exact line to the target, so during the eased turn shots go where the barrel
                // points.
                boxOBJ.transform.rotation = Quaternion.LookRotation(Vector3.forward, pointShot.transform.position - duoisung.transform.position);
                // Speed must be set before setVel, because setVel multiplies the normalized
                // direction by it.
                boxOBJ.GetComponent<danPlay>().setVel(pointShot.transform.position - duoisung.transform.position);
            }

      
        }
    }
}
