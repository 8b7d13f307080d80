using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box: shows a text until the player closes it.
/// </summary>
public class NoticePanel : UIPanel
{
    private static NoticePanel m_instance = null;

    private Text m_textNotice = null;
    private System.Action m_onOK = null;

    public static NoticePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textNotice = transform.Find("Text").GetComponent<Text>();
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
        {
            SetEnable(false);
            if (m_onOK != null)
            {
                m_onOK();
            }
        });
    }

    /// <summary>
    /// Shows the text; closing the box runs onOK, if given.
    /// </summary>
    public void SetNotice(string strText, System.Action onOK = null)
    {
        m_textNotice.text = strText;
        m_onOK = onOK;
        SetEnable(true);
    }
}
