/*
 * Shows a popup for one activity reward entry. SetData stores the reward record and its claim
 * state, then redraws. Refresh writes the description, the required activity value, the player's
 * current activity from DailyMissonMgr, a button label and up to three item slots. The action
 * button sends a claim request for the record's id and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActiveRewardPanel : UIPanel
{
    private static ActiveRewardPanel m_instance;

    Text m_textInfo;
    Text m_textLimit;
    Button m_btnDo;
    Text m_textState;
    Text m_textActiveValue;
    eActiveItemState m_eState;
    Protoactive_reward m_ptData;

    List<UIItem> m_listItem = new List<UIItem>();

    public ActiveRewardPanel()
    {
    }

    public static ActiveRewardPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;

        Button btnClose = transform.Find("bg/ButtonClose").GetComponent<Button>();
        btnClose.onClick.AddListener(() =>
        {
            SetEnable(false);
        });

        m_textInfo = transform.Find("bg/Info").GetComponent<Text>();
        m_textLimit = transform.Find("bg/AreaShow/Text").GetComponent<Text>();

        m_btnDo = transform.Find("bg/Button").GetComponent<Button>();
        m_btnDo.onClick.AddListener(() =>
        {
            OnDo();
        });

        m_textState = m_btnDo.transform.Find("Text").GetComponent<Text>();

        m_textActiveValue = transform.Find("bg/LabelNum").GetComponent<Text>();

        // Exactly three item slots, named UIItem0 to UIItem2, each get a UIItem, and Refresh fills
        // them in this order.
        for (int i = 0; i < 3; ++i)
        {
            Transform tfItem = transform.Find("bg/AreaShow/UIItem" + i);
            UIItem ui = tfItem.gameObject.AddComponent<UIItem>();
            m_listItem.Add(ui);
        }


    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
    }

    private void OnDo()
    {
        // Claims in the "can" state, and in the "pass" state as a make-up claim.
        if (m_eState != eActiveItemState.eActiveItemState_can && m_eState != eActiveItemState.eActiveItemState_pass)
        {
            return;
        }

        // The popup closes right after sending, without waiting for the request's outcome.
        ServerMsgMgr.Instance().RequestGetquestreward(m_ptData.id);
        SetEnable(false);
    }

    public void SetData(Protoactive_reward ptReward, eActiveItemState eState)
    {
        m_ptData = ptReward;
        m_eState = eState;
        Refresh();
    }

    private void Refresh()
    {
        // Before the first SetData there is no record, so nothing is drawn.
        if (m_ptData == null)
        {
            return;
        }

        m_textInfo.text = m_ptData.gossip;
        m_textLimit.text = string.Format("每日活跃度达到{0:d}可领取", m_ptData.activevlue);
        m_textActiveValue.text = DailyMissonMgr.Instance().GetActiveValue().ToString();

        // The can and pass states enable the button, matching the states OnDo accepts, while not
        // and already disable it. An unlisted state leaves the button as it was.
        switch (m_eState)
        {
            case eActiveItemState.eActiveItemState_can:
                m_btnDo.interactable = true;
                m_textState.text = "可领取";
                break;
            case eActiveItemState.eActiveItemState_not:
                m_btnDo.interactable = false;
                m_textState.text = "未达成";
                break;
            case eActiveItemState.eActiveItemState_already:
                m_btnDo.interactable = false;
                m_textState.text = "已领取";
                break;
            case eActiveItemState.eActiveItemState_pass:
                m_btnDo.interactable = true;
                m_textState.text = "可补领";
                break;
            default:
                break;
        }

        // All slots are hidden first, so a record with fewer items than the previous one leaves no
        // stale slot. Then slot i shows item id i with count itemnums[i]. For example, two item
        // ids show slots 0 and 1 and leave slot 2 hidden.
        for (int i = 0; i < m_listItem.Count; ++i)
        {
            m_listItem[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_ptData.itemids.Count; ++i)
        {
            m_listItem[i].gameObject.SetActive(true);
            Protoitem item = ItemsMgr.Instance().GetItemData(m_ptData.itemids[i]);
            m_listItem[i].SetItemData(m_ptData.itemnums[i], item);
        }
    }


}
