using Firebase;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class loading_shop : MonoBehaviour
{
    public static loading_shop instance;

    public static save_inforVKX inforSaveVKBuy;

    public static save_inforCharX inforSaveCharBuy;

    private GameObject SaveAll;

    public SkeletonAnimationControllerTab SkeleGun;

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

        save_inforVK inforBuy = SaveAll.GetComponent<saveBuy>().getInforBuyShop(PlayerPrefs.GetInt("trueVK"));

        controllUpdate.instance.txt_dame.text = (inforBuy.dame + (int)(inforBuy.lv_Vk * inforBuy.dameUp)).ToString();
        controllUpdate.instance.txt_sldan.text = (inforBuy.sldan + (int)(inforBuy.lv_Vk * inforBuy.sldanUp)).ToString();
        controllUpdate.instance.CoinUpGun.text = (inforBuy.coinUpdate * (inforBuy.lv_Vk + 1)).ToString();

        inforGunCHar(0, inforBuy.lv_Vk, (int)inforBuy.dame, (int)inforBuy.sldan, inforBuy.dameUp, inforBuy.sldanUp);

        SkeleGun.showVK(PlayerPrefs.GetInt("trueVK"));
    }

    public void saveUpdateVK()
    {
        SaveLoad saveLoadVk = new SaveLoad();
        if (SaveLoad.saveBuyVks != null)
        {
            if (SaveLoad.saveBuyVks.Count == 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count; i++)
                {
                    inforSaveVKBuy = new save_inforVKX();
                    save_inforVK aaaa = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
                    inforSaveVKBuy.id_VKShop = i;
                    inforSaveVKBuy.coinBuy = aaaa.coinBuy;
                    inforSaveVKBuy.BuyVK = aaaa.BuyVK;
                    inforSaveVKBuy.SelectVK = aaaa.SelectVK;
                    inforSaveVKBuy.coinUpdate = aaaa.coinUpdate;
                    inforSaveVKBuy.lv_VK = aaaa.lv_Vk;
                    inforSaveVKBuy.dame = aaaa.dame;
                    inforSaveVKBuy.SlDan = aaaa.sldan;
                    inforSaveVKBuy.dameUp = aaaa.dameUp;
                    inforSaveVKBuy.SlDanUp = aaaa.sldanUp;
                    SaveLoad.saveBuyVks.Add(inforSaveVKBuy);
                }

            }
            else
            {
                inforSaveVKBuy = new save_inforVKX();
                for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count; i++)
                {
                    save_inforVKX save = SaveLoad.saveBuyVks.SingleOrDefault(s => s.id_VKShop == i);
                    if (save != null)
                    {
                        save_inforVK aaaa = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
                        save.id_VKShop = i;
                        save.coinBuy = aaaa.coinBuy;
                        save.BuyVK = aaaa.BuyVK;
                        save.SelectVK = aaaa.SelectVK;
                        save.coinUpdate = aaaa.coinUpdate;
                        save.lv_VK = aaaa.lv_Vk;
                        save.dame = aaaa.dame;
                        save.SlDan = aaaa.sldan;
                        save.dameUp = aaaa.dameUp;
                        save.SlDanUp = aaaa.sldanUp;
                    }
                    else
                    {
                        save = new save_inforVKX();
                        save_inforVK aaaa = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);


                        save.id_VKShop = i;
                        save.coinBuy = aaaa.coinBuy;
                        save.BuyVK = aaaa.BuyVK;
                        save.SelectVK = aaaa.SelectVK;
                        save.coinUpdate = aaaa.coinUpdate;
                        save.lv_VK = aaaa.lv_Vk;
                        save.dame = aaaa.dame;
                        save.SlDan = aaaa.sldan;
                        save.dameUp = aaaa.dameUp;
                        save.SlDanUp = aaaa.sldanUp;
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
        if (controllUpdate.instance.intchar == 12 && LoadingScene.buy_VIP == false)
        {
            return;
        }
        for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count - ktSoluongGun; i++)
        {
            save_inforVK aaaa = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
            if (aaaa.BuyVK == true)
            {
                if (aaaa.SelectVK == true)
                {
                    controllUpdate.instance.blackClickGun[i].SetActive(true);
                    controllUpdate.instance.objled[i].GetComponent<Animator>().Play("ondLed");
                    controllUpdate.instance.txt_BuyGun[i].text = "IN USE";
                    controllUpdate.instance.txt_Gunone.text = controllUpdate.instance.txt_nameGun[i].text;


                    controllUpdate.instance.txt_dame.text = (aaaa.dame + (int)(aaaa.lv_Vk * aaaa.dameUp)).ToString();
                    controllUpdate.instance.txt_sldan.text = (aaaa.sldan + (int)(aaaa.lv_Vk * aaaa.sldanUp)).ToString();
                    controllUpdate.instance.CoinUpGun.text = (aaaa.coinUpdate * (aaaa.lv_Vk + 1)).ToString();

                    inforGunCHar(0, aaaa.lv_Vk, (int)aaaa.dame, (int)aaaa.sldan, aaaa.dameUp, aaaa.sldanUp);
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
        if (SaveLoad.saveBuyVks != null)
        {
            SaveLoad saveLoadVk = new SaveLoad();
            saveLoadVk.loadOpenVK();
            if (SaveLoad.saveBuyVks.Count > 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuy>().list_info.Count; i++)
                {
                    save_inforVK aaaa = SaveAll.GetComponent<saveBuy>().getInforBuyShop(i);
                    save_inforVKX save = SaveLoad.saveBuyVks.SingleOrDefault(s => s.id_VKShop == i);
                    if (save != null)
                    {
                        aaaa.coinBuy = save.coinBuy;
                        aaaa.BuyVK = save.BuyVK;
                        aaaa.SelectVK = save.SelectVK;
                        aaaa.coinUpdate = save.coinUpdate;
                        aaaa.lv_Vk = save.lv_VK;
                        aaaa.dame = save.dame;
                        aaaa.sldan = save.SlDan;
                        aaaa.dameUp = save.dameUp;
                        aaaa.sldanUp = save.SlDanUp;

                        if (aaaa.BuyVK == true)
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
        save_inforChar inforBuyChar = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(PlayerPrefs.GetInt("trueChar"));
        controllUpdate.instance.txt_HP.text = ((int)(inforBuyChar.Hp + inforBuyChar.lv_Char * inforBuyChar.HPup)).ToString();
        controllUpdate.instance.txt_MP.text = ((int)(inforBuyChar.Mp + inforBuyChar.lv_Char * inforBuyChar.MPup)).ToString();
        controllUpdate.instance.CoinHPUpChar.text = (inforBuyChar.coinUpdateChar + inforBuyChar.coinUpdateChar * inforBuyChar.lv_Char * 50 / 100).ToString();

        inforGunCHar(1, inforBuyChar.lv_Char, (int)inforBuyChar.Hp, (int)inforBuyChar.Mp, inforBuyChar.HPup, inforBuyChar.MPup);
    }
    public void saveUpdateChar()
    {
        SaveLoad saveLoadChar = new SaveLoad();
        if (SaveLoad.saveBuyChars != null)
        {
            if (SaveLoad.saveBuyChars.Count == 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count; i++)
                {
                    inforSaveCharBuy = new save_inforCharX();
                    save_inforChar aaaa = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);

                    inforSaveCharBuy.id_CharShop = i;
                    inforSaveCharBuy.coinCharBuy = aaaa.coinCharBuy;
                    inforSaveCharBuy.BuyChar = aaaa.BuyChar;
                    inforSaveCharBuy.SelectChar = aaaa.SelectChar;
                    inforSaveCharBuy.coinUpdateChar = aaaa.coinUpdateChar;
                    inforSaveCharBuy.lv_Char = aaaa.lv_Char;
                    inforSaveCharBuy.Hp = aaaa.Hp;
                    inforSaveCharBuy.Mp = aaaa.Mp;
                    inforSaveCharBuy.HpUp = aaaa.HPup;
                    inforSaveCharBuy.MpUp = aaaa.MPup;
                    SaveLoad.saveBuyChars.Add(inforSaveCharBuy);
                }

            }
            else
            {
                {
                    inforSaveCharBuy = new save_inforCharX();
                    for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count; i++)
                    {
                        save_inforCharX save = SaveLoad.saveBuyChars.SingleOrDefault(s => s.id_CharShop == i);
                        if (save != null)
                        {
                            save_inforChar aaaa = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
                            save.id_CharShop = i;
                            save.coinCharBuy = aaaa.coinCharBuy;
                            save.BuyChar = aaaa.BuyChar;
                            save.SelectChar = aaaa.SelectChar;
                            save.coinUpdateChar = aaaa.coinUpdateChar;
                            save.lv_Char = aaaa.lv_Char;
                            save.Hp = aaaa.Hp;
                            save.Mp = aaaa.Mp;
                            save.HpUp = aaaa.HPup;
                            save.MpUp = aaaa.MPup;
                        }
                        else
                        {
                            save = new save_inforCharX();
                            save_inforChar aaaa = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
                            save.id_CharShop = i;
                            save.coinCharBuy = aaaa.coinCharBuy;
                            save.BuyChar = aaaa.BuyChar;
                            save.SelectChar = aaaa.SelectChar;
                            save.coinUpdateChar = aaaa.coinUpdateChar;
                            save.lv_Char = aaaa.lv_Char;
                            save.Hp = aaaa.Hp;
                            save.Mp = aaaa.Mp;
                            save.HpUp = aaaa.HPup;
                            save.MpUp = aaaa.MPup;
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
        if (SaveLoad.saveBuyChars != null)
        {
            SaveLoad saveLoadChar = new SaveLoad();
            saveLoadChar.loadOpenChar();
            if (SaveLoad.saveBuyChars.Count > 0)
            {
                for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count; i++)
                {
                    save_inforChar aaaa = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
                    save_inforCharX save = SaveLoad.saveBuyChars.SingleOrDefault(s => s.id_CharShop == i);
                    if (save != null)
                    {
                        aaaa.coinCharBuy = save.coinCharBuy;
                        aaaa.BuyChar = save.BuyChar;
                        aaaa.SelectChar = save.SelectChar;
                        aaaa.coinUpdateChar = save.coinUpdateChar;
                        aaaa.lv_Char = save.lv_Char;
                        aaaa.Hp = save.Hp;
                        aaaa.Mp = save.Mp;
                        aaaa.HPup = save.HpUp;
                        aaaa.MPup = save.MpUp;

                        if (aaaa.SelectChar == true)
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
        if (controllUpdate.instance.intchar == 5 && LoadingScene.buy_VIP == false)
        {
            return;
        }
        for (int i = 0; i < SaveAll.GetComponent<saveBuyChar>().list_info.Count - ktSoluongGun; i++)
        {
            save_inforChar aaaa = SaveAll.GetComponent<saveBuyChar>().getInforBuyShop(i);
            if (aaaa.BuyChar == true)
            {
                if (aaaa.SelectChar == true)
                {
                    controllUpdate.instance.blackClick[i].SetActive(true);
                    controllUpdate.instance.txt_Buy[i].text = "IN USE";
                    controllUpdate.instance.txt_nameone.text = controllUpdate.instance.txt_name[i].text;
                    controllUpdate.instance.txt_HP.text = ((int)(aaaa.Hp + aaaa.lv_Char * aaaa.HPup)).ToString();
                    controllUpdate.instance.txt_MP.text = ((int)(aaaa.Mp + aaaa.lv_Char * aaaa.MPup)).ToString();
                    controllUpdate.instance.CoinHPUpChar.text = (aaaa.coinUpdateChar + aaaa.coinUpdateChar * aaaa.lv_Char * 50 / 100).ToString();
                    inforGunCHar(1, aaaa.lv_Char, (int)aaaa.Hp, (int)aaaa.Mp, aaaa.HPup, aaaa.MPup);
                }
                else
                {
                    controllUpdate.instance.blackClick[i].SetActive(false);
                    controllUpdate.instance.txt_Buy[i].text = "USE";
                }
            }
        }
    }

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
