/*
 * Shows an item's tip on one of two labels: SetLeftTips or SetRightTips fills its label and
 * records that side, ShowTips then shows that label and hides the other, and HideTips hides both.
 * The side is whichever setter ran last.
 */
using UnityEngine;

/// <summary>
/// An item's tips, on its left or on its right.
/// </summary>
public class ItemTips_ViewCtrl : MonoBehaviour
{
    [SerializeField]
    UILabel m_LeftTips = null;
    [SerializeField]
    UILabel m_RightTips = null;

    bool m_bRight = false;

    public void SetLeftTips(string tips)
    {
        UIUtils.LabelShow(m_LeftTips, tips);
        m_bRight = false;
    }

    public void SetRightTips(string tips)
    {
        UIUtils.LabelShow(m_RightTips, tips);
        m_bRight = true;
    }

    public void ShowTips()
    {
        UIUtils.SetActive<UILabel>(m_LeftTips, !m_bRight);
        UIUtils.SetActive<UILabel>(m_RightTips, m_bRight);
    }

    public void HideTips()
    {
        UIUtils.SetActive<UILabel>(m_LeftTips, false);
        UIUtils.SetActive<UILabel>(m_RightTips, false);
    }
}
