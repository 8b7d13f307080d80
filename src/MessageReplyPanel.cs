/*
 * Shows a single-instance, scrollable list of replies to the player's messages, fed by
 * LeaveMessageMgr. Opening the panel requests fresh data, and LeaveMessageMgr answers through the
 * two events subscribed in Start: one replaces the list through Refresh, and the other appends
 * rows. Rows are MessageReply clones of a hidden template. Each one is populated by ShowData at
 * the end of the frame. Scrolling to either end asks for more or newer data, limited by a
 * three-second cooldown flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageReplyPanel : UIPanel
{
	/// <summary>
	/// Set in Awake, so Instance returns null until the panel has awoken.
	/// </summary>
	private static MessageReplyPanel m_instance;
	private Transform m_tfItemParent;
	private Transform m_tfTemplate;
	private ScrollRect m_sr;
	private ScrollRectHelper m_srHelp;
	private Transform m_tfNoneFlag;
	private Button m_btnClose;
	private Text m_textTitle;
	private List<MessageReply> m_listMessageItem = new List<MessageReply>();
	/// <summary>
	/// Cleared by DoCD and set again by a timer; scroll loads are ignored while it is false.
	/// </summary>
	private bool m_bCooled = true;

	public static MessageReplyPanel Instance()
	{
		return MessageReplyPanel.m_instance;
	}

	private void Awake()
	{
		MessageReplyPanel.m_instance = this;
		this.m_sr = base.transform.Find("one/SV").GetComponent<ScrollRect>();
		this.m_sr.onValueChanged.AddListener(new UnityAction<Vector2>(this.OnScrollValueChange));
		this.m_srHelp = this.m_sr.transform.GetComponent<ScrollRectHelper>();
		this.m_tfItemParent = base.transform.Find("one/SV/Viewport/Content");
		this.m_tfTemplate = this.m_tfItemParent.Find("MessageReply");
		this.m_tfTemplate.gameObject.SetActive(false);
		this.m_tfNoneFlag = base.transform.Find("one/SV/bg/none");
		this.m_btnClose = base.transform.Find("ButtonClose").GetComponent<Button>();
		this.m_btnClose.onClick.AddListener(delegate()
		{
			this.SetEnable(false);
		});
		this.m_textTitle = base.transform.Find("one/Titile").GetComponent<Text>();
		// Pre-creates a pool of hidden rows for Refresh to reuse.
		for (int i = 0; i < GameDefine.NUM_SCROLLSEGMENT; i++)
		{
			MessageReply messageReply = this.NewMessageReply();
			messageReply.gameObject.SetActive(false);
			this.m_listMessageItem.Add(messageReply);
		}
	}

	private void DoCD()
	{
		this.m_bCooled = false;
		Timer.Instance().AddTimer(3f, false, delegate()
		{
			this.m_bCooled = true;
		}, eTimerType.eTimerType_Normal);
	}

	private void OnScrollValueChange(Vector2 v2)
	{
		if (!this.m_bCooled)
		{
			return;
		}
		// At the bottom (y at or below 0), the next page is requested unless the row count already
		// reaches the total; at the top (y at or above 1), the list is rebuilt from the manager's
		// newest reply data.
		if (v2.y <= 0f)
		{
			this.DoCD();
			if (this.m_listMessageItem.Count >= (int)LeaveMessageMgr.Instance().GetTotalReplyMeCount())
			{
				this.m_srHelp.NoticeString(NoticeMgr.Instance().GetNoticeString(5104));
			}
			else
			{
				this.m_srHelp.ShowLoadingInfo();
				LeaveMessageMgr.Instance().RequestReplyNextData();
			}
		}
		else if (v2.y >= 1f)
		{
			this.DoCD();
			this.m_srHelp.ShowLoadingInfo();
			this.Refresh(LeaveMessageMgr.Instance().GetNewReplyData());
		}
	}

	private void Start()
	{
		LeaveMessageMgr.Instance().m_eventInsertNewReply += new LeaveMessageMgr.EventInsertNewReply(this.OnDataChange);
		LeaveMessageMgr.Instance().m_eventNewReplyData += new LeaveMessageMgr.EventGetReplyData(this.OnAddNewData);
	}

	private void OnDestroy()
	{
		// A new delegate for the same target and method removes the earlier subscription, so the
		// manager no longer calls into a destroyed panel.
		LeaveMessageMgr.Instance().m_eventInsertNewReply -= new LeaveMessageMgr.EventInsertNewReply(this.OnDataChange);
		LeaveMessageMgr.Instance().m_eventNewReplyData -= new LeaveMessageMgr.EventGetReplyData(this.OnAddNewData);
	}

	private void Update()
	{
	}

	public override void SetEnable(bool bEnable)
	{
		base.SetEnable(bEnable);
		if (bEnable)
		{
			this.m_tfNoneFlag.gameObject.SetActive(true);
			// Shows the none flag first; Refresh or OnAddNewData hide it once rows exist.
			this.m_srHelp.JudgeBottomShowOrHide();
			this.DoCD();
			this.m_textTitle.text = "留言回复";
			LeaveMessageMgr.Instance().RequestReplyNewData();
		}
		else
		{
		}
	}

	private MessageReply NewMessageReply()
	{
		// The template is inactive, so the clone is inactive too. It is activated before
		// AddComponent so that the row's Awake runs at once and its lookups are ready for SetData.
		GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.m_tfTemplate.gameObject);
		go.transform.SetParent(this.m_tfItemParent);
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
		return go.AddComponent<MessageReply>();
	}

	/// <summary>
	/// Reuses rows by position, creates rows for any extra data and destroys the surplus. For
	/// example, with 10 rows and 4 entries, rows 0 to 3 are reused, rows 4 to 9 are destroyed and
	/// RemoveRange(4, 6) drops them. Nothing happens while the panel is inactive.
	/// </summary>
	public void Refresh(List<LeaveMessage> listData)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (listData == null)
		{
			return;
		}
		this.m_textTitle.text = string.Format("留言回复(<size=50>{0:d}</size>)", LeaveMessageMgr.Instance().GetTotalReplyMeCount());
		int count = this.m_listMessageItem.Count;
		int i;
		for (i = 0; i < listData.Count; i++)
		{
			if (i < count)
			{
				this.m_listMessageItem[i].gameObject.SetActive(true);
				this.m_listMessageItem[i].SetData(listData[i]);
			}
			else
			{
				MessageReply messageReply = this.NewMessageReply();
				messageReply.SetData(listData[i]);
				this.m_listMessageItem.Add(messageReply);
			}
		}
		if (i < count)
		{
			for (int j = i; j < count; j++)
			{
				UnityEngine.Object.Destroy(this.m_listMessageItem[j].gameObject);
			}
			this.m_listMessageItem.RemoveRange(i, count - i);
		}
		this.m_tfNoneFlag.gameObject.SetActive(this.m_listMessageItem.Count <= 0);
		base.StartCoroutine(this.ShowData());
	}

	private void OnDataChange(List<LeaveMessage> list)
	{
		this.Refresh(list);
	}

	/// <summary>
	/// Appends a new row for each entry without reusing hidden ones; listData is not checked for
	/// null here.
	/// </summary>
	private void OnAddNewData(List<LeaveMessage> listData)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		this.m_textTitle.text = string.Format("留言回复(<size=50>{0:d}</size>)", LeaveMessageMgr.Instance().GetTotalReplyMeCount());
		for (int i = 0; i < listData.Count; i++)
		{
			MessageReply messageReply = this.NewMessageReply();
			messageReply.SetData(listData[i]);
			this.m_listMessageItem.Add(messageReply);
		}
		this.m_tfNoneFlag.gameObject.SetActive(this.m_listMessageItem.Count <= 0);
		base.StartCoroutine(this.ShowData());
	}

	/// <summary>
	/// Waits for the end of the frame, then updates the scroll helper and refreshes every row,
	/// reused or new.
	/// </summary>
	private IEnumerator ShowData()
	{
		yield return new WaitForEndOfFrame();
		this.m_srHelp.JudgeBottomShowOrHide();
		for (int i = 0; i < this.m_listMessageItem.Count; i++)
		{
			this.m_listMessageItem[i].RefreshData();
		}
		yield break;
	}
}
