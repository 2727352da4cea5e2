/// <summary>
/// Stored copy of save_inforVK. Some names differ (lv_VK, SlDan, SlDanUp), so the copy code maps
/// each field by hand.
/// </summary>
[System.Serializable]
public class save_inforVKX
{
    public int id_VKShop;
    public int coinBuy;
    public bool BuyVK;
    public bool SelectVK;
    public int coinUpdate;
    public int lv_VK;
    public float dame;
    public float SlDan;
    public float dameUp;
    public float SlDanUp;

}
/// <summary>
/// Stored copy of save_inforChar, matched back by id_CharShop. HpUp and MpUp map to HPup and MPup.
/// </summary>
[System.Serializable]
public class save_inforCharX
{
    public int id_CharShop;
    public int coinCharBuy;
    public bool BuyChar;
    public bool SelectChar;
    public int coinUpdateChar;
    // lv nang cap skin nhan vat
    public int lv_Char;
    // Chi so nhan vat
    public float Hp;
    public float Mp;
    // Tang chi so nhan vat
    public float HpUp;
    public float MpUp;
}
