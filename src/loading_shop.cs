/*
 * Connects the gun and character shop entries on the infor object with the saved copies in
 * SaveLoad and with the shop UI on controllUpdate. Awake loads the saved character and gun records
 * into the shop entries, then redraws both stat panels. The save methods copy every entry back out
 * by id and write them through SaveLoad. The updateShop*1 methods mark the selected bought item IN
 * USE with its stats and upgrade cost, and other bought items USE; whichever panel is drawn last
 * stores its level and base stats in statics that outlive scene loads.
 */
using Firebase;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class loading_shop : MonoBehaviour
{
    /// <summary>
    /// Set in every Awake, so the newest shop object wins; LoadingScene calls through it on key M.
    /// </summary>
    public static loading_shop instance;

    /// <summary>
    /// Overwritten on each saveUpdateVK call; the SaveLoad list holds the records themselves.
    /// </summary>
    public static save_inforVKX inforSaveVKBuy;

    public static save_inforCharX inforSaveCharBuy;

    /// <summary>
    /// The infor object, found by name in Awake; every method reads its saveBuy and saveBuyChar
    /// lists, so it must exist when this component wakes.
    /// </summary>
    private GameObject SaveAll;

    public SkeletonAnimationControllerTab SkeleGun;

    /// <summary>
    /// These stats are stored through inforGunCHar whenever a gun or character panel is drawn.
    /// </summary>
    public static int lv_GunPlay;

    public static int dameCB_GunPlay;

    public static int SLCB_GunPlay;

    public static float dameUp_GunPlay;

    public static float sldanUp_GunPlay;

    public static int lv_CharPlay;

    public static int HPCB_CharPlay;

    public static int ManaCB_CharPlay;

    public static float HpUp_CharPlay;

    public static float MpUp_CharPlay;

    void Awake()
    {
        instance = this;
        SaveAll = GameObject.Find("infor");
        // Loading comes first so the saved records overwrite the shop entries before updateShop
        // and UpdateShopChar read them; controllUpdate.instance must already be set when this
        // runs.
        Load_ShopChar();
        Load_Shop();
        updateShop();
        UpdateShopChar();
        updateShopFirst();
    }
    void Start()
    {


    }
    private void updateShop()
    {

        // The selected gun index comes from PlayerPrefs trueVK, 0 when it was never stored, and
        // must be a valid list index.
        save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(PlayerPrefs.GetInt("trueVK"));

        // Shown damage is the base plus the truncated level bonus: dame 10, lv_Vk 3 and dameUp 1.5
        // give 10 + (int)4.5 = 14.
        controllUpdate.instance.txt_dame.text = (inforBuy.dame + (int)(inforBuy.lv_Vk * inforBuy.dameUp)).ToString();
        controllUpdate.instance.txt_sldan.text = (inforBuy.sldan + (int)(inforBuy.lv_Vk * inforBuy.sldanUp)).ToString();
        // The upgrade cost grows linearly with level: coinUpdate 100 at level 3 shows 400.
        controllUpdate.instance.CoinUpGun.text = (inforBuy.coinUpdate * (inforBuy.lv_Vk + 1)).ToString();

        // Base damage and ammo are truncated to int before they are stored in the static gun
        // fields.
        inforGunCHar(0, inforBuy.lv_Vk, (int)inforBuy.dame, (int)inforBuy.sldan, inforBuy.dameUp, inforBuy.sldanUp);

        SkeleGun.showVK(PlayerPrefs.GetInt("trueVK"));
    }

    public void saveUpdateVK()
    {
        SaveLoad saveLoadVk = new SaveLoad();
        // If the SaveLoad list is null nothing is copied, but saveOpenVK still runs at the end.
        if (SaveLoad.saveBuyVks != null)
        {
            // On the first save, one record per shop entry is appended, with id_VKShop set to its
            // index.
            if (SaveLoad.saveBuyVks.Count == 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count; i++)
                {
                    inforSaveVKBuy = new save_inforVKX();
                    save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
                    inforSaveVKBuy.id_VKShop = i;
                    inforSaveVKBuy.coinBuy = inforBuy.coinBuy;
                    inforSaveVKBuy.BuyVK = inforBuy.BuyVK;
                    inforSaveVKBuy.SelectVK = inforBuy.SelectVK;
                    inforSaveVKBuy.coinUpdate = inforBuy.coinUpdate;
                    inforSaveVKBuy.lv_VK = inforBuy.lv_Vk;
                    inforSaveVKBuy.dame = inforBuy.dame;
                    inforSaveVKBuy.SlDan = inforBuy.sldan;
                    inforSaveVKBuy.dameUp = inforBuy.dameUp;
                    inforSaveVKBuy.SlDanUp = inforBuy.sldanUp;
                    SaveLoad.saveBuyVks.Add(inforSaveVKBuy);
                }

            }
            else
            {
                inforSaveVKBuy = new save_inforVKX();
                for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count; i++)
                {
                    // Later saves match records by id: SingleOrDefault throws if two records share
                    // an id, and shop entries with no record get a new one appended.
                    save_inforVKX save = SaveLoad.saveBuyVks.SingleOrDefault(s => s.id_VKShop == i);
                    if (save != null)
                    {
                        save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
                        save.id_VKShop = i;
                        save.coinBuy = inforBuy.coinBuy;
                        save.BuyVK = inforBuy.BuyVK;
                        save.SelectVK = inforBuy.SelectVK;
                        save.coinUpdate = inforBuy.coinUpdate;
                        save.lv_VK = inforBuy.lv_Vk;
                        save.dame = inforBuy.dame;
                        save.SlDan = inforBuy.sldan;
                        save.dameUp = inforBuy.dameUp;
                        save.SlDanUp = inforBuy.sldanUp;
                    }
                    else
                    {
                        save = new save_inforVKX();
                        save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);


                        save.id_VKShop = i;
                        save.coinBuy = inforBuy.coinBuy;
                        save.BuyVK = inforBuy.BuyVK;
                        save.SelectVK = inforBuy.SelectVK;
                        save.coinUpdate = inforBuy.coinUpdate;
                        save.lv_VK = inforBuy.lv_Vk;
                        save.dame = inforBuy.dame;
                        save.SlDan = inforBuy.sldan;
                        save.dameUp = inforBuy.dameUp;
                        save.SlDanUp = inforBuy.sldanUp;
                        SaveLoad.saveBuyVks.Add(save);
                    }
                }

            }




        }
        saveLoadVk.saveOpenVK();


    }
    public void updateShopVK1()
    {
        var ktGun = LoadingScene.buy_VIP;
        int ktSoluongGun = 0;
        // The gun panel is left untouched when controllUpdate.instance.intchar is 12 and VIP is
        // off.
        if (controllUpdate.instance.intchar == 12 && LoadingScene.buy_VIP == false)
        {
            return;
        }
        // ktSoluongGun is 0, so every entry is visited; blackClickGun, objled, txt_BuyGun and
        // txt_nameGun must be at least as long as the list.
        for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count - ktSoluongGun; i++)
        {
            save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
            // Guns that are not bought are skipped, so their buttons keep whatever state they had.
            if (inforBuy.BuyVK == true)
            {
                // If several guns have SelectVK set, each is drawn IN USE and the stats of the
                // last one stay on screen.
                if (inforBuy.SelectVK == true)
                {
                    controllUpdate.instance.blackClickGun[i].SetActive(true);
                    controllUpdate.instance.objled[i].GetComponent<Animator>().Play("ondLed");
                    controllUpdate.instance.txt_BuyGun[i].text = "IN USE";
                    controllUpdate.instance.txt_Gunone.text = controllUpdate.instance.txt_nameGun[i].text;


                    controllUpdate.instance.txt_dame.text = (inforBuy.dame + (int)(inforBuy.lv_Vk * inforBuy.dameUp)).ToString();
                    controllUpdate.instance.txt_sldan.text = (inforBuy.sldan + (int)(inforBuy.lv_Vk * inforBuy.sldanUp)).ToString();
                    controllUpdate.instance.CoinUpGun.text = (inforBuy.coinUpdate * (inforBuy.lv_Vk + 1)).ToString();

                    inforGunCHar(0, inforBuy.lv_Vk, (int)inforBuy.dame, (int)inforBuy.sldan, inforBuy.dameUp, inforBuy.sldanUp);
                }
                else
                {
                    controllUpdate.instance.blackClickGun[i].SetActive(false);
                    controllUpdate.instance.objled[i].GetComponent<Animator>().Play("offdLed");
                    controllUpdate.instance.txt_BuyGun[i].text = "USE";
                }
            }
        }
    }
    public void Load_Shop()
    {
        // The null check runs on the list before loading, so a null list skips both the load and
        // the final redraw.
        if (SaveLoad.saveBuyVks != null)
        {
            SaveLoad saveLoadVk = new SaveLoad();
            saveLoadVk.loadOpenVK();
            // With no saved records, the shop entries keep their Inspector values.
            if (SaveLoad.saveBuyVks.Count > 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count; i++)
                {
                    save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
                    // Records are matched by id_VKShop; entries without a record are left as they
                    // are.
                    save_inforVKX save = SaveLoad.saveBuyVks.SingleOrDefault(s => s.id_VKShop == i);
                    if (save != null)
                    {
                        inforBuy.coinBuy = save.coinBuy;
                        inforBuy.BuyVK = save.BuyVK;
                        inforBuy.SelectVK = save.SelectVK;
                        inforBuy.coinUpdate = save.coinUpdate;
                        inforBuy.lv_Vk = save.lv_VK;
                        inforBuy.dame = save.dame;
                        inforBuy.sldan = save.SlDan;
                        inforBuy.dameUp = save.dameUp;
                        inforBuy.sldanUp = save.SlDanUp;

                        // Stats are written for every bought gun, so the last bought one in index
                        // order stays shown until updateShopVK1 redraws the selected gun.
                        if (inforBuy.BuyVK == true)
                        {
                            controllUpdate.instance.txt_dame.text = (save.dame + (int)(save.lv_VK * save.dameUp)).ToString();
                            controllUpdate.instance.txt_sldan.text = (save.SlDan + (int)(save.lv_VK * save.SlDanUp)).ToString();
                        }

                    }
                }

            }

            updateShopVK1();

        }
    }

    private void updateShopFirst()
    {
        var ktGun = LoadingScene.buy_VIP;
    }
    public void UpdateShopChar()
    {
        // The selected character index comes from PlayerPrefs trueChar, 0 when it was never
        // stored.
        save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(PlayerPrefs.GetInt("trueChar"));
        // Unlike the gun panel, the whole sum is truncated: Hp 100, lv_Char 3 and HPup 12.5 give
        // (int)137.5 = 137.
        controllUpdate.instance.txt_HP.text = ((int)(inforBuyChar.Hp + inforBuyChar.lv_Char * inforBuyChar.HPup)).ToString();
        controllUpdate.instance.txt_MP.text = ((int)(inforBuyChar.Mp + inforBuyChar.lv_Char * inforBuyChar.MPup)).ToString();
        // Each level adds half the base cost, in integer math: coinUpdateChar 200 at level 3 gives
        // 200 + 30000 / 100 = 500, and 75 at level 1 gives 75 + 3750 / 100 = 112.
        controllUpdate.instance.CoinHPUpChar.text = (inforBuyChar.coinUpdateChar + inforBuyChar.coinUpdateChar * inforBuyChar.lv_Char * 50 / 100).ToString();

        // Hp and Mp travel through the gun-named parameters of inforGunCHar and are truncated to
        // int.
        inforGunCHar(1, inforBuyChar.lv_Char, (int)inforBuyChar.Hp, (int)inforBuyChar.Mp, inforBuyChar.HPup, inforBuyChar.MPup);
    }
    public void saveUpdateChar()
    {
        SaveLoad saveLoadChar = new SaveLoad();
        if (SaveLoad.saveBuyChars != null)
        {
            // Same copy-by-id scheme as saveUpdateVK: the first save appends one record per
            // character, and later saves update records by id_CharShop and append the missing
            // ones.
            if (SaveLoad.saveBuyChars.Count == 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count; i++)
                {
                    inforSaveCharBuy = new save_inforCharX();
                    save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);

                    inforSaveCharBuy.id_CharShop = i;
                    inforSaveCharBuy.coinCharBuy = inforBuyChar.coinCharBuy;
                    inforSaveCharBuy.BuyChar = inforBuyChar.BuyChar;
                    inforSaveCharBuy.SelectChar = inforBuyChar.SelectChar;
                    inforSaveCharBuy.coinUpdateChar = inforBuyChar.coinUpdateChar;
                    inforSaveCharBuy.lv_Char = inforBuyChar.lv_Char;
                    inforSaveCharBuy.Hp = inforBuyChar.Hp;
                    inforSaveCharBuy.Mp = inforBuyChar.Mp;
                    inforSaveCharBuy.HpUp = inforBuyChar.HPup;
                    inforSaveCharBuy.MpUp = inforBuyChar.MPup;
                    SaveLoad.saveBuyChars.Add(inforSaveCharBuy);
                }

            }
            else
            {
                {
                    inforSaveCharBuy = new save_inforCharX();
                    for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count; i++)
                    {
                        // SingleOrDefault throws when two saved records share an id.
                        save_inforCharX save = SaveLoad.saveBuyChars.SingleOrDefault(s => s.id_CharShop == i);
                        if (save != null)
                        {
                            save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
                            save.id_CharShop = i;
                            save.coinCharBuy = inforBuyChar.coinCharBuy;
                            save.BuyChar = inforBuyChar.BuyChar;
                            save.SelectChar = inforBuyChar.SelectChar;
                            save.coinUpdateChar = inforBuyChar.coinUpdateChar;
                            save.lv_Char = inforBuyChar.lv_Char;
                            save.Hp = inforBuyChar.Hp;
                            save.Mp = inforBuyChar.Mp;
                            save.HpUp = inforBuyChar.HPup;
                            save.MpUp = inforBuyChar.MPup;
                        }
                        else
                        {
                            save = new save_inforCharX();
                            save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
                            save.id_CharShop = i;
                            save.coinCharBuy = inforBuyChar.coinCharBuy;
                            save.BuyChar = inforBuyChar.BuyChar;
                            save.SelectChar = inforBuyChar.SelectChar;
                            save.coinUpdateChar = inforBuyChar.coinUpdateChar;
                            save.lv_Char = inforBuyChar.lv_Char;
                            save.Hp = inforBuyChar.Hp;
                            save.Mp = inforBuyChar.Mp;
                            save.HpUp = inforBuyChar.HPup;
                            save.MpUp = inforBuyChar.MPup;
                            SaveLoad.saveBuyChars.Add(save);
                        }
                    }
                }

            }


        }

        saveLoadChar.saveOpenChar();
    }



    public void Load_ShopChar()
    {
        // Mirrors Load_Shop for characters, except that only the selected character's HP and MP
        // are written while loading.
        if (SaveLoad.saveBuyChars != null)
        {
            SaveLoad saveLoadChar = new SaveLoad();
            saveLoadChar.loadOpenChar();
            if (SaveLoad.saveBuyChars.Count > 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count; i++)
                {
                    save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
                    save_inforCharX save = SaveLoad.saveBuyChars.SingleOrDefault(s => s.id_CharShop == i);
                    if (save != null)
                    {
                        inforBuyChar.coinCharBuy = save.coinCharBuy;
                        inforBuyChar.BuyChar = save.BuyChar;
                        inforBuyChar.SelectChar = save.SelectChar;
                        inforBuyChar.coinUpdateChar = save.coinUpdateChar;
                        inforBuyChar.lv_Char = save.lv_Char;
                        inforBuyChar.Hp = save.Hp;
                        inforBuyChar.Mp = save.Mp;
                        inforBuyChar.HPup = save.HpUp;
                        inforBuyChar.MPup = save.MpUp;

                        if (inforBuyChar.SelectChar == true)
                        {
                            controllUpdate.instance.txt_HP.text = ((int)(save.Hp + save.lv_Char * save.HpUp)).ToString();
                            controllUpdate.instance.txt_MP.text = ((int)(save.Mp + save.lv_Char * save.MpUp)).ToString();
                        }
                    }

                }
            }

            updateShopChar1();


        }

    }

    public void updateShopChar1()
    {

        var ktGun = LoadingScene.buy_VIP;
        int ktSoluongGun = 0;
        // The character panel is left untouched when intchar is 5 and VIP is off.
        if (controllUpdate.instance.intchar == 5 && LoadingScene.buy_VIP == false)
        {
            return;
        }
        // Every character entry is visited; blackClick, txt_Buy and txt_name must be at least as
        // long as the list.
        for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count - ktSoluongGun; i++)
        {
            save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
            if (inforBuyChar.BuyChar == true)
            {
                // Unlike the gun shop, characters get no LED animation.
                if (inforBuyChar.SelectChar == true)
                {
                    controllUpdate.instance.blackClick[i].SetActive(true);
                    controllUpdate.instance.txt_Buy[i].text = "IN USE";
                    controllUpdate.instance.txt_nameone.text = controllUpdate.instance.txt_name[i].text;
                    controllUpdate.instance.txt_HP.text = ((int)(inforBuyChar.Hp + inforBuyChar.lv_Char * inforBuyChar.HPup)).ToString();
                    controllUpdate.instance.txt_MP.text = ((int)(inforBuyChar.Mp + inforBuyChar.lv_Char * inforBuyChar.MPup)).ToString();
                    controllUpdate.instance.CoinHPUpChar.text = (inforBuyChar.coinUpdateChar + inforBuyChar.coinUpdateChar * inforBuyChar.lv_Char * 50 / 100).ToString();
                    inforGunCHar(1, inforBuyChar.lv_Char, (int)inforBuyChar.Hp, (int)inforBuyChar.Mp, inforBuyChar.HPup, inforBuyChar.MPup);
                }
                else
                {
                    controllUpdate.instance.blackClick[i].SetActive(false);
                    controllUpdate.instance.txt_Buy[i].text = "USE";
                }
            }
        }
    }

    /// <summary>
    /// vk 0 stores gun stats and any other value stores character stats; for characters, dame,
    /// Bullstoge, coinPlusDame and coinPlusBullstoge carry Hp, Mp, HPup and MPup.
    /// </summary>
    void inforGunCHar(int vk, int lv_Vk, int dame, int Bullstoge, float coinPlusDame, float coinPlusBullstoge)
    {
        if (vk == 0)
        {
            lv_GunPlay = lv_Vk;
            dameCB_GunPlay = dame;
            SLCB_GunPlay = Bullstoge;
            dameUp_GunPlay = coinPlusDame;
            sldanUp_GunPlay = coinPlusBullstoge;
        }
        else
        {
            lv_CharPlay = lv_Vk;
            HPCB_CharPlay = dame;
            ManaCB_CharPlay = Bullstoge;
            HpUp_CharPlay = coinPlusDame;
            MpUp_CharPlay = coinPlusBullstoge;
        }
    }
}
