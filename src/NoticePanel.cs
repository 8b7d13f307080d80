using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box: shows a text until the player closes it.
/// </summary>
public class NoticePanel : UIPanel
{
    private static NoticePanel m_instance = null;

    private Text m_textNotice = null;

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
        });
    }

    public void SetNotice(string strText)
    {
        m_textNotice.text = strText;
        SetEnable(true);
    }
}
