using UnityEngine;

/// <summary>
/// A help panel: a title and a content.
/// </summary>
public class Glob_HelpCtrl : MonoBehaviour
{
    [SerializeField]
    UILabel m_Title = null;
    [SerializeField]
    UILabel m_Content = null;

    public void SetHelp(string title, string content)
    {
        UIUtils.LabelShow(m_Title, title);
        UIUtils.LabelShow(m_Content, content);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
