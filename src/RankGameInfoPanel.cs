/*
 * Drives a three-page match-info view in which each page pairs a toggle with its own scroll view,
 * and selecting a toggle stores its index and rebuilds that page. Page 0 reuses one stats
 * container made in Awake, while pages 1 and 2 destroy and recreate their log and honor entries on
 * every rebuild from lists held by RankPersonInfoMgr. Refresh hides the third page and falls back
 * to page 0 when honor mode is off. Each rebuild sizes the page's content area to fit its entries
 * and shows the page's empty marker when there are none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankGameInfoPanel : MonoBehaviour
{
    const int PAGENUM = 3;
    /// <summary>
    /// Set in Awake; Instance() returns null before that.
    /// </summary>
    private static RankGameInfoPanel m_instance;

    /// <summary>
    /// Index of the shown page, 0 to 2; it starts at 0.
    /// </summary>
    private int m_nIndex;

    List<Transform> m_listScrollView = new List<Transform>();
    List<Transform> m_listParent = new List<Transform>();
    List<Transform> m_listNoneFlag = new List<Transform>();
    List<Toggle> m_listTog = new List<Toggle>();

    Object m_objLog;
    Object m_objHorno;
    GameTotalContainer m_containerGameTotal;
    /// <summary>
    /// Entries built for pages 2 and 1; RefreshSub destroys them before each rebuild so repeated
    /// refreshes don't stack rows.
    /// </summary>
    List<HornoContainer> m_listHorno = new List<HornoContainer>();
    List<LogContainer> m_listLog = new List<LogContainer>();


    public static RankGameInfoPanel Instance()
    {
        return m_instance;
    }
    void Awake()
    {
        m_instance = this;
        
        ToggleGroup group = transform.Find("Label").GetComponent<ToggleGroup>();
        for (int i = 0; i < PAGENUM; ++i )
        {
            Toggle tog = transform.Find("Label/Toggle" + i).GetComponent<Toggle>();
            tog.group = group;
            // A per-iteration copy, because the lambda would otherwise capture the shared loop
            // variable and every toggle would report PAGENUM.
            int nIndex = i;
            tog.onValueChanged.AddListener((bool bSelect) => 
                                           {
                                               if(bSelect)
                                               {
                                                    m_nIndex = nIndex;
                                                    Refresh(); 
                                               }                                                   
                                           });
            m_listTog.Add(tog);

            // Pages are found as SV0 to SV2, each needing a none marker and a Viewport/Content
            // child; all four lists are indexed by page number.
            Transform scrollView = transform.Find("SV"+i);
            Transform noneFlag = scrollView.Find("none");
            Transform parent = scrollView.Find("Viewport/Content");
            m_listNoneFlag.Add(noneFlag);
            m_listParent.Add(parent);
            m_listScrollView.Add(scrollView);
        }

        // *************************************************
        // 个人赛数据
        Object objGameTotalContainer = Resources.Load("UI/GameTotalContainer");
        GameObject objGameTotal = Object.Instantiate(objGameTotalContainer) as GameObject;
        m_containerGameTotal = objGameTotal.AddComponent<GameTotalContainer>();

        // Parented once to page 0's content and kept for the panel's lifetime, unlike the log and
        // honor entries.
        objGameTotal.transform.SetParent(m_listParent[0]);
        objGameTotal.transform.localPosition = Vector3.zero;
        objGameTotal.transform.localScale = Vector3.one;

        m_objLog = Resources.Load("UI/LogContainer");
        m_objHorno = Resources.Load("UI/HornoContainer");
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        if(bEnable)
        {
            Refresh();
        }
    }

    // 刷新
    public void Refresh()
    {
        // 关闭荣耀模式
        if(Singleton<ProtoManager>.instance.HonorEnable == false)
        {
            m_listTog[2].gameObject.SetActive(false);
            // With the honor page hidden, index 2 is mapped back to page 0.
            if(m_nIndex > 1)
            {
                m_nIndex = 0;
            }
        }
        

        for (int i = 0; i < PAGENUM;++i )
        {
            if(i == m_nIndex)
            {
                // Turning a toggle on from off raises its onValueChanged, which re-enters Refresh
                // with the same index; RefreshSub clears old entries first, so running it twice
                // still leaves one set.
                m_listTog[i].isOn = true;
                RefreshSub();
            }
            else
            {
                m_listTog[i].isOn = false;
            }
        }
    }

    private void RefreshSub()
    {
        for(int i = 0; i < PAGENUM;++i)
        {
            m_listScrollView[i].gameObject.SetActive(i == m_nIndex);
        }

        // 清理
        for(int i = 0; i < m_listLog.Count;++i)
        {
            Destroy(m_listLog[i].gameObject);
        }
        m_listLog.Clear();
        for(int i = 0; i < m_listHorno.Count;++i)
        {
            Destroy(m_listHorno[i].gameObject);
        }
        m_listHorno.Clear();


        switch (m_nIndex)
        {
            case 0:
                RefreshGameCountInfo();
                break;
            case 1:
                RefreshPlayLog();
                break;
            case 2:
                RefreshHorno();
                break;
            default:
                Debugger.LogError("gameinfopanel select error index is " + m_nIndex);
                break;
        }
    }

    // 对战数据
    private void RefreshGameCountInfo()
    {
        m_containerGameTotal.SetEnable(true);
        m_containerGameTotal.Refresh(RankPersonInfoMgr.Instance().m_attr);
        m_containerGameTotal.ReceiveData(RankPersonInfoMgr.Instance().ListGameInfo);

    }
    // 战局
    private LogContainer NewLogContainer()
    {
        if (m_objLog == null)
            return null;
        // Created without a parent and then moved under page 1's content; SetParent keeps the
        // world scale, so the local scale is set back to one afterwards.
        GameObject objLogContainer = Instantiate(m_objLog) as GameObject;
        LogContainer container = objLogContainer.AddComponent<LogContainer>();
        container.transform.SetParent(m_listParent[1]);
        container.transform.localScale = Vector3.one;
        return container;
    }
    private void RefreshPlayLog()
    {
        OnReceiveGameResultLog(RankPersonInfoMgr.Instance().ListGameLog);
    }

    private void OnReceiveGameResultLog(List<LogResult> listData)
    {
        Transform parent = m_listParent[1];
        RectTransform rtParent = parent.GetComponent<RectTransform>();
        Vector2 size = rtParent.sizeDelta;
        // Each log row takes 160 units of height, so 5 entries give a content height of 800.
        size.y = listData.Count * 160;
        rtParent.sizeDelta = size;
        // Moves the content back to its origin, undoing any earlier scroll.
        parent.localPosition = Vector3.zero;

        // A copy is reversed, so the manager's shared list keeps its order and each refresh shows
        // the same one.
        listData = new List<LogResult>(listData);
        listData.Reverse();

        int nIndex = 0;
        for (int i = 0; i < listData.Count; ++i )
        {
            LogContainer container = NewLogContainer();
            if (container != null)
            {
                // nIndex counts only created containers, so a skipped null container leaves no gap
                // in the row numbers passed to SetData.
                container.SetData(listData[i], nIndex, true);
                m_listLog.Add(container);
                ++nIndex;
            }
        }

        m_listNoneFlag[1].gameObject.SetActive(listData.Count == 0);
    }

    // 荣耀
    private HornoContainer NewHornoCon()
    {
        if (m_objHorno == null)
            return null;
        GameObject objHorno = Instantiate(m_objHorno) as GameObject;
        HornoContainer container = objHorno.AddComponent<HornoContainer>();
        container.transform.SetParent(m_listParent[2]);
        container.transform.localScale = Vector3.one;
        return container;
    }

    private void RefreshHorno()
    {
        OnReceiveHorno(RankPersonInfoMgr.Instance().ListGameHorno);
    }

    private void OnReceiveHorno(List<HornoData> listData)
    {
        int nIndex = 0;
        for (int i = 0; i < listData.Count; ++i )
        {
            HornoContainer container = NewHornoCon();
            if (container != null)
            {
                container.SetData(listData[i].uMatchID, listData[i].uGradeID, listData[i].uStar, nIndex);
                m_listHorno.Add(container);
                ++nIndex;
            }
            
        }

        Transform parent = m_listParent[2];
        RectTransform rtParent = parent.GetComponent<RectTransform>();
        Vector2 size = rtParent.sizeDelta;
        // Entries sit three to a row, each row 650 high, rounding up: 7 entries give 7/3 = 2 plus
        // 1 for the remainder, so 3 rows and a height of 1950.
        size.y = (listData.Count / 3 + (listData.Count%3 == 0 ? 0 : 1)) * 650;
        rtParent.sizeDelta = size;
        parent.localPosition = Vector3.zero;

        m_listNoneFlag[2].gameObject.SetActive(listData.Count == 0);
    }
}
