/*
 * RefreshData stores the mode, opens the panel and fills the text. While the panel is enabled, it
 * listens to FireHallMgr's data-change event, so new data refills it. Refresh writes the start and
 * end time of each activity in the stored mode, one per line.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The timed modes screen; opened on the mode that the hall button picks (0 survival, 1 fire hall),
/// it shows that mode's times.
/// </summary>
public class FireHallPanel : UIPanel
{
    private static FireHallPanel m_instance;

    private int m_nModel;
    private Text m_textTime;

    public static FireHallPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textTime = transform.Find("Time").GetComponent<Text>();
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a hidden panel is not refreshed,
        // and reopening the panel does not subscribe twice.
        FireHallMgr.Instance().m_eventDataChange += Refresh;
    }

    void OnDisable()
    {
        FireHallMgr.Instance().m_eventDataChange -= Refresh;
    }

    public void RefreshData(int nModel)
    {
        m_nModel = nModel;
        SetEnable(true);
        Refresh();
    }

    void Refresh()
    {
        string strTimes = string.Empty;
        foreach (FireActivety activity in FireHallMgr.Instance().GetAllData().Values)
        {
            // Activities of other modes are skipped. If none match, the text is left empty.
            if (activity.uModel == m_nModel)
            {
                strTimes += GameDefine.GetDateTime(activity.uStartTime) + " - " + GameDefine.GetDateTime(activity.uEndTime) + "\n";
            }
        }
        m_textTime.text = strTimes;
    }
}
