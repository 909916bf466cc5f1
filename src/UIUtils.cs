/*
 * Shorthands that set an object's or component's activity, a label's text or an image button's
 * enabled flag; each checks its target for null first, so a field left unset does not throw.
 */
using UnityEngine;

/// <summary>
/// Shorthands for the UI; each does nothing for a null target.
/// </summary>
public static class UIUtils
{
    public static void SetActive(GameObject obj, bool active)
    {
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }

    public static void SetActive<T>(T component, bool active) where T : Component
    {
        if (component != null)
        {
            component.gameObject.SetActive(active);
        }
    }

    public static void LabelShow(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }

    public static void SetButtonEnable(UIImageButton button, bool enable)
    {
        if (button != null)
        {
            button.isEnabled = enable;
        }
    }
}
