/*
 * A draggable list entry that hands its item data to a goods item for display, ties its drag
 * contents to the owning panel, and passes clicks on as an OnClickEvent message.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Framework;

public class Glob_DragGood : DragablePanelItemBase {

	[SerializeField]
    private GlobUI_GoodsItem m_GoodsItem;
    [SerializeField]
    private UIDragPanelContents m_Content;


    public override void RefreshItem()
    {

        if (m_GoodsItem != null) {
            m_GoodsItem.InitGlobItem(m_ItemUIData);
        }
    }

    public override void SetItemCtrl(object ctrl, UISimpleGrid grid)
    {
        // Any controller that is not a UIDraggablePanel leaves the contents' panel link unchanged.
        if (ctrl is UIDraggablePanel && m_Content != null) {
            m_Content.draggablePanel = ctrl as UIDraggablePanel;
        }
    }

    private void OnClick() {
        if (m_ItemUIData is IItemBriefInfo) {
            // SendMessage calls OnClickEvent by name on the goods item's components.
            m_GoodsItem.SendMessage("OnClickEvent");
        }
    }
}
