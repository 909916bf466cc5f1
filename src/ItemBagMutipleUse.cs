using UnityEngine;
using LoveDance.Client.Network.Item;

/// <summary>
/// The quantity dialog: the player types how many of an item to use.
/// </summary>
public class ItemBagMutipleUse : MonoBehaviour
{
    [SerializeField]
    UILabel m_Title = null;
    [SerializeField]
    UILabel m_Tips = null;
    [SerializeField]
    GlobUI_GoodsItem m_Item = null;
    [SerializeField]
    UIInput m_Input = null;

    public int ItemCount { get; private set; }

    public void InitData(string title, int num, CItemBase item, string tips)
    {
        UIUtils.LabelShow(m_Title, title);
        UIUtils.LabelShow(m_Tips, tips);
        m_Item.InitGlobItem(item);
        m_Input.text = num.ToString();
    }

    /// <summary>
    /// Takes the typed amount; text that is no number gives 0.
    /// </summary>
    public void ConfirmInput()
    {
        int count;
        ItemCount = int.TryParse(m_Input.text, out count) ? count : 0;
    }

    public void OnCancelClick()
    {
        gameObject.SetActive(false);
    }
}
