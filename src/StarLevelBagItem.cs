/*
 * Displays one entry of the star-level bag grid. InitItem stores the passed object as a CItemBase,
 * then RefreshItem draws its icon, count and star rows, and RefrshItemTips fills the hover tip
 * text. Star outlines come from the maximum star level of the consume table chosen by the item's
 * effect level, while lit stars come from the item's own star-level record. Clicks go to the
 * StarLevelBagCtrl handed in through SetOverlappedItemCtrl, which reads the stored item back
 * through CurItemBase.
 */
using UnityEngine;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.StarLevel;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.StarLevel;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;

/// <summary>
/// Description-道具容器中道具的显示脚本
/// </summary>
public class StarLevelBagItem : OverlappedItemBase
{
    /// <summary>
    /// 装载道具的图标信息
    /// </summary>
    [SerializeField]
    GlobUI_GoodsItem m_Item = null;
    /// <summary>
    /// 等级星星显示列表
    /// </summary>
    [SerializeField]
    GameObject[] m_StarGroup= null;
    /// <summary>
    /// 激活的等级星星显示列表
    /// </summary>
    [SerializeField]
    GameObject[] m_ActiveStarGroup = null;
    /// <summary>
    /// 显示Tips的控制类
    /// </summary>
    [SerializeField]
    ItemTips_ViewCtrl m_TipsViewCtrl = null ;
    /// <summary>
    /// 载入的道具信息类
    /// </summary>
    private CItemBase m_ItemBase = null;
    /// <summary>
    /// Owning bag controller, set by SetOverlappedItemCtrl; it stays null if the passed object is
    /// not a StarLevelBagCtrl, and then OnClickItem does nothing.
    /// </summary>
    private StarLevelBagCtrl m_Ctrl = null;
    private bool m_bShowRightTips = false;
    /// <summary>
    /// 得到当前的道具
    /// </summary>
    public CItemBase CurItemBase
    {
        get
        {
            return m_ItemBase;
        }
    }
    public override void OnShow()
    {
        base.OnShow();
    }
    public override void RefreshItem()
    {
        if (m_ItemBase == null) return;
        if(m_Item != null && m_ItemBase.m_ItemInfo != null)
        {
            m_Item.InitGlobItem(m_ItemBase.ItemInfo.m_nType, (uint)m_ItemBase.Count, m_ItemBase.m_nMatune);
            if (m_StarGroup == null)
            {
                return;
            }
            // Every outline and lit star is hidden first, so a reused entry never keeps stars from
            // the item it showed before.
            for (int i = 0; i < m_StarGroup.Length;i++)
            {
                UIUtils.SetActive(m_StarGroup[i], false);
            }
            if (m_ActiveStarGroup == null)
            {
                return;
            }
            for (int i = 0; i < m_ActiveStarGroup.Length; i++)
            {
                UIUtils.SetActive(m_ActiveStarGroup[i], false);
            }
            ItemStarLevelInfo starLevelInfo = StarLevelData.GetStarLevelInfoByID(m_ItemBase.ItemType);
            LoveDance.Client.Data.StarLevel.StarLevelUpBasicConsume curBasicConsume = StarLevelMgr.GetBasucConsumeByLevel((uint)m_ItemBase.ItemInfo.m_EffectLevel);
            if (curBasicConsume == null)
            {
                return;
            }
            // Outlines are capped by the number of star slots; for example, a maximum of 5 with 4
            // slots lights 4 outlines.
            int maxLevel = curBasicConsume.MaxStarLevel > m_StarGroup.Length ? m_StarGroup.Length : curBasicConsume.MaxStarLevel;
            for (int i = 0; i < maxLevel; i++)
            {
                UIUtils.SetActive(m_StarGroup[i], true);
            }
            // With no star-level record the item has no lit stars, and the method returns before
            // the tips are hidden.
            if (starLevelInfo == null)
            {
                return;
            }
            for (int i = 0; i < starLevelInfo.m_StarLevel && i < m_ActiveStarGroup.Length;i++)
            {
                UIUtils.SetActive(m_ActiveStarGroup[i], true);
            }
            m_TipsViewCtrl.HideTips();
        }
    }
    /// <summary>
    /// 初始化道具
    /// </summary>
    /// <param name="data"></param>
    public override void InitItem(object data)
    {
        // A non-CItemBase argument leaves m_ItemBase null, so RefreshItem draws nothing and the
        // tips text is set to null.
        m_ItemBase = data as CItemBase;
        RefreshItem();
        RefrshItemTips();
    }
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Ctrl = ctrl as StarLevelBagCtrl;
    }
    /// <summary>
    /// 刷新Tips
    /// </summary>
    private void RefrshItemTips()
    {
        string str = null;
        // Entries whose CurIndex is a multiple of five (0, 5, 10, ...) get the right-hand tip, and
        // all others get the left-hand one.
        bool bSide = CurIndex % 5 == 0;
        if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            str = m_ItemBase.ItemInfo.m_strIntro;
        }
        if (m_TipsViewCtrl != null)
        {
            if (bSide)
            {
                m_TipsViewCtrl.SetRightTips(str);
            }
            else
            {
                m_TipsViewCtrl.SetLeftTips(str);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("ItemBag_Item RefrshItemTips,m_TipsViewCtrl can not be null.");
        }
    }
    /// <summary>
    ///  物品鼠标点击回调
    /// </summary>
    private void OnClickDetail()
    {
        m_TipsViewCtrl.ShowTips();
    }
    /// <summary>
    ///  物品鼠标点击回调
    /// </summary>
    private void OnClickHideTips()
    {
        m_TipsViewCtrl.HideTips();
    }
    public override void OnHideItem()
    {
    }

    public override void DestroyItem()
    {
       
    }

    public void ClearItemData()
    {
        // Only the item reference is dropped; the icon and stars keep their current look until
        // RefreshItem or InitItem runs again.
        m_ItemBase = null;
    }
    /// <summary>
    /// 点击Item回调
    /// </summary>
    void OnClickItem()
    {
        if(m_Ctrl != null)
        {
           m_Ctrl.ClickItemRes(this);
        }
    }
   
}
