/*
 * Shows a daily charge reward. When the panel is enabled it asks the server for charge data, and
 * TTGoodGiftMgr events deliver the reply to RefreshChargeData and a later claim result to
 * RefreshGetDDayReward. RefreshChargeData stores progress, target and claim state, fills up to six
 * reward slots, writes the progress text, picks between the charge and claim buttons and restarts
 * a one-second countdown coroutine. The red-dot flag read by NeedShowRedDot is set only by
 * RefreshButtonState.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Collections;

public class TTGoodGiftPanel : UIPanel
{
    /// <summary>
    /// Set in Awake, so Instance returns null until the panel object has woken.
    /// </summary>
    private static TTGoodGiftPanel m_instance = null;

    private Text m_textTime = null;
    private Text m_textTotalCharge = null;
    private Text m_textChargeProgress = null;

    private Button m_btnClose = null;
    private Button m_btnExplain = null;
	private Button m_btnCharge = null;
	private Button m_btnGet = null;
	private Text m_textHadGet = null;

    private List<UIItem> m_listItem = new List<UIItem>();
	private List<msg_class.itemdata> m_rewardItemList = new List<msg_class.itemdata>();

	private Transform m_tfParentRewards = null;
	private GameObject m_gRewardItem = null;

	//已充值
	private ushort m_uChargeProgress = 0;
	//达成目标
	private ushort m_uChargeTarget = 0;
	//运行时间
	private ulong m_cutTime = 0;
	/// <summary>
	/// Claim state from the server; RefreshButtonState treats any value other than 0 or 1 like an
	/// unmet target and shows the charge button.
	/// </summary>
	private ushort m_uIsReward = 0;
	private bool m_bIsGetReward = false;
	/// <summary>
	/// True only while the target is met and the reward is unclaimed.
	/// </summary>
	private bool m_bShowRedDot = false;
    public static TTGoodGiftPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;

        m_btnClose = transform.Find("ButtonClose").GetComponent<Button>();
        m_btnClose.onClick.AddListener(Close);

        m_btnExplain = transform.Find("ButtonExplain").GetComponent<Button>();
        m_btnExplain.onClick.AddListener(Explain);

		m_textTime = transform.Find("Time").GetComponent<Text>();
		m_textTotalCharge = transform.Find("ChargeReward/ChargeTotal").GetComponent<Text>();
		m_textChargeProgress = transform.Find("ChargeReward/Text").GetComponent<Text>();

		m_btnCharge = transform.Find("ButtonCharge").GetComponent<Button>();
		m_btnCharge.onClick.AddListener(Charge);
		m_btnGet = transform.Find("ButtonGet").GetComponent<Button>();
		m_btnGet.onClick.AddListener(GetReward);
		m_textHadGet = transform.Find("ButtonGet/Text").GetComponent<Text>();

		m_tfParentRewards = transform.Find("ChargeReward/Rewards");
		m_gRewardItem = m_tfParentRewards.GetChild(0).gameObject;
		m_gRewardItem.gameObject.SetActive(false);
		//生成6个位置
		for(int i=0;i<6;i++)
		{
			// The slots must be named UIItem0 to UIItem5 under ChargeReward/Rewards; each gets a
			// UIItem component and stays hidden until RefreshRewardItem shows it.
			Transform tfItem = transform.Find("ChargeReward/Rewards/UIItem"+i);
			UIItem ttItem = tfItem.gameObject.AddComponent<UIItem>();
			m_listItem.Add(ttItem);
			tfItem.gameObject.SetActive (false);
		}

        // The manager raises these events with server data. OnDestroy removes both handlers so the
        // manager does not call into a destroyed panel.
        TTGoodGiftMgr.Instance().m_eventDDayCharge += RefreshChargeData;
        TTGoodGiftMgr.Instance().m_eventDDayGetReward += RefreshGetDDayReward;
    }

    // Use this for initialization
    void Start()
    {
        GameDefine.UIScreenReset(transform);
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
		if (bEnable)
		{
			// Each opening asks for fresh data; nothing on screen changes until the manager raises
			// m_eventDDayCharge.
			RequestDDayCharge();
			AccountInfoMgr.Instance().FirstLoginTime = string.Empty;
		}
    }

    void OnDestroy()
    {
        TTGoodGiftMgr.Instance().m_eventDDayCharge -= RefreshChargeData;
		TTGoodGiftMgr.Instance().m_eventDDayGetReward -= RefreshGetDDayReward;
    }

    private void Init()
    {
		// Stopping by name matches the string form used in StartCutTime, so a refresh replaces the
		// running countdown instead of adding a second one.
		StopCoroutine("CutDown");
		// Passing 2 shows the charge button and clears the red dot whether or not the stored
		// progress meets the target, until the new state is applied.
		RefreshButtonState (2);
		m_textChargeProgress.text = string.Empty;
		m_textTime.text = string.Empty;
		m_textTotalCharge.text = string.Empty;
		m_cutTime = 0;
    }

    void RequestDDayCharge()
    {
        ServerMsgMgr.Instance().DDayCharge();
    }

    void RefreshChargeData(DDayChargeData data)
    {
		if (data == null)
			return;

		m_uIsReward = data.IsReward;

		// The reset and the slots are refreshed only while the panel is active. The stored values
		// and button state below are still updated when it is hidden, so NeedShowRedDot stays
		// current.
		if (SelfIsActive ()) {
			Init ();
			RefreshRewardItem(data.listItems);
		}

		// Progress and target must be stored before RefreshButtonState, which compares these
		// fields rather than the data.
		m_uChargeProgress = data.DayChargeGold;
		m_uChargeTarget = data.ProtoDayChargeGold;

        RefreshChargeAmount(data.DayChargeGold, data.ProtoDayChargeGold);
		RefreshButtonState (data.IsReward);

		// StartCutTime does nothing while the panel is hidden, so the countdown only runs from a
		// refresh received while the panel is shown.
		m_cutTime = data.TimeSpan;
		StartCutTime (m_cutTime);


    }

	/// <summary>
	/// Handles the claim result; progress and target keep their last values.
	/// </summary>
	private void RefreshGetDDayReward(ushort isReward)
	{
		m_uIsReward = isReward;
		RefreshButtonState (isReward);
	}

	/// <summary>
	/// Example: progress 30 against a target of 50 shows the charge button whatever isReward is,
	/// while progress 50 against 50 with isReward 0 shows an enabled claim button and sets the red
	/// dot.
	/// </summary>
	private void RefreshButtonState(ushort isReward)
	{
		//控制按钮状态
		if (m_uChargeProgress < m_uChargeTarget) {
			//未达成 显示充值
			m_btnCharge.gameObject.SetActive (true);
			m_btnGet.gameObject.SetActive (false);
			m_bShowRedDot = false;

		} else {

			if (isReward == 0) {
				//达成目标 未领取  显示领取
				m_textHadGet.text = "领 取";
				m_btnCharge.gameObject.SetActive (false);
				m_btnGet.gameObject.SetActive (true);
				m_btnGet.interactable = true;
				m_bShowRedDot = true;
			} else if (isReward == 1) {
				//达成目标 已领取  显示已领取
				m_textHadGet.text = "已领取";
				m_btnCharge.gameObject.SetActive (false);
				m_btnGet.gameObject.SetActive (true);
				m_btnGet.interactable = false;
				m_bShowRedDot = false;
			} else {

				m_btnCharge.gameObject.SetActive (true);
				m_btnGet.gameObject.SetActive (false);
				m_bShowRedDot = false;
			}

		}
	}

    private void StartCutTime(ulong timeSpan)
    {
        if (gameObject.activeSelf)
            StartCoroutine("CutDown", timeSpan);
    }

    void Explain()
    {
		TipPanel.Instance().SetTipInfo (EInfoTip.GoodGift);
    }

	void Charge()
	{
		BuyGoldPanel.Instance().SetEnable(true);
	}

	void GetReward()
	{
		// Sends the claim only; the button changes when TTGoodGiftMgr raises m_eventDDayGetReward.
		ServerMsgMgr.Instance().DDayReward();
	}

	/// <summary>
	/// Hides every slot, then shows one slot per entry with its count and the item data looked up
	/// by protoid. itemList must hold no more entries than m_listItem, which Awake fills with six.
	/// </summary>
	void RefreshRewardItem(List<msg_class.itemdata> itemList)
	{
		m_rewardItemList = itemList;
		for(int i=0;i<m_listItem.Count;i++)
		{
			m_listItem [i].gameObject.SetActive (false);
		}
		for(int i=0;i<itemList.Count;i++)
		{
			m_listItem [i].gameObject.SetActive (true);
			Protoitem item = ItemsMgr.Instance ().GetItemData ((int)itemList [i].protoid);
			m_listItem [i].SetItemData ((int)itemList [i].num, item);
		}
	}

    void RefreshChargeAmount(ushort dayChargeGold, ushort protoChargeGold)
    {
		m_textTotalCharge.text = "累积充值<color=#EA3737FF> "+protoChargeGold+"元</color>  即可获得";

        // The shown progress is capped at the target, so 80 charged against 50 shows ( 50 / 50 ).
        ushort uShownCharge = 0;
        if (dayChargeGold >= protoChargeGold)
        {
            uShownCharge = protoChargeGold;
            m_bIsGetReward = true;
        }
        else
        {
            uShownCharge = dayChargeGold;
            m_bIsGetReward = false;
        }

		m_textChargeProgress.text = "( " + uShownCharge + " / " + protoChargeGold+ " )";
    }

    void Close()
    {
        SetEnable(false);
    }

    IEnumerator CutDown(ulong time)
    {
        // The value is decremented before it is shown, so a span of 3 shows 2, 1 and 0 a second
        // apart before the coroutine ends; the ulong never wraps because the loop exits at 0.
        while(time > 0)
        {
            time -= 1;
			m_textTime.text = "刷新倒计时：  "+SecondToTimeData(time);
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Looks up the item's icon name, loads it asynchronously and sets the sprite in the callback.
    /// The image is activated at once, before the texture arrives, and nothing happens when the id
    /// has no entry.
    /// </summary>
    void LoadIconRes(Image iconImage, int resIconId)
    {
        Protoitem curData = Singleton<ProtoManager>.instance.ProtoItemTable.get(resIconId);
        if (curData != null)
        {
            ResLoadMgr.Instance().LoadRes(curData.icon, BundleResType.BundleResType_Icon, delegate (BundleRes br)
            {
                Texture2D texture = br.m_resObj as Texture2D;
                if (texture == null)
                    return;
                iconImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            });

            iconImage.gameObject.SetActive(true);
        }
    }

	public bool NeedShowRedDot()
	{
		return m_bShowRedDot;
	}

	/// <summary>
	/// Adds the seconds to midnight of a fixed date and formats hours, minutes and seconds, so 3725
	/// becomes 01 : 02 : 05.
	/// </summary>
	string SecondToTimeData(ulong seconds)
	{
		DateTime dtm = new DateTime(1970,1, 1 );
		dtm = dtm.AddSeconds(seconds);
		return dtm.ToString ("HH : mm : ss");

	}

	bool SelfIsActive()
	{
		return this.gameObject.activeSelf;
	}
}
