/*
 * Fires the player's selected weapon using pooled bullets. Start reads the chosen weapon index
 * from PlayerPrefs and maps it to a firing mode and delay. It also computes damage and bullet
 * count from the shop level values. add_danThuThanh is the firing call: each mode is rate-limited
 * by nextShot, spawns a bullet at diemsinh_dan aimed away from posStart, and reports the shot to
 * StickmanControl. The consecutive mode fires a short burst through the showBulets coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scrpit_gun : CanPoolObject {
    public GameObject diemsinh_dan;
    List<GameObject> listDan = new List<GameObject>();
    public GameObject[] Prefabs_dan;
    private GameObject bulletObj;
    public GameObject posStart;
    public GameObject posEnd;

    private int loaidan;
    private float shotDelay;
    private float damex;

    public GUN_TYPE gType;

    private int countBullet;

    public Transform[] positionBullet;

    public GameObject[] positionEnd;

    void Start() {
        // The same index selects the bullet prefab in Prefabs_dan, so the array needs an entry at
        // each index used. An index with no case, such as 1, leaves gType as it was and shotDelay
        // at 0, so every call passes the rate limit.
        loaidan = PlayerPrefs.GetInt("trueVK");
        // The cast applies after the multiplication. Example: base 10, level 2, 1.5 per level
        // gives 10 + (int)3.0 = 13.
        countBullet = loading_shop.SLCB_GunPlay + (int)(loading_shop.lv_GunPlay * loading_shop.sldanUp_GunPlay);
        switch (loaidan)
        {
            case 0:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.1f;

                break;
            case 2:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.045f;

                break;
            case 3:
                gType = GUN_TYPE.FLAME;
                shotDelay = 0.25f;

                break;
            case 4:
                gType = GUN_TYPE.GUNCONSECUTIVE;
                shotDelay = 0.35f;
                // Only this mode sets slbulet, the number of bullets per burst.
                slbulet = 2;
                break;
            case 5:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.1f;

                 break;
            case 6:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 1f;

                 break;
            case 7:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.1f;

                 break;
            case 8:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.086f;

                 break;
            case 9:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.092f;

                 break;
             case 10:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.065f;

                 break;
             case 11:
                gType = GUN_TYPE.SHOTGUN;
                shotDelay = 0.048f;
                 break;
        }

        // Example: base damage 5, level 3, 2 per level gives 5 + 3 × 2 = 11 per bullet.
        damex = loading_shop.dameCB_GunPlay + (loading_shop.lv_GunPlay * loading_shop.dameUp_GunPlay);
    }
    /// <summary>
    /// nextShot starts at 0, so the first call always fires.
    /// </summary>
    float nextShot;
    // Update is called once per frame
    void Update()
    {
       
    }

    int slbulet;
    /// <summary>
    /// slbulletOK counts burst bullets since the last wrap. It returns to 0 each time it reaches
    /// countBullet.
    /// </summary>
    int slbulletOK;
    /// <summary>
    /// dir is not used. A shot fires only when Time.time has passed nextShot, so a 0.1 delay
    /// caps fire at about 10 shots per second.
    /// </summary>
    public void add_danThuThanh(int dir){

        switch (gType)
        {
            case GUN_TYPE.SHOTGUN:
            if (Time.time > nextShot) {
                nextShot = Time.time + shotDelay;
                controll_sound.Play2D(EffectName.dan1, 0);
                bulletObj = PoolsControll.GetObjectPool(Prefabs_dan[loaidan]);
                // The direction runs from posStart to the muzzle point, so the bullet continues
                // along the barrel line. It is not normalized here.
                Vector3 directm = diemsinh_dan.transform.position - posStart.transform.position;
                bulletObj.transform.position = diemsinh_dan.transform.position;
                bulletObj.GetComponent<scrpit_viendan>().Init(directm);
                bulletObj.GetComponent<scrpit_viendan>().dameDan = damex;
                StickmanControl.instance.addShot();
                if (Controll_game.boolVib) {
                    Handheld.Vibrate();
                }
            }
                break;
            case GUN_TYPE.FLAME:
             if (Time.time > nextShot) {
                nextShot = Time.time + shotDelay;
                controll_sound.Play2D(EffectName.dan1, 0);
                bulletObj = PoolsControll.GetObjectPool(Prefabs_dan[loaidan]);
                Vector3 directmm = diemsinh_dan.transform.position - posStart.transform.position;
                bulletObj.transform.position = diemsinh_dan.transform.position;
                // ResetBuletFire must come before Init, because Init uses the rigidbody that
                // ResetBuletFire fetches. A reused flame bullet may also come back static with its
                // collider off.
                bulletObj.GetComponent<scrpit_danFire>().ResetBuletFire();
                bulletObj.GetComponent<scrpit_danFire>().Init(directmm);
                bulletObj.GetComponent<scrpit_danFire>().dameDan = damex;
                StickmanControl.instance.addShot();
                if (Controll_game.boolVib) {
                    Handheld.Vibrate();
                }
            }
                break;
            case GUN_TYPE.GUNCONSECUTIVE:
            if (Time.time > nextShot) {
                nextShot = Time.time + shotDelay;
                // One burst starts per allowed shot. Example: slbulet 2 and shotDelay 0.35 give
                // bullets about 0.1 s and 0.2 s after the call, if the count allows, and the next
                // burst no sooner than 0.35 s later.
                StartCoroutine(showBulets(0.1f, slbulet));
                if (Controll_game.boolVib) {
                    Handheld.Vibrate();
                }
            }
                break;
            default:
                break;
        }
        
    }

    IEnumerator showBulets(float timex, int bullet) {
        int i = 0;
        while (i < bullet) {
            // Each bullet waits timex only when useShot() is within countBullet. Otherwise that
            // iteration is skipped with no delay.
            if(StickmanControl.instance.useShot() <= countBullet) {
            yield return new WaitForSeconds(timex);
                controll_sound.Play2D(EffectName.dan1, 0);
                bulletObj = PoolsControll.GetObjectPool(Prefabs_dan[loaidan]);
                Vector3 directm = diemsinh_dan.transform.position - posStart.transform.position;
                bulletObj.transform.position = diemsinh_dan.transform.position;
                bulletObj.GetComponent<scrpit_viendan>().Init(directm);
                bulletObj.GetComponent<scrpit_viendan>().dameDan = damex;
                StickmanControl.instance.addShots();
                slbulletOK ++;
                // After countBullet burst bullets, the counter wraps and
                // StickmanControl.resetbulletGun is called.
                if (slbulletOK >= countBullet) {
                    slbulletOK = 0;
                    StickmanControl.instance.resetbulletGun();
                }
            }
            i ++;
        }
    }
}
