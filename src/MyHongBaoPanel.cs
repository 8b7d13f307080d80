/*
 * Shows the player's HongBao balance, the remaining exchange count and a horizontal row of
 * exchange items built from row 1 of the hbexchange table. It also runs a three-line ticker of
 * other players' exchanges. Enabling the panel sends a news request, rebuilds the item row and
 * copies the current news list from ExchangeHongBaoNewMgr. Each Update moves the ticker lines
 * upward, and LateUpdate halts them for a second whenever a line sits near y = 0. Each line pulls
 * fresh text from the news list when it wraps to the bottom, and account attribute events keep the
 * balance and count texts current.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MyHongBaoPanel : UIPanel
{
    /// <summary>
    /// Horizontal spacing per exchange item. RefreshPanel sizes the content to stall count times
    /// this value and places each new item i at x = i * 260.
    /// </summary>
    private const int Item_Width = 260;

    /// <summary>
    /// Set in Awake, so Instance() returns the most recently awakened panel and null before that.
    /// </summary>
    private static MyHongBaoPanel m_instance;

    private Text m_textHongBaoBi;       // 拥有的红包数量
    private Transform m_tfTemplate;     // 兑换项模板
    private Transform m_tfParent;       // 兑换列表的父物体
    /// <summary>
    /// Filled from data.urlhelp in RefreshPanel and opened by OnHow.
    /// </summary>
    private string m_strUrl = string.Empty; // 规则网页地址

    /// <summary>
    /// Pooled item instances, index-aligned with data.stall. RefreshPanel reuses existing entries
    /// and only instantiates when the table has more stalls than the pool holds.
    /// </summary>
    private List<HBExchangeItem> m_listItem = new List<HBExchangeItem>();   // 兑换项列表
    private Text m_textTimes;           // 剩余次数

    private RectTransform m_rectParentRoll;
    private List<ExchangeHongBaoNew> m_listHBNews = new List<ExchangeHongBaoNew>();     // 玩家兑换红包消息列表

    private Transform m_tfRollParent;
    private Transform m_tfRoll_1;             // 兑换信息滚动回圈1        
    private Transform m_tfRoll_2;             // 兑换信息滚动回圈2
    private Transform m_tfRoll_3;             // 兑换信息滚动回圈3
    private Transform m_tfTarget;             // 滚动回圈到下面的点
    private Text m_textRollContent_1;         // 兑换信息滚动回圈内容1
    private Text m_textRollContent_2;         // 兑换信息滚动回圈内容2
    private Text m_textRollContent_3;         // 兑换信息滚动回圈内容3
    /// <summary>
    /// Units per second that RollContent adds to each line's y, scaled by Time.deltaTime.
    /// </summary>
    private float m_fRollSpeed = 35;             // 滚动速度
    private float m_rollSizeDeltaY;
    private float m_rollPosYOffset_1;
    /// <summary>
    /// Its negation, +80, is the y at or above which RollContent sends a line back to
    /// m_rollPosYOffset_3.
    /// </summary>
    private float m_rollPosYOffset_2 = -80f;
    /// <summary>
    /// Bottom restart height. RollContent detects a wrap by comparing positions with this exact
    /// value, which works because the wrap assigns it directly.
    /// </summary>
    private float m_rollPosYOffset_3 = -160f;
    private float m_rollSizeDeltaY_2;
    private float m_rollSizeDeltaY_3;
    /// <summary>
    /// True means the ticker may move. LateUpdate clears it and a one-second timer sets it back.
    /// </summary>
    private bool m_bRollPause = true;
    /// <summary>
    /// Line y positions written by RollContent and read by LateUpdate. m_y4 is the target point's y
    /// and doubles as a one-shot signal: it is 0 right after the target wraps, then 50.
    /// </summary>
    private float m_y1, m_y2, m_y3, m_y4;
    private uint m_newid;
    private int m_index;
    private int m_listLength;
    /// <summary>
    /// Cleared once the target point has wrapped. After that the target stays put and only the
    /// three lines move.
    /// </summary>
    private bool m_bTargetPointMove = true;

    void Awake()
    {
        m_instance = this;

        m_tfParent = transform.Find("one/Scroll View/Viewport/Content");
        m_tfTemplate = m_tfParent.Find("ButtonExchange");

        Button btnHow = transform.Find("one/ButtonHow").GetComponent<Button>();
        btnHow.onClick.AddListener(OnHow);
        Button btnClose = transform.Find("ButtonClose").GetComponent<Button>();
        btnClose.onClick.AddListener(OnClose);
        Button btnLog = transform.Find("one/ButtonLog").GetComponent<Button>();
        btnLog.onClick.AddListener(OnLog);

        m_textHongBaoBi = transform.Find("one/HongBaoBi").GetComponent<Text>();
        m_textTimes = transform.Find("one/LeftTimes").GetComponent<Text>();

        m_rectParentRoll = transform.Find("Roll").GetComponent<RectTransform>();
        m_tfRollParent = transform.Find("Roll/Viewport").transform;
        m_tfRoll_1 = transform.Find("Roll/Viewport/Img1").transform;
        // The lines start hidden, and each is activated when its wrap branch in RollContent first
        // runs. The target point is never shown; RollContent only reads and moves its position.
        m_tfRoll_1.gameObject.SetActive(false);
        m_tfRoll_2 = transform.Find("Roll/Viewport/Img2").transform;
        m_tfRoll_2.gameObject.SetActive(false);
        m_tfRoll_3 = transform.Find("Roll/Viewport/Img3").transform;
        m_tfRoll_3.gameObject.SetActive(false);
        m_tfTarget = transform.Find("Roll/Viewport/TargetPoint").transform;
        m_tfTarget.gameObject.SetActive(false);
        m_textRollContent_1 = transform.Find("Roll/Viewport/Img1/content").GetComponent<Text>();
        m_textRollContent_2 = transform.Find("Roll/Viewport/Img2/content").GetComponent<Text>();
        m_textRollContent_3 = transform.Find("Roll/Viewport/Img3/content").GetComponent<Text>();

        m_rollSizeDeltaY = m_rectParentRoll.sizeDelta.y;
    }

    public static MyHongBaoPanel Instance()
    {
        return m_instance;
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);

        if (bEnable)
        {
            // Sends the count recorded at the last line-1 wrap. RollContent reloads the manager's
            // list on later wraps, so news that arrives after this call still reaches the ticker.
            ServerMsgMgr.Instance().ExchangeHongBaoNews(m_newid);

            RefreshPanel();
            m_listHBNews = ExchangeHongBaoNewMgr.Instance().GetHBNewsList();
        }
    }

    void Start()
    {
        GameDefine.UIScreenReset(this.transform);
        // Paired with the unsubscribe in OnDestroy, so the texts keep updating while the panel is
        // hidden.
        AccountInfoMgr.Instance().m_eventAttrChange += new AccountInfoMgr.EventAttrChange(OnAttrChange);
    }

    void Update()
    {
        RollContent();
    }

    /// <summary>
    /// 在LateUpdate()的时候判断m_y1, m_y2, m_y3其中一个达到0,1左右，然后暂停1秒
    /// </summary>
    void LateUpdate()
    {
        // Clearing the flag stops RollContent from moving any line, target point included, until
        // the timer callback restores it.
        if (m_y1 > -1 && m_y1 < 1 || m_y2 > -1 && m_y2 < 1 || m_y3 > -1 && m_y3 < 1)
        {
            m_bRollPause = false;
            Timer.Instance().AddTimer(
                1f, false, () =>
                {
                    m_bRollPause = true;
                },
                eTimerType.eTimerType_Normal);
        }
    }

    /// <summary>
    /// 滚动公告
    /// </summary>
    void RollContent()
    {
        bool rollState = ExchangeHongBaoNewMgr.Instance().m_rollMoveToggle;     // 保存滚动状态
        // Both the local flag and the manager's toggle must be true for anything to happen this
        // frame, including list reloads.
        if (m_bRollPause && rollState)
        {
            // 用一个TargetPoint来获取每次从下方滚动到m_rollPosYOffset_3位置的时候，然后重新获取兑换信息
            if (m_bTargetPointMove)
            {
                // The target rises like the lines but wraps at 20 instead of 80. For example,
                // starting from y = 0 at 35/s it wraps after about 0.57 s.
                m_y4 = m_tfTarget.localPosition.y < 20f ?
                    m_tfTarget.localPosition.y + m_fRollSpeed * Time.deltaTime : m_rollPosYOffset_3;

                m_tfTarget.localPosition = new Vector3(0f, m_y4, 0f);
            }

            // True only on the frame the target wraps, because m_y4 is then reset to 0 and the
            // target stops moving.
            if (m_y4 == m_rollPosYOffset_3)
            {
                m_listHBNews = ExchangeHongBaoNewMgr.Instance().GetHBNewsList();
                // A value of 0 makes the line-2 and line-3 branches fill their text at once
                // instead of waiting for their own wraps.
                m_y4 = 0f;
                m_bTargetPointMove = false;
            }

            // Each line rises at m_fRollSpeed units per second (35/s, so 240 units take about 6.9 s)
            // and wraps to -160 once it reaches +80.
            m_y1 = m_tfRoll_1.localPosition.y < -m_rollPosYOffset_2 ? 
                m_tfRoll_1.localPosition.y + m_fRollSpeed * Time.deltaTime : m_rollPosYOffset_3;
            m_y2 = m_tfRoll_2.localPosition.y < -m_rollPosYOffset_2 ? 
                m_tfRoll_2.localPosition.y + m_fRollSpeed * Time.deltaTime : m_rollPosYOffset_3;
            m_y3 = m_tfRoll_3.localPosition.y < -m_rollPosYOffset_2 ? 
                m_tfRoll_3.localPosition.y + m_fRollSpeed * Time.deltaTime : m_rollPosYOffset_3;

            m_tfRoll_1.localPosition = new Vector3(0f, m_y1, 0f);
            m_tfRoll_2.localPosition = new Vector3(0f, m_y2, 0f);
            m_tfRoll_3.localPosition = new Vector3(0f, m_y3, 0f);

            if (m_y1 == m_rollPosYOffset_3)
            {
                m_listLength = m_listHBNews.Count;
                m_listHBNews = ExchangeHongBaoNewMgr.Instance().GetHBNewsList();
                // Recorded for the next ExchangeHongBaoNews request in SetEnable.
                m_newid = (uint)m_listHBNews.Count;
                if (m_listHBNews.Count > 0)
                {
                    if (!m_tfRoll_1.gameObject.activeSelf)
                    {
                        m_tfRoll_1.gameObject.SetActive(true);
                    }
                    if (m_listLength == m_listHBNews.Count)
                    {
                        m_index++;    
                    }
                    else
                    {
                        m_index = 0;
                    }
                    // Covers both a list that shrank and a step past the end of the list.
                    if (m_index > m_listHBNews.Count - 1 || m_index < 0)
                    {
                        m_index = 0;
                    }
                    m_textRollContent_1.text = "<color=white>" + m_listHBNews[m_index].roleName
                        + "</color> <color=#ff5f5f>兑换了" + m_listHBNews[m_index].exchangermb + "元</color>";
                }
            }

            if (m_y2 == m_rollPosYOffset_3 || m_y4 == 0f)
            {
                if (!m_tfRoll_2.gameObject.activeSelf)
                {
                    m_tfRoll_2.gameObject.SetActive(true);
                }
                if (m_index > m_listHBNews.Count - 2)
                {
                    m_index = 0;
                }

                if (m_listHBNews.Count > 1)
                {
                    m_textRollContent_2.text = "<color=white>" + m_listHBNews[m_index + 1].roleName
                        + "</color> <color=#ff5f5f>兑换了" + m_listHBNews[m_index + 1].exchangermb + "元</color>";
                }
            }

            if (m_y3 == m_rollPosYOffset_3 || m_y4 == 0f)
            {
                m_listHBNews = ExchangeHongBaoNewMgr.Instance().GetHBNewsList();
                if (!m_tfRoll_3.gameObject.activeSelf)
                {
                    m_tfRoll_3.gameObject.SetActive(true);
                }
                if (m_index > m_listHBNews.Count - 3)
                {
                    m_index = 0;
                }

                if (m_listHBNews.Count > 2)
                {
                    m_textRollContent_3.text = "<color=white>" + m_listHBNews[m_index + 2].roleName
                        + "</color> <color=#ff5f5f>兑换了" + m_listHBNews[m_index + 2].exchangermb + "元</color>";
                }
                // Ends the one-shot signal: 50 equals neither -160 nor 0, and m_y4 keeps this
                // value because the target no longer moves.
                m_y4 = 50f;
            }
        }
    }

    void OnDestroy()
    {
        AccountInfoMgr.Instance().m_eventAttrChange -= new AccountInfoMgr.EventAttrChange(OnAttrChange);
    }

    //刷新界面
    private void RefreshPanel()
    {
        m_textHongBaoBi.text = AccountInfoMgr.Instance().m_attr.nHongBao.ToString();
        // Every value here comes from table row 1. The stall list drives both the content width
        // and the number of items.
        Protohbexchange data = Singleton<ProtoManager>.instance.ProtoHbExchangeTable.get(1);
        m_textTimes.text = AccountInfoMgr.Instance().m_attr.nExchangeTimes + "/" + data.maxtimes;
        RectTransform rectParent = m_tfParent.GetComponent<RectTransform>();
        Vector2 vecSize = rectParent.sizeDelta;
        // For example, 4 stalls give a content 1040 wide. Resetting localPosition scrolls the row
        // back to its start.
        vecSize.x = data.stall.Count * Item_Width;
        rectParent.sizeDelta = vecSize;
        m_tfParent.localPosition = Vector3.zero;
        m_strUrl = data.urlhelp;

        // The template is active only while clones are made and is hidden again after the loop, so
        // it never shows in the list.
        m_tfTemplate.gameObject.SetActive(true);

        int count = m_listItem.Count;
        for (int i = 0; i < data.stall.Count; i++)
        {
            // Reused items keep the position they got when created. Only new items get x = i *
            // 260, so i = 2 gives 520.
            if (i < count)
            {
                m_listItem[i].gameObject.SetActive(true);
                m_listItem[i].SetID(data.stall[i]);
            }
            else
            {
                HBExchangeItem item = GetExChangeItem();
                item.SetID(data.stall[i]);
                item.transform.localPosition = new Vector3(i * Item_Width, 0, 0);
                m_listItem.Add(item);
            }
        }

        m_tfTemplate.gameObject.SetActive(false);
    }

    private HBExchangeItem GetExChangeItem()
    {
        // The clone is parented in local space and given the template's scale. HBExchangeItem is
        // attached here rather than taken from the template.
        GameObject go = GameObject.Instantiate(m_tfTemplate.gameObject);
        go.SetActive(true);
        go.transform.SetParent(m_tfParent, false);
        go.transform.localScale = m_tfTemplate.localScale;
        return go.AddComponent<HBExchangeItem>();
    }

    private void OnAttrChange(msg_class.kv msgKV)
    {
        // Only the two attributes shown on this panel are handled. Any other key falls through to
        // default and is ignored.
        switch (msgKV.key)
        {        
            case (ushort)AccoutAttributeType.AccoutAttributeType_HongBao:
                {
                    m_textHongBaoBi.text = AccountInfoMgr.Instance().m_attr.nHongBao.ToString();
                }
                break;
            case (ushort)AccoutAttributeType.AccoutAttributeType_ExchangeTimes:
                {
                    // Re-reads row 1 so the maximum matches what RefreshPanel showed.
                    Protohbexchange data = Singleton<ProtoManager>.instance.ProtoHbExchangeTable.get(1);
                    m_textTimes.text = AccountInfoMgr.Instance().m_attr.nExchangeTimes + "/" + data.maxtimes;
                }               
                break;
            default:
                break;
        }
    }

    //跳转http
    private void OnHow()
    {
        Application.OpenURL(m_strUrl);
    }

    //日志
    private void OnLog()
    {
        FireChangeRecordPanel.Instance().SetEnable(true);
    }

    private void OnClose()
    {
        SetEnable(false);
    }

}
