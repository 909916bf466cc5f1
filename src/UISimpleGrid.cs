using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list: one item object per data entry, made from the item prefab.
/// </summary>
public class UISimpleGrid : MonoBehaviour
{
    [SerializeField]
    GameObject m_ItemPrefab = null;

    List<OverlappedItemBase> m_Items = new List<OverlappedItemBase>();

    /// <summary>
    /// Gives each item its index, the controller and its data; items left over from a longer list
    /// are hidden.
    /// </summary>
    public void InitGrid(object ctrl, IList datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (i == m_Items.Count)
            {
                GameObject obj = Instantiate(m_ItemPrefab);
                obj.name = m_ItemPrefab.name + i;
                obj.transform.parent = transform;
                m_Items.Add(obj.GetComponent<OverlappedItemBase>());
            }
            OverlappedItemBase item = m_Items[i];
            item.gameObject.SetActive(true);
            item.CurIndex = i;
            item.SetOverlappedItemCtrl(ctrl, this);
            item.InitItem(datas[i]);
            item.OnShow();
        }
        for (int i = datas.Count; i < m_Items.Count; i++)
        {
            m_Items[i].OnHideItem();
            m_Items[i].gameObject.SetActive(false);
        }
    }
}
