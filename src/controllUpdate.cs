using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop screen of the home scene: holds the texts, buttons and highlights that ClickControl,
/// loading_shop and Scrpit_nhanqua fill in, and the previews of the chosen character and gun.
/// </summary>
public class controllUpdate : MonoBehaviour
{
    public static controllUpdate instance;

    public int intchar; // index of the character or gun last clicked in the shop
    public int DoubleDaily = 1; // daily reward multiplier, 2 after the x2 ad

    [Header("char")]
    public GameObject ButtUpchar;
    public Text txt_HP, txt_MP, txt_nameone, txtUpdate, CoinHPUpChar;
    public Text[] txt_name, txt_Buy;
    public GameObject[] blackClick;
    public Animator charPreview;

    [Header("gun")]
    public GameObject ButtUpGun;
    public Text txtUpdateGun, CoinUpGun, txt_dame, txt_sldan, txt_Gunone;
    public Text[] txt_nameGun, txt_BuyGun;
    public GameObject[] blackClickGun, objled;

    [Header("button colors: [3] locked, [4] bought")]
    public Sprite[] imgUpdateColor;

    [Header("daily / gift")]
    public GameObject[] DailyCoin;
    public GameObject ObjCoinGift;
    public Text TxtCoinGift;
    public GameObject coinShop;

    void Awake()
    {
        instance = this;
    }

    // shows the character on the shop preview, its animator states start at "char1"
    public void editColorChar(int charIdx, int a)
    {
        charPreview.Play("char" + (charIdx + a));
    }

    // shows the gun on the shop preview, its animator states start at "idle1"
    public void editColorVK(int gunIdx, int a)
    {
        loading_shop.instance.SkeleGun.GetComponent<Animator>().Play("idle" + (gunIdx + a));
    }

    // not enough coins: the lock panel gives way to the coin shop
    public void checkCoinShop()
    {
        Controll_Home.instance.dailockOBJ.SetActive(false);
        coinShop.SetActive(true);
    }
}
