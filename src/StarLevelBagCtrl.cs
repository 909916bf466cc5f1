using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.Item;

/// <summary>
/// The star-level window's bag: the player's stacks whose items have star-level costs.
/// </summary>
public class StarLevelBagCtrl : MonoBehaviour
{
    [SerializeField]
    UISimpleGrid m_Grid = null;
    [SerializeField]
    StarLevelCtrl m_StarLevelCtrl = null;

    List<CItemBase> m_BagItems = new List<CItemBase>();

    public void InitBagUI()
    {
        m_BagItems.Clear();
        foreach (CItemBase item in CommonLogicData.MainPlayer.RoleItem.m_Items)
        {
            if (item.ItemInfo != null && StarLevelMgr.GetBasucConsumeByLevel((uint)item.ItemInfo.m_EffectLevel) != null)
            {
                m_BagItems.Add(item);
            }
        }
        m_Grid.InitGrid(this, m_BagItems);
    }

    /// <summary>
    /// The window shows the clicked item, and the bag hides.
    /// </summary>
    public void ClickItemRes(StarLevelBagItem item)
    {
        m_StarLevelCtrl.ShowClickItem(item);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops the bag's own list; the slots keep their data.
    /// </summary>
    public void ClearData()
    {
        m_BagItems.Clear();
    }
}
