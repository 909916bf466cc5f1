/*
 * Fills a goods entry from an item's brief info. It looks the type up in ItemDataMgr, writes the
 * count and the m_nMatune value into labels, hides the m_Matune label when that value is 0, and
 * starts an icon load whose callback sets the texture and scales it to the texture's pixel size. A
 * click shows the item's name and intro in the OK box. For a type not in the item table no icon
 * loads and clicks do nothing.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Tips;

/// <summary>
/// Shows an item's icon, its count and its m_nMatune value; a click shows its name and intro.
/// </summary>
public class GlobUI_GoodsItem : MonoBehaviour
{
    [SerializeField]
    UITexture m_Icon = null;
    [SerializeField]
    UILabel m_Count = null;
    [SerializeField]
    UILabel m_Matune = null;

    CItemInfo m_ItemInfo = null;

    public void InitGlobItem(object data)
    {
        // Data that is not an IItemBriefInfo is ignored, and the entry keeps what it showed.
        IItemBriefInfo info = data as IItemBriefInfo;
        if (info != null)
        {
            InitGlobItem(info.ItemType, (uint)info.Count, info.Matune);
        }
    }

    public void InitGlobItem(uint itemType, uint count, int matune)
    {
        m_ItemInfo = ItemDataMgr.GetByID(itemType);
        UIUtils.LabelShow(m_Count, count.ToString());
        UIUtils.LabelShow(m_Matune, matune.ToString());
        UIUtils.SetActive<UILabel>(m_Matune, matune != 0);
        if (m_ItemInfo != null)
        {
            IconLoader.LoadTextureAsync(m_ItemInfo.m_strIcon, new Callback<string>(LoadIconFinish));
        }
    }

    void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        // An icon file that is not there is stored as null, so the entry keeps its previous
        // texture.
        if (tex != null && m_Icon != null)
        {
            m_Icon.mainTexture = tex;
            m_Icon.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
        }
    }

    void OnClickEvent()
    {
        if (m_ItemInfo != null)
        {
            TipsBoxControl.ShowOKTipsBox(m_ItemInfo.m_strName + ": " + m_ItemInfo.m_strIntro);
        }
    }
}
