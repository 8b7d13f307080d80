/*
 * Shows the seven-day activity. Awake clones one row per day from a template, Refresh fills each
 * row's label and button from SevenLandMgr, and a click asks the server through
 * ServerMsgMgr.SevenLandReward. The panel redraws whenever SevenLandMgr raises its state-change
 * event while the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The seven-day activity: its dates and a row a day with the day's state; a row's button claims it.
/// </summary>
public class SevenLandPanel : UIPanel
{
    private static SevenLandPanel m_instance = null;

    /// <summary>
    /// The array is indexed by (int)eSevenLandState, so its order must follow the enum's values.
    /// </summary>
    private static readonly string[] m_arrState = { "未到", "可补领", "已领取", "可领取" };

    private List<Transform> m_listDay = new List<Transform>();

    public static SevenLandPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
        Transform tfDays = transform.Find("Days");
        // This makes one row per key of the proto table, cloned from the first child of Days.
        // Refresh reads row i as day i + 1, so the keys must enumerate as 1, 2, 3 and so on, in
        // order.
        foreach (int nID in Singleton<ProtoManager>.instance.ProtoSevenLandTable.get().Keys)
        {
            GameObject go = Instantiate(tfDays.GetChild(0).gameObject) as GameObject;
            go.transform.SetParent(tfDays);
            go.SetActive(true);
            go.transform.Find("Text").GetComponent<Text>().text = "第" + nID + "天";
            // The day is cast to short for SevenLandReward, and each row's listener captures its
            // own nDay.
            short nDay = (short)nID;
            go.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => OnClickDay(nDay));
            m_listDay.Add(go.transform);
        }
    }

    void OnEnable()
    {
        // The handler is subscribed only while the panel is enabled, so a hidden panel is not
        // redrawn and reopening it does not add a second handler.
        SevenLandMgr.Instance().m_eventLandRewardStateChange += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        SevenLandMgr.Instance().m_eventLandRewardStateChange -= Refresh;
    }

    // A passed day is made up for SevenLandMgr's price in gold: with too little gold, notice 102 instead.
    void OnClickDay(short nDay)
    {
        if (SevenLandMgr.Instance().GetLandState(nDay) == eSevenLandState.eSevenLandState_pass && AccountInfoMgr.Instance().Gold < SevenLandMgr.Instance().ResignMoney)
        {
            NoticeMgr.Instance().Notice(102);
            return;
        }
        ServerMsgMgr.Instance().SevenLandReward(nDay);
    }

    void Refresh()
    {
        transform.Find("Time").GetComponent<Text>().text = SevenLandMgr.Instance().GetActiveTimeStamp();
        for (int i = 0; i < m_listDay.Count; i++)
        {
            eSevenLandState eState = SevenLandMgr.Instance().GetLandState(i + 1);
            m_listDay[i].Find("Button/Text").GetComponent<Text>().text = m_arrState[(int)eState];
            // A button is clickable only in the can and pass states.
            m_listDay[i].Find("Button").GetComponent<Button>().interactable = eState == eSevenLandState.eSevenLandState_can || eState == eSevenLandState.eSevenLandState_pass;
        }
    }
}
