/*
 * Builds one ProgressNode per activity-reward row once in Awake. On each enable and each mission
 * change it rebuilds the mission rows from DailyMissonMgr, refreshes every node's state and shows
 * the current points. It listens to the manager's change event only while enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily activity panel: the day's missions as MissionItem rows, the activity points and the
/// points' boxes as ProgressNodes, from the missions the server sent.
/// </summary>
public class DalyActivityPanel : UIPanel
{
    private static DalyActivityPanel m_instance;

    private Transform m_tfMissions;
    private Text m_textActive;
    private Object m_objMission;
    private List<MissionItem> m_listMission = new List<MissionItem>();
    private List<ProgressNode> m_listNode = new List<ProgressNode>();

    public static DalyActivityPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
        m_tfMissions = transform.Find("Missions");
        m_textActive = transform.Find("ActiveValue").GetComponent<Text>();
        m_objMission = Resources.Load("UI/MissionItem");
        Object objNode = Resources.Load("UI/ProgressNode");
        // Node i stands for the i-th reward row, and the count is read once, so the nodes follow
        // the table as loaded at Awake.
        for (int i = 0; i < Singleton<ProtoManager>.instance.ProtoActRewardTable.get().Count; i++)
        {
            GameObject go = Instantiate(objNode) as GameObject;
            go.transform.SetParent(transform.Find("Nodes"));
            ProgressNode node = go.GetComponent<ProgressNode>();
            node.SetData(i);
            m_listNode.Add(node);
        }
    }

    void OnEnable()
    {
        // Subscribing before the first Refresh means a change raised later while shown rebuilds
        // the list, and OnDisable removes it so a hidden panel is not rebuilt.
        DailyMissonMgr.Instance().m_eventMissionChange += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        DailyMissonMgr.Instance().m_eventMissionChange -= Refresh;
    }

    void Refresh()
    {
        // All rows are destroyed and made again on each refresh instead of being updated in place.
        foreach (MissionItem item in m_listMission)
        {
            Destroy(item.gameObject);
        }
        m_listMission.Clear();
        foreach (msg_class.qdata data in DailyMissonMgr.Instance().GetMissions())
        {
            GameObject go = Instantiate(m_objMission) as GameObject;
            go.transform.SetParent(m_tfMissions);
            MissionItem item = go.GetComponent<MissionItem>();
            item.SetData(data);
            m_listMission.Add(item);
        }
        foreach (ProgressNode node in m_listNode)
        {
            node.RefreshState();
        }
        m_textActive.text = DailyMissonMgr.Instance().GetActiveValue().ToString();
    }
}
