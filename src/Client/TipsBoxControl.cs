using UnityEngine;

namespace LoveDance.Client.Logic.Tips
{
    /// <summary>
    /// The game's OK message box: a text, and an OK button that hides it.
    /// </summary>
    public class TipsBoxControl : MonoBehaviour
    {
        static TipsBoxControl s_Instance = null;

        [SerializeField]
        UILabel m_Content = null;

        void Awake()
        {
            s_Instance = this;
        }

        public static void ShowOKTipsBox(string content)
        {
            if (s_Instance != null)
            {
                UIUtils.LabelShow(s_Instance.m_Content, content);
                s_Instance.gameObject.SetActive(true);
            }
        }

        void OnClickOK()
        {
            gameObject.SetActive(false);
        }
    }
}
