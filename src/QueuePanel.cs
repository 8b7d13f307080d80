/*
 * Shows the login queue. Each RefreshNum from the server shows the waiting count, opens the panel
 * if it is hidden, and restarts polling. While polling, Update calls QueueLogin once every
 * QUEUEQUERYTIME seconds. The button leaves the queue and hides the panel, and hiding stops the
 * polling.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// 名字：QueuePanel
/// 描述：排队面板 
/// 创建时间：2016年03月12日  
/// </summary>

public class QueuePanel : UIPanel
{
    static QueuePanel m_instance;
    //排队人数显示
    Text m_textNum;


    /// <summary>
    /// Seconds since the last poll, or since the last RefreshNum.
    /// </summary>
    float m_fRunTime = 0;

    /// <summary>
    /// Polling is active only between a RefreshNum and the next hide.
    /// </summary>
    bool m_bQuery = false;
    public static QueuePanel Instance()
    {
        return m_instance;
    }

	void Awake () 
    {
        m_instance = this;
        m_textNum = transform.Find("QueueNum").GetComponent<Text>();
        Button btn = transform.Find("Button").GetComponent<Button>();
        btn.onClick.AddListener(()=>
            {
                ServerMsgMgr.Instance().QuitQueue();
                SetEnable(false);
            });
	}
	

	void Update () 
    {
        if (!m_bQuery)
        {
            return;
        }
        m_fRunTime += Time.deltaTime;

        // Subtracting the interval keeps the leftover time, so polls stay evenly spaced.
        if (m_fRunTime > GameDefine.QUEUEQUERYTIME)
        {
            m_fRunTime -= GameDefine.QUEUEQUERYTIME;
            ServerMsgMgr.Instance().QueueLogin();
        }
	}

    public override void SetEnable(bool bEnable)
    {
        if(!bEnable)
        {
            // Hiding stops polling. Only RefreshNum turns it back on.
            m_bQuery = false;
        }
        base.SetEnable(bEnable);
    }

    public void RefreshNum(int nNum)
    {
        if(!gameObject.activeSelf)
        {
            SetEnable(true);
        }
        // A fresh count restarts the wait for the next poll.
        m_fRunTime = 0;
        m_bQuery = true;
        m_textNum.text = nNum.ToString();
    }
}
