using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Common
{
    public delegate void Callback<T>(T arg);

    public enum UIFlag
    {
        ui_starlevel,
    }

    /// <summary>
    /// What a window is opened with.
    /// </summary>
    public class WndData
    {
    }

    /// <summary>
    /// Opens and closes the windows, keeping the shown ones by their UIID.
    /// </summary>
    public static class UIMgr
    {
        static Dictionary<UIFlag, UIMenuWnd> s_Shown = new Dictionary<UIFlag, UIMenuWnd>();

        public static void ShowUI(UIMenuWnd wnd, WndData wndData)
        {
            UIMenuWnd shown;
            if (s_Shown.TryGetValue(wnd.UIID, out shown) && shown == wnd)
            {
                wnd.OnRefreshWnd();
                return;
            }
            s_Shown[wnd.UIID] = wnd;
            wnd.gameObject.SetActive(true);
            wnd.OnShowWnd(wndData);
        }

        public static void CloseUI(UIMenuWnd wnd)
        {
            s_Shown.Remove(wnd.UIID);
            wnd.OnHideWnd();
            wnd.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An item's brief info: what a goods item shows of it.
    /// </summary>
    public interface IItemBriefInfo
    {
        uint ItemType { get; }
        int Count { get; }
        int Matune { get; }
    }

    public static class CommonFunc
    {
        public static Vector3 GetTextureScale(Texture texture)
        {
            return new Vector3(texture.width, texture.height, 1);
        }
    }
}
