/*
 * Base of the windows UIMgr shows: UIID keys the shown windows, and UIMgr calls OnShowWnd after
 * activating, OnHideWnd before deactivating, and OnRefreshWnd when a window is shown again.
 */
using UnityEngine;

namespace LoveDance.Client.Common
{
    /// <summary>
    /// A window that UIMgr opens and closes.
    /// </summary>
    public abstract class UIMenuWnd : MonoBehaviour
    {
        public abstract UIFlag UIID { get; }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual void OnShowWnd(WndData wndData)
        {
        }

        public virtual void OnHideWnd()
        {
        }

        public virtual void OnRefreshWnd()
        {
        }
    }
}
