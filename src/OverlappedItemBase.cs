using UnityEngine;

/// <summary>
/// An item of a UISimpleGrid: its index in the list and what the grid calls on it.
/// </summary>
public class OverlappedItemBase : MonoBehaviour
{
    public int CurIndex { get; set; }

    public virtual void OnShow()
    {
    }

    public virtual void RefreshItem()
    {
    }

    public virtual void InitItem(object data)
    {
    }

    public virtual void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }

    public virtual void OnHideItem()
    {
    }

    public virtual void DestroyItem()
    {
    }
}
