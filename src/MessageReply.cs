/*
 * Shows one read-only entry of the replies panel. SetData stores a LeaveMessage, and RefreshData,
 * which needs Awake to have run first, fills in the head icon, name, sex flag, local date, reply
 * block and private flag. The view button closes the replies panel and opens the ranking info page
 * for the message's author.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageReply : MonoBehaviour
{
	private Image m_imgHeadIcon;
	private Transform m_tfBoyFlag;
	private Transform m_tfGirlFlag;
	private Text m_textPlayerName;
	private Text m_textLeaveDate;
	private Transform m_tfCtrl2;
	private Text m_textCtrl2;
	private Text m_textCtrl2ForReturn;
	private Button m_btnView;
	private Transform m_tfPrivateFlag;
	/// <summary>
	/// Set through SetData before RefreshData and OnClickView read it; neither checks it for null.
	/// </summary>
	private LeaveMessage m_stData;
	private HeadIconItem m_hItem;

	private void Awake()
	{
		this.m_imgHeadIcon = base.transform.Find("HeadIcon").GetComponent<Image>();
		this.m_tfBoyFlag = base.transform.Find("SexFlag/Boy");
		this.m_tfGirlFlag = base.transform.Find("SexFlag/Girl");
		this.m_textPlayerName = base.transform.Find("PlayerName").GetComponent<Text>();
		this.m_textLeaveDate = base.transform.Find("LeaveDate").GetComponent<Text>();
		this.m_tfCtrl2 = base.transform.Find("Ctrl2");
		this.m_textCtrl2ForReturn = this.m_tfCtrl2.Find("BgReturn/Text").GetComponent<Text>();
		this.m_textCtrl2 = this.m_tfCtrl2.Find("Text").GetComponent<Text>();
		this.m_btnView = base.transform.Find("ButtonView").GetComponent<Button>();
		this.m_btnView.onClick.AddListener(new UnityAction(this.OnClickView));
		this.m_tfPrivateFlag = base.transform.Find("PrivateFlag");
		if (this.m_hItem == null)
		{
			this.m_hItem = HeadIconMgr.Instance.NewHeadIconItem(this.m_imgHeadIcon.transform);
		}
	}

	private void OnFabulousChange(bool bSelect)
	{
		if (bSelect)
		{
			if (!LeaveMessageMgr.Instance().IsMyFabulousItem(this.m_stData.strID))
			{
				ServerMsgMgr.Instance().FabulousMessage(this.m_stData.strID, true);
			}
		}
		else if (LeaveMessageMgr.Instance().IsMyFabulousItem(this.m_stData.strID))
		{
			ServerMsgMgr.Instance().FabulousMessage(this.m_stData.strID, false);
		}
	}

	private void OnClickView()
	{
		// The replies panel closes in every case, but a message written by the viewer goes no
		// further.
		MessageReplyPanel.Instance().SetEnable(false);
		if (this.m_stData.uPlayerID == AccountInfoMgr.Instance().PlayerID)
		{
			return;
		}
		AccountInfoPanel.Instance().SetEnable(false);
		RankInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Message);
		// The reply ID is passed to the ranking message panel before the role request is sent for
		// that player.
		RankLeaveMessagePanel.Instance().PreSetReplyID(this.m_stData.strID);
		ServerMsgMgr.Instance().RequestViewRole(this.m_stData.uPlayerID);
	}

	public void RefreshData()
	{
		this.m_hItem.SetData(this.m_stData.uPlayerID, (short)this.m_stData.uIcon);
		this.m_textPlayerName.text = this.m_stData.strName;
		this.m_tfBoyFlag.gameObject.SetActive(this.m_stData.uBoyOrGirl == 0u);
		this.m_tfGirlFlag.gameObject.SetActive(this.m_stData.uBoyOrGirl == 1u);
		this.m_textLeaveDate.text = this.GetDateTime(this.m_stData.uDate);
		// The reply block is shown only for replied messages; otherwise its text keeps whatever it
		// held before.
		this.m_tfCtrl2.gameObject.SetActive(this.m_stData.bReply);
		if (this.m_stData.bReply)
		{
			this.m_textCtrl2ForReturn.text = string.Format("\"<Color=#{0:s}><B>{1:s}:</B></Color>{2:s}\"", GameDefine.REPLY_NAME_COLOR, this.m_stData.strReplyName, this.m_stData.strReplyContent);
			this.m_textCtrl2.text = this.m_stData.strContent;
		}
		this.m_tfPrivateFlag.gameObject.SetActive(this.m_stData.bPrivate);
	}

	public void SetData(LeaveMessage data)
	{
		this.m_stData = data;
	}

	/// <summary>
	/// Counts uTime as seconds after midnight on 1970-01-01, converts that to local time and
	/// formats it with a 24-hour clock; for example, 86400 gives 1970/01/02 00:00:00 before the
	/// local shift.
	/// </summary>
	private string GetDateTime(ulong uTime)
	{
		DateTime d = new DateTime(1970, 1, 1);
		return TimeZone.CurrentTimeZone.ToLocalTime(d.AddSeconds(uTime)).ToString("yyyy/MM/dd HH:mm:ss");
	}

	/// <summary>
	/// A custom head comes from PhotoLoadMgr by player ID; any other ID goes through the head-icon
	/// table and a bundle load. A null texture leaves the current sprite unchanged.
	/// </summary>
	private void SetIcon(short sID)
	{
		if (sID == GameDefine.CustomHeadIcon)
		{
			PhotoLoadMgr.Instance().LoadCustomHead(this.m_stData.uPlayerID, delegate(string strName, Texture tex)
			{
				if (tex == null)
				{
					return;
				}
				this.m_imgHeadIcon.sprite = Sprite.Create((Texture2D)tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			});
		}
		else
		{
			Protoheadicon protoheadicon = Singleton<ProtoManager>.instance.ProtoHeadIconTable.get(sID);
			ResLoadMgr.Instance().LoadRes(protoheadicon.sprite, BundleResType.BundleResType_Icon, delegate(BundleRes br)
			{
				Texture2D texture2D = br.m_resObj as Texture2D;
				if (texture2D == null)
				{
					return;
				}
				this.m_imgHeadIcon.sprite = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
			});
		}
	}

	public string GetDataID()
	{
		return this.m_stData.strID;
	}
}
