/*
 * Keeps one persistent scene-loading object that opens scenes by build index, optionally through a
 * two-half color fade, and holds static purchase flags that other classes read. The first instance
 * to wake becomes the static instance and survives scene loads, and later copies destroy
 * themselves, so every static helper routes through that survivor. LoadScene looks for an object
 * named fadeImage in the open scene and runs the fade coroutine on the persistent object, so the
 * fade-back half keeps running after the switch. Update also watches the N, M and B keys to change
 * the VIP flag, reset the gun and character selection through loading_shop, and add coins, saving
 * each change to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public enum SceneName
{
    /// <summary>
    /// Each value is passed to SceneManager.LoadScene as a build index, so the order must match the
    /// build settings; main_Update is an alias of main_Home and opens the same scene, 10.
    /// </summary>
    Loading_Play = 0, MenuScene = 1, BossStageCity = 2, BossStageForest = 3, BossStageNight = 4, BossStageSnow = 5, Stage_city = 6, Stage_Forest = 7, stage_night = 8
    , stste_Snow = 9, main_Home = 10, main = 11, main_Update = main_Home
}
public class LoadingScene : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; every static method below dereferences it, so that object must exist
    /// before they are called.
    /// </summary>
    public static LoadingScene instance;
    /// <summary>
    /// The last scene opened through OpenScene, which LoadThisScene reopens; before any call it
    /// holds Loading_Play (0).
    /// </summary>
    SceneName current;
    /// <summary>
    /// Found again by name on each LoadScene call, so it points at the fade object of whichever
    /// scene was open at that moment.
    /// </summary>
    GameObject fadeImage;

    public int rdALl;

    /// <summary>
    /// Statics, so they keep their values across scene loads; of these, only buy_VIP is read or
    /// written in this class.
    /// </summary>
    public static bool buy_x2gold;
    public static bool buy_Combo;
    public static bool buy_Noads;

    public static bool buy_NoadsFree;

    public static bool buy_VIP;

    public int intWave;


    /// <summary>
    /// False on each new component, so the first Start call zeroes the stored wave.
    /// </summary>
    bool ressetWave;
    private void Awake()
    {
        // A second copy, for example one brought in by loading a scene again, destroys its whole
        // GameObject and returns before DontDestroyOnLoad or PlayerPrefs are touched.
        if (instance == null)
            instance = this;
        else
        {
            if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
        }
        
        // The fade coroutine depends on this object surviving the scene swap that OpenScene
        // starts.
        DontDestroyOnLoad(gameObject);
        PlayerPrefs.SetInt("okBuyVip", 1);
        PlayerPrefs.Save();


        if (PlayerPrefs.GetInt("okBuyVip") >= 1)
        {
            buy_VIP = true;

        }
    }

    public void rdomALL()
    {
        // The integer overload of Random.Range excludes its upper bound, so rdALl gets a value
        // from 1 to 60.
        rdALl = Random.Range(1, 61);
    }




    public static int GetCurrentScene()
    {
        // Gives the build index of the active scene; cast a SceneName to int to compare with it.
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static void OpenScene(SceneName sceneName)
    {
        // The target is recorded before loading so LoadThisScene can reopen it.
        instance.current = sceneName;
        // Loading by index in single mode replaces the scenes that are open now.
        SceneManager.LoadScene((int)sceneName);



    }
    public static void LoadScene(SceneName sceneName, float timeFade, Color fadeColor)
    {
        // When the active scene has no fadeImage object, the switch happens at once with no fade.
        instance.fadeImage = GameObject.Find("fadeImage");
        if (instance.fadeImage)
            instance.CallFadeout(sceneName, timeFade, fadeColor);

        else
            OpenScene(sceneName);
    }
    void CallFadeout(SceneName sceneName, float timeFade, Color color)
    {
        // The coroutine runs on the persistent object, so unloading the old scene's objects does
        // not stop it.
        StartCoroutine(FadeOut(sceneName, timeFade, color));
    }
    IEnumerator FadeOut(SceneName sceneName, float timeFade, Color color)
    {
        instance.fadeImage.GetComponent<Image>().color = color;
        instance.fadeImage.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0);
        // timeFade is the whole transition, split evenly between fading in and fading out: with
        // timeFade 1 each half lasts 0.5 s, so at 60 frames per second t rises by about 0.033 a
        // frame and reaches 1 in about 30 frames.
        timeFade /= 2;
        float t = 0;
        while (t < 1)
        {
            yield return new WaitForEndOfFrame();
            // Clamp01 keeps the alpha in 0..1 and ends the loop exactly at 1; a timeFade of 0
            // makes the step infinite, so t clamps to 1 on the first frame.
            t = Mathf.Clamp01(t + Time.deltaTime / timeFade);
            instance.fadeImage.GetComponent<Image>().color = new Color(color.r, color.g, color.b, t);
        }
        yield return new WaitForEndOfFrame();
        // The scene is swapped only after one more fully opaque frame, with t left at 1 for the
        // fade back.
        OpenScene(sceneName);

        while (t > 0)
        {
            yield return new WaitForEndOfFrame();
            t = Mathf.Clamp01(t - Time.deltaTime / timeFade);
            // The fadeImage found before the switch belongs to the old scene and may be destroyed
            // by the load; this check stops the color writes once it is gone, while t still counts
            // down to 0.
            if (instance.fadeImage)
                instance.fadeImage.GetComponent<Image>().color = new Color(color.r, color.g, color.b, t);
        }
    }
    public static void LoadThisScene()
    {
        SceneName current = instance.current;
        // Reloads the scene last passed to OpenScene, without a fade.
        OpenScene(instance.current);

    }
    public void Start()
    {
        // The first call resets the saved wave to 0 and sets the flag; any later call on the same
        // object reads WaveMap into intWave instead.
        if (!ressetWave)
        {
            ressetWave = true;
            PlayerPrefs.SetInt("WaveMap", 0);
            PlayerPrefs.Save();
        }
        else
        {
            intWave = PlayerPrefs.GetInt("WaveMap");

        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            buy_VIP = true;
            PlayerPrefs.SetInt("okBuyVip", 1);
            PlayerPrefs.Save();
            Debug.Log("DMM");
        }
        // When the stored VIP flag is at least 1, key M turns VIP off and moves the selection to
        // the highest-level gun and character, then has loading_shop save and redraw both shops.
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Needs an object named infor that carries saveBuy and saveBuyChar components; if Find
            // returns null, reading .gameObject throws here.
            GameObject saveABuy = GameObject.Find("infor").gameObject;


            if (PlayerPrefs.GetInt("okBuyVip") >= 1)
            {
                buy_VIP = false;
                PlayerPrefs.SetInt("okBuyVip", 0);

                List<int> lvlGun = new List<int>();
                List<int> lvlChar = new List<int>();

                int savemauGun = 0;
                // Only the first six guns are read, so both lists need at least six entries or
                // getInforBuyShop throws.
                for (int s = 0; s < 6; s++)
                {

                    save_inforVK aaaa = saveABuy.GetComponent<saveBuy>().getInforBuyShop(s);
                    lvlGun.Add(aaaa.lv_Vk);
                }
                // IndexOf returns the first match, so ties go to the lower index: levels 2, 5, 5,
                // 0, 1, 3 give a max of 5 at index 1.
                int max = lvlGun.OrderByDescending(s => s).First();
                savemauGun = lvlGun.IndexOf(max);



                int savemanaChar = 0;
                for (int s = 0; s < 6; s++)
                {

                    save_inforChar aaaa = saveABuy.GetComponent<saveBuyChar>().getInforBuyShop(s);
                    lvlChar.Add(aaaa.lv_Char);
                }
                int maxChar = lvlChar.OrderByDescending(s => s).First();
                savemanaChar = lvlChar.IndexOf(maxChar);
                // Marks the character at index 5 as not bought.
                save_inforChar aaaaaa = saveABuy.GetComponent<saveBuyChar>().getInforBuyShop(5);
                aaaaaa.BuyChar = false;

                // This loop covers the whole list, not just six entries, and leaves exactly one
                // gun with SelectVK true, the one at savemauGun.
                for (int s = 0; s < saveABuy.GetComponent<saveBuy>().list_info.Count; s++)
                {

                    save_inforVK aaaa = saveABuy.GetComponent<saveBuy>().getInforBuyShop(s);
                    if (s != savemauGun)
                    {
                        aaaa.SelectVK = false;
                    }
                    else
                    {
                        aaaa.SelectVK = true;
                    }
                }
                for (int s = 0; s < saveABuy.GetComponent<saveBuyChar>().list_info.Count; s++)
                {

                    save_inforChar aaaa = saveABuy.GetComponent<saveBuyChar>().getInforBuyShop(s);
                    if (s != savemanaChar)
                    {
                        aaaa.SelectChar = false;
                    }
                    else
                    {
                        aaaa.SelectChar = true;
                    }
                }
                // Stores the chosen indices under the keys that updateShop and UpdateShopChar
                // read; this Save also commits okBuyVip as 0.
                PlayerPrefs.SetInt("trueVK", savemauGun);
                PlayerPrefs.SetInt("trueChar", savemanaChar);
                PlayerPrefs.Save();
                // Each save copies the changed selection into SaveLoad before the matching redraw
                // shows it.
                loading_shop.instance.saveUpdateVK();
                loading_shop.instance.updateShopVK1();
                loading_shop.instance.saveUpdateChar();
                loading_shop.instance.updateShopChar1();
            }
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            // Key B adds 7000 coins to the shared coin counter and stores the new total under
            // CoinGame.
            Scrpit_Coin.instance.coin += 7000;
            PlayerPrefs.SetInt("CoinGame", Scrpit_Coin.instance.coin);
            PlayerPrefs.Save();
        }
    }
}
