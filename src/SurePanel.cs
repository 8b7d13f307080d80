using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation box: a notice text with a confirm and a cancel button; confirming closes it and
/// runs the given action.
/// </summary>
public class SurePanel : UIPanel
{
    private static SurePanel m_instance = null;

    public delegate void OnSure();

    private Text m_textInfo = null;
    private OnSure m_onSure = null;

    public static SurePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textInfo = transform.Find("Info").GetComponent<Text>();
        transform.Find("ButtonSure").GetComponent<Button>().onClick.AddListener(delegate()
        {
            SetEnable(false);
            if (m_onSure != null)
            {
                m_onSure();
            }
        });
        transform.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(delegate()
        {
            SetEnable(false);
        });
    }

    public void SetInfo(int nNoticeID, OnSure onSure)
    {
        m_textInfo.text = NoticeMgr.Instance().GetNoticeString(nNoticeID);
        m_onSure = onSure;
    }
}
