/*
 * Shows the feast lottery plus the charge and contribution reward rows from FeastLotteryMgr,
 * FeastChargeMgr and FeastCostMgr. Opening it through SetEnable marks the lottery noticed, clears
 * the last prize and refreshes. While enabled it listens for a draw result and for either feast's
 * reward events, and each of these rebuilds everything. The buttons therefore only send requests
 * to ServerMsgMgr, and the rows change when a manager reports back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The feast activity: the lottery (its cost, free draws, pool and a draw), and the rewards of the
/// top-up and contribution feasts, each claimed once due.
/// </summary>
public class FeastActivityPanel : UIPanel
{
    private static FeastActivityPanel m_instance = null;

    /// <summary>
    /// Labels indexed by the reward state's int value in AddRow.
    /// </summary>
    private static readonly string[] m_arrState = { "可领取", "未达成", "已领取", "可补领" };

    private Text m_textCost;
    private Text m_textTaken;
    private Text m_textItems;
    private Text m_textPrize;
    private Transform m_tfCharge;
    private Transform m_tfCost;
    /// <summary>
    /// Every charge and contribution row made so far, destroyed together on each refresh.
    /// </summary>
    private List<GameObject> m_listRow = new List<GameObject>();

    public static FeastActivityPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
        transform.Find("Lottery/ButtonDraw").GetComponent<Button>().onClick.AddListener(() => ServerMsgMgr.Instance().FeastLotteryTry());
        m_textCost = transform.Find("Lottery/Cost").GetComponent<Text>();
        m_textTaken = transform.Find("Lottery/Taken").GetComponent<Text>();
        m_textItems = transform.Find("Lottery/Items").GetComponent<Text>();
        m_textPrize = transform.Find("Lottery/Prize").GetComponent<Text>();
        m_tfCharge = transform.Find("Charge");
        m_tfCost = transform.Find("Cost");
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            FeastLotteryMgr.Instance().OnNoticed();
            // The prize text is cleared on each opening, so only a draw made while the panel is
            // open is shown.
            m_textPrize.text = string.Empty;
            Refresh();
        }
    }

    void OnEnable()
    {
        FeastLotteryMgr.Instance().m_eventOnGetTryResult += OnTryResult;
        FeastChargeMgr.Instance().m_eventGetReward += OnGetReward;
        FeastCostMgr.Instance().m_eventGetReward += OnGetReward;
    }

    void OnDisable()
    {
        FeastLotteryMgr.Instance().m_eventOnGetTryResult -= OnTryResult;
        FeastChargeMgr.Instance().m_eventGetReward -= OnGetReward;
        FeastCostMgr.Instance().m_eventGetReward -= OnGetReward;
    }

    void OnTryResult(int nIndex, uint uID, ushort uNum)
    {
        // uID is cast to int for the item lookup, and a prize of 3 shows as the item's name
        // followed by x3.
        m_textPrize.text = ItemsMgr.Instance().GetItemData((int)uID).name + " x" + uNum;
        Refresh();
    }

    void OnGetReward(int nID)
    {
        Refresh();
    }

    void Refresh()
    {
        m_textCost.text = FeastLotteryMgr.Instance().GetCostString();
        m_textTaken.text = "免费次数:" + FeastLotteryMgr.Instance().GetTakenCounts();
        string strItems = string.Empty;
        foreach (msg_class.itemdata item in FeastLotteryMgr.Instance().GetSelectItems())
        {
            // One line per pool item, each ending in a newline.
            strItems += ItemsMgr.Instance().GetItemData((int)item.protoid).name + " x" + item.num + "\n";
        }
        m_textItems.text = strItems;

        foreach (GameObject go in m_listRow)
        {
            Destroy(go);
        }
        m_listRow.Clear();
        foreach (msg_class.protodata pt in FeastChargeMgr.Instance().GetData().Values)
        {
            // Charge rows pass type 0 and contribution rows pass type 1 to FeastReward, together
            // with the reward id.
            AddRow(m_tfCharge, 0, pt.rewardid, "充值" + pt.needchargegold, FeastChargeMgr.Instance().GetRewardState(pt.rewardid));
        }
        foreach (msg_class.protofriendly pt in FeastCostMgr.Instance().GetData().Values)
        {
            AddRow(m_tfCost, 1, pt.rewardid, "贡献" + pt.friendlyvalue, FeastCostMgr.Instance().GetRewardState(pt.rewardid));
        }
    }

    // A row of a feast's rewards, made from the list's hidden first row.
    void AddRow(Transform tfList, ushort nType, int nID, string strNeed, eActiveItemState eState)
    {
        // Each clone becomes a later child than the template, so child 0 stays the template on
        // every refresh.
        GameObject go = Instantiate(tfList.GetChild(0).gameObject);
        go.transform.SetParent(tfList);
        go.SetActive(true);
        go.transform.Find("Text").GetComponent<Text>().text = strNeed;
        go.transform.Find("Button/Text").GetComponent<Text>().text = m_arrState[(int)eState];
        Button btn = go.transform.Find("Button").GetComponent<Button>();
        // Only a claimable reward can be pressed; the others just show their label.
        btn.interactable = eState == eActiveItemState.eActiveItemState_can;
        // The lambda captures this row's type and id, so each button claims its own reward.
        btn.onClick.AddListener(() => ServerMsgMgr.Instance().FeastReward(nType, nID));
        m_listRow.Add(go);
    }
}
