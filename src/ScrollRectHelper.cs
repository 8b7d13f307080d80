using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip line at the bottom of a paged list: "loading" while the next page is asked for, or a
/// text such as "no more".
/// </summary>
public class ScrollRectHelper : MonoBehaviour
{
    private Text m_textBottom;

    void Awake()
    {
        m_textBottom = transform.Find("Bottom").GetComponent<Text>();
    }

    public void NoticeString(string strText)
    {
        m_textBottom.gameObject.SetActive(true);
        m_textBottom.text = strText;
    }

    public void ShowLoadingInfo()
    {
        NoticeString("加载中...");
    }

    /// <summary>
    /// Hides the tip line until the list is scrolled again.
    /// </summary>
    public void JudgeBottomShowOrHide()
    {
        m_textBottom.gameObject.SetActive(false);
    }
}
