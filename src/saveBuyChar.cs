using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Character shop entry. The shown HP is the truncated Hp + lv_Char * HPup, and MP works the same
/// way.
/// </summary>
[System.Serializable]
public class save_inforChar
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
    public float HPup;
    public float MPup;
}
public class saveBuyChar : MonoBehaviour
{
    public List<save_inforChar> list_info = new List<save_inforChar>();

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside list_info.
    /// </summary>
    public save_inforChar getInforBuyShop(int index)
    {
        return list_info[index];
    }
}
