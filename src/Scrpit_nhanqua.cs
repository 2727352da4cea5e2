/*
 * Runs a repeating gift timer. A countdown in seconds, saved to PlayerPrefs on every tick,
 * controls a claim button that pays growing coin rewards. Setup runs 0.1 s after Start, and
 * time_run then ticks once a second. At zero, the button is enabled and the character plays
 * in-time; ClickNhanqua pays out and starts a longer countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;//up dependencies

using Spine;
using Spine.Unity;
using Spine.Unity.Playables;
public class Scrpit_nhanqua : MonoBehaviour {
    public static Scrpit_nhanqua instance;
    int time_nhanqua;
    int time_nhanquaOld;
    int solan;

    int time_life;

    public Button buttClick;
    public Text txtNhanqua;
    bool checknhanqua;
    [SerializeField]
    SkeletonGraphic SpineChar;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Invoke("chayde", 0.1f);
    }

    void chayde()
    {
        time_nhanquaOld = 300;
        // Checknhanqua 1 resumes the saved countdown, and 2 starts fresh at 300 s with no claims.
        // Any other value leaves time_nhanqua at 0, so the button is ready at once.
        if (PlayerPrefs.GetInt("Checknhanqua") == 1)
        {
   
            time_nhanqua = PlayerPrefs.GetInt("nhanqua");
            TimeSpan t = TimeSpan.FromSeconds(time_nhanqua);
            txtNhanqua.text = string.Format("{0}", new DateTime(t.Ticks).ToString("HH:mm:ss"));
        }else
        if (PlayerPrefs.GetInt("Checknhanqua") == 2)
        {
            PlayerPrefs.SetInt("Checknhanqua", 1);
            time_nhanqua = 300;
            PlayerPrefs.SetInt("nhanquasolan", 0);
        }
        solan = PlayerPrefs.GetInt("nhanquasolan");
        if(time_nhanqua <= 0)
        {
            buttClick.enabled = true;
        }
        else
        {
            buttClick.enabled = false;
        }
        
        InvokeRepeating("time_run", 1, 1);
        PlayerPrefs.Save();
    }

    void time_run()
    {
        
        if (time_nhanqua > 0)
        {
            time_nhanqua = time_nhanqua - 1;
                
            TimeSpan t = TimeSpan.FromSeconds(time_nhanqua);
            PlayerPrefs.SetInt("nhanqua", time_nhanqua);
            PlayerPrefs.Save();
            if (time_nhanqua >= 0){
                txtNhanqua.text = string.Format("{0}", new DateTime(t.Ticks).ToString("HH:mm:ss"));
            }
            
        }
        else
        {
            // checknhanqua makes the button and animation change happen once per countdown;
            // ClickNhanqua clears it.
            if (!checknhanqua)
            {
                checknhanqua = true;
                buttClick.enabled = true;
                SpineChar.AnimationState.SetAnimation(0, "in-time", true);
             }
            
        }
    }

    public void ClickNhanqua()
    {
        controll_sound.Play2D(EffectName.nhanqua, 0);
        Debug.Log("nhan qua  roi nhe");
        checknhanqua = false;
        buttClick.enabled = false;
        solan = solan + 1;
        PlayerPrefs.SetInt("nhanquasolan", solan);
        

        PlayerPrefs.SetInt("Checknhanqua", 1);
        // Each claim makes the next wait and reward larger. The third claim sets 300 + 15 + 1 =
        // 316 s and pays 30 + 20 = 50 coins.
        time_nhanqua = time_nhanquaOld + ((solan)*5) + 1;

        SpineChar.AnimationState.SetAnimation(0, "idle", true);
        
        // Adds to coin directly rather than through addcoin, so there is no doubling and no count
        // animation; saveCoin then updates the text and stores the total.
        Scrpit_Coin.instance.coin += 30 + 10*(solan - 1);
        

        Scrpit_Coin.instance.saveCoin();

        controllUpdate.instance.ObjCoinGift.SetActive(true);
        controllUpdate.instance.TxtCoinGift.text = (30 + 10 * (solan - 1)).ToString();
        Invoke("offtxt", 3);
        PlayerPrefs.Save();
    }

    void offtxt()
    {
        controllUpdate.instance.ObjCoinGift.SetActive(false);
    }
}
