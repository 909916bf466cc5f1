namespace LoveDance.Client.Framework
{
    /// <summary>
    /// A grid item of a draggable panel: it keeps its data and shows it.
    /// </summary>
    public class DragablePanelItemBase : OverlappedItemBase
    {
        protected object m_ItemUIData = null;

        public override void InitItem(object data)
        {
            m_ItemUIData = data;
            RefreshItem();
        }

        public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
        {
            SetItemCtrl(ctrl, grid);
        }

        public virtual void SetItemCtrl(object ctrl, UISimpleGrid grid)
        {
        }
    }
}
