/*
 * Keeps the gun shop entries as an Inspector-editable list on a component, read by position.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class save_inforVK
{
    public int id_VKShop;
    public int coinBuy;
    public bool BuyVK;
    public bool SelectVK;
    public int coinUpdate;
    public int lv_Vk;
    public float dame;
    public float sldan;
    public float dameUp;
    public float sldanUp;
}
public class saveBuy : MonoBehaviour
{
    public List<save_inforVK> list_info = new List<save_inforVK>();

    /// <summary>
    /// Returns the entry itself, not a copy, so edits made by callers stay in the list.
    /// </summary>
    public save_inforVK getInforBuyShop(int index)
    {
        return list_info[index];
    }
}
