/*
 * Drives one row of a leave-message list. SetData stores a LeaveMessage, and RefreshData, which
 * must come after both Awake and SetData, fills the row's widgets from it and from the viewer and
 * board-owner IDs read from AccountInfoMgr and LeaveMessageMgr. Clicks on the like toggle, the
 * row, the head icon and the dropdown become ServerMsgMgr requests or panel calls. SetDropList
 * sets the dropdown options and the m_eOper mask together, and OnSelectMoreOper relies on that
 * mask to map a visible option position back to an operation bit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageItem : MonoBehaviour
{
	private Image m_imgHeadIcon;
	private Transform m_tfBoyFlag;
	private Transform m_tfGirlFlag;
	private Text m_textPlayerName;
	private Text m_textLeaveDate;
	private Toggle m_togFabulous;
	private Text m_textFabulousNum;
	private Dropdown m_dpMoreOp;
	private Transform m_tfCtrl1_NoReturn;
	private Text m_textCtrl1;
	private Transform m_tfCtrl2;
	private Text m_textCtrl2;
	private Text m_textCtrl2ForReturn;
	private Button m_btnSelf;
	private Transform m_tfPrivateFlag;
	private Transform m_tfC1DisableFlag;
	private Transform m_tfC2DisableContentFlag;
	private Transform m_tfC2DisableReplyFlag;
	private Button m_btnHeadIcon;
	/// <summary>
	/// Set only through SetData; most handlers dereference it without a null check, so a row must
	/// have data before it is shown or clicked.
	/// </summary>
	private LeaveMessage m_stData;
	/// <summary>
	/// Bit mask of the operations the current dropdown offers, in the same order as the options
	/// after the first one.
	/// </summary>
	private DP_Mode m_eOper;
	private HeadIconItem m_hItem;

	private void Awake()
	{
		this.m_imgHeadIcon = base.transform.Find("HeadIcon").GetComponent<Image>();
		this.m_btnHeadIcon = this.m_imgHeadIcon.transform.GetComponent<Button>();
		this.m_btnHeadIcon.onClick.AddListener(new UnityAction(this.OnClickHead));
		this.m_tfBoyFlag = base.transform.Find("SexFlag/Boy");
		this.m_tfGirlFlag = base.transform.Find("SexFlag/Girl");
		this.m_textPlayerName = base.transform.Find("PlayerName").GetComponent<Text>();
		this.m_textLeaveDate = base.transform.Find("LeaveDate").GetComponent<Text>();
		this.m_togFabulous = base.transform.Find("ToggleFabulous").GetComponent<Toggle>();
		this.m_togFabulous.onValueChanged.AddListener(new UnityAction<bool>(this.OnFabulousChange));
		this.m_textFabulousNum = base.transform.Find("Text").GetComponent<Text>();
		this.m_dpMoreOp = base.transform.Find("MoreOper").GetComponent<Dropdown>();
		this.m_dpMoreOp.onValueChanged.AddListener(new UnityAction<int>(this.OnSelectMoreOper));
		this.m_tfCtrl1_NoReturn = base.transform.Find("Ctrl1");
		this.m_textCtrl1 = this.m_tfCtrl1_NoReturn.Find("Text").GetComponent<Text>();
		this.m_tfCtrl2 = base.transform.Find("Ctrl2");
		this.m_textCtrl2ForReturn = this.m_tfCtrl2.Find("BgReturn/Text").GetComponent<Text>();
		this.m_textCtrl2 = this.m_tfCtrl2.Find("Text").GetComponent<Text>();
		this.m_btnSelf = base.transform.GetComponent<Button>();
		this.m_btnSelf.onClick.AddListener(new UnityAction(this.OnClickSelf));
		this.m_tfPrivateFlag = base.transform.Find("PrivateFlag");
		this.m_tfC1DisableFlag = this.m_tfCtrl1_NoReturn.Find("DisableFlag");
		this.m_tfC2DisableContentFlag = this.m_tfCtrl2.Find("DisableFlag");
		this.m_tfC2DisableReplyFlag = this.m_tfCtrl2.Find("BgReturn/DisableFlag");
		// Created once per row and parented under the head image; RefreshData calls it on every
		// refresh.
		if (this.m_hItem == null)
		{
			this.m_hItem = HeadIconMgr.Instance.NewHeadIconItem(this.m_imgHeadIcon.transform);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// A request is sent only when the toggle disagrees with the manager's record, so setting isOn
	/// to the recorded state in code sends nothing.
	/// </summary>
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

	private void OnClickSelf()
	{
		// The board owner gets the input on the owner's own message panel, and anyone else gets it
		// on the ranking panel; both are reached by the method name "OnInputStart" with the
		// message ID.
		if (LeaveMessageMgr.Instance().CurOwner == AccountInfoMgr.Instance().PlayerID)
		{
			LeaveMessagePanel.Instance().SendMessage("OnInputStart", this.m_stData.strID);
		}
		else
		{
			RankLeaveMessagePanel.Instance().SendMessage("OnInputStart", this.m_stData.strID);
		}
	}

	private void OnClickHead()
	{
		// Clicking your own head opens your account page, while another player's head opens the
		// ranking info page and requests that player's role data.
		if (this.m_stData.uPlayerID == AccountInfoMgr.Instance().PlayerID)
		{
			AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
		}
		else
		{
			RankInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
			ServerMsgMgr.Instance().RequestViewRole(this.m_stData.uPlayerID);
		}
	}

	private void SetDropList()
	{
		// Rows are reused, so old options must go before new ones are added.
		this.m_dpMoreOp.ClearOptions();
		// Four cases come from two questions: is the viewer the board owner, and is the viewer the
		// message's author. Each case pairs an option list with a template height and an m_eOper
		// value.
		if (LeaveMessageMgr.Instance().CurOwner == AccountInfoMgr.Instance().PlayerID)
		{
			if (this.m_stData.uPlayerID == AccountInfoMgr.Instance().PlayerID)
			{
				List<string> options = new List<string>
				{
					"返回",
					"删除",
					"删除此人全部"
				};
				this.m_dpMoreOp.AddOptions(options);
				// The template height grows with the option count: 2 options use 100, 3 use 210
				// and 4 use 300.
				this.m_dpMoreOp.template.sizeDelta = new Vector2(120f, 210f);
				this.m_eOper = DP_Mode.DP_Mode3;
			}
			else
			{
				List<string> options = new List<string>
				{
					"返回",
					"删除",
					"举报",
					"删除此人全部"
				};
				this.m_dpMoreOp.AddOptions(options);
				this.m_dpMoreOp.template.sizeDelta = new Vector2(120f, 300f);
				this.m_eOper = DP_Mode.DP_Mode4;
			}
		}
		else if (this.m_stData.uPlayerID == AccountInfoMgr.Instance().PlayerID)
		{
			List<string> options = new List<string>
			{
				"返回",
				"删除"
			};
			this.m_dpMoreOp.AddOptions(options);
			this.m_dpMoreOp.template.sizeDelta = new Vector2(120f, 100f);
			this.m_eOper = DP_Mode.DP_Mode1;
		}
		else
		{
			List<string> options = new List<string>
			{
				"返回",
				"举报"
			};
			this.m_dpMoreOp.AddOptions(options);
			this.m_dpMoreOp.template.sizeDelta = new Vector2(120f, 100f);
			this.m_eOper = DP_Mode.DP_Mode2;
		}
	}

	public void RefreshData()
	{
		this.SetDropList();
		this.m_hItem.SetData(this.m_stData.uPlayerID, (short)this.m_stData.uIcon);
		this.m_textPlayerName.text = this.m_stData.strName;
		// A value other than 0 or 1 hides both flags.
		this.m_tfBoyFlag.gameObject.SetActive(this.m_stData.uBoyOrGirl == 0u);
		this.m_tfGirlFlag.gameObject.SetActive(this.m_stData.uBoyOrGirl == 1u);
		this.m_textLeaveDate.text = GameDefine.GetDateTime(this.m_stData.uDate);
		this.m_textFabulousNum.text = this.m_stData.uFabulousNum.ToString();
		if (this.m_stData.bReply)
		{
			this.m_tfCtrl1_NoReturn.gameObject.SetActive(false);
			this.m_tfCtrl2.gameObject.SetActive(true);
			// The reply is shown as quoted rich text, with the replier's name in bold and in
			// GameDefine.REPLY_NAME_COLOR, followed by the reply content.
			this.m_textCtrl2ForReturn.text = string.Format("\"<Color=#{0:s}><B>{1:s}:</B></Color>{2:s}\"", GameDefine.REPLY_NAME_COLOR, this.m_stData.strReplyName, this.m_stData.strReplyContent);
			this.m_textCtrl2.text = this.m_stData.strContent;
			// Text equal to the server's mask word shows a disable flag over that part.
			if (this.m_stData.strContent == GameDefine.MASKWORD_SERVER)
			{
				this.m_tfC2DisableContentFlag.gameObject.SetActive(true);
			}
			else
			{
				this.m_tfC2DisableContentFlag.gameObject.SetActive(false);
			}
			if (this.m_stData.strReplyContent == GameDefine.MASKWORD_SERVER)
			{
				this.m_tfC2DisableReplyFlag.gameObject.SetActive(true);
			}
			else
			{
				this.m_tfC2DisableReplyFlag.gameObject.SetActive(false);
			}
		}
		else
		{
			this.m_tfCtrl1_NoReturn.gameObject.SetActive(true);
			this.m_tfCtrl2.gameObject.SetActive(false);
			this.m_textCtrl1.text = this.m_stData.strContent;
			if (this.m_stData.bPrivate)
			{
				bool bCanRead = false;
				// Private content is hidden by the flag unless the viewer wrote it or owns the
				// board.
				if (this.m_stData.uPlayerID == AccountInfoMgr.Instance().PlayerID || AccountInfoMgr.Instance().PlayerID == LeaveMessageMgr.Instance().CurOwner)
				{
					bCanRead = true;
				}
				this.m_tfC1DisableFlag.gameObject.SetActive(!bCanRead);
			}
			else
			{
				this.m_tfC1DisableFlag.gameObject.SetActive(false);
			}
		}
		// Setting isOn fires OnFabulousChange, but the value matches the manager's record, so no
		// request is sent.
		this.m_togFabulous.isOn = LeaveMessageMgr.Instance().IsMyFabulousItem(this.m_stData.strID);
		this.m_tfPrivateFlag.gameObject.SetActive(this.m_stData.bPrivate);
	}

	public void SetData(LeaveMessage data)
	{
		this.m_stData = data;
	}

	/// <summary>
	/// A custom head is loaded through PhotoLoadMgr by player ID; any other ID is looked up in the
	/// head-icon table and loaded from a bundle. Both callbacks ignore null textures and build a
	/// full-texture sprite with a centred pivot.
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
		if (this.m_stData == null)
		{
			return string.Empty;
		}
		return this.m_stData.strID;
	}

	/// <summary>
	/// This updates the toggle and the local count without a server round trip. An unlike never
	/// takes the count below zero. Setting isOn may fire OnFabulousChange, which sends only on
	/// disagreement with the manager.
	/// </summary>
	public void RefreshLikeState(bool bLike)
	{
		if (this.m_stData == null)
		{
			return;
		}
		this.m_togFabulous.isOn = bLike;
		if (bLike)
		{
			this.m_stData.uFabulousNum += 1u;
		}
		else if (this.m_stData.uFabulousNum > 0u)
		{
			this.m_stData.uFabulousNum -= 1u;
		}
		this.m_textFabulousNum.text = this.m_stData.uFabulousNum.ToString();
	}

	/// <summary>
	/// Option 0 is a placeholder, so selection n maps to the n-th set bit of m_eOper, scanning only
	/// as many bits as DP_Mode has names. For example, with a mask value of 10 (bits 1 and 3) and a
	/// scan covering them, selection 1 gives index 1 and selection 2 gives index 3; selections past
	/// the set bits give -1.
	/// </summary>
	private int FindRealOperIndex(int nSelect)
	{
		if (nSelect < 1)
		{
			return -1;
		}
		List<int> list = new List<int>();
		int length = Enum.GetNames(typeof(DP_Mode)).GetLength(0);
		for (int i = 0; i < length; i++)
		{
			if ((1 << i & (int)this.m_eOper) == 1 << i)
			{
				list.Add(i);
			}
		}
		if (nSelect <= list.Count)
		{
			return list[nSelect - 1];
		}
		return -1;
	}

	private void OnSelectMoreOper(int nSelect)
	{
		if (nSelect <= 0)
		{
			return;
		}
		int nOperIndex = this.FindRealOperIndex(nSelect);
		if (nOperIndex < 0)
		{
			return;
		}
		// Turns the index back into its bit, so index 0 gives 1, 1 gives 2, 2 gives 4 and 3 gives
		// 8.
		int nOperBit = Mathf.FloorToInt(Mathf.Pow(2f, nOperIndex));
		switch (nOperBit)
		{
		case 1:
			// Deletion needs the viewer to be the board owner or the author; otherwise notice 5101
			// is shown and the dropdown is not reset.
			if (LeaveMessageMgr.Instance().CurOwner != AccountInfoMgr.Instance().PlayerID && this.m_stData.uPlayerID != AccountInfoMgr.Instance().PlayerID)
			{
				NoticeMgr.Instance().Notice(5101);
				return;
			}
			else
			{
				ServerMsgMgr.Instance().RequestDelLeaveMessage(LeaveMessageMgr.Instance().CurOwner, this.m_stData.strID);
			}
			break;
		case 2:
			// Complaining about your own message shows notice 5102 and leaves the dropdown as is.
			if (this.m_stData.uPlayerID == AccountInfoMgr.Instance().PlayerID)
			{
				NoticeMgr.Instance().Notice(5102);
				return;
			}
			else
			{
				ServerMsgMgr.Instance().ComplaintPlayerMessage(LeaveMessageMgr.Instance().CurOwner, this.m_stData.strID);
			}
			break;
		case 4:
			ServerMsgMgr.Instance().SetBlack(this.m_stData.uPlayerID);
			break;
		case 8:
			ServerMsgMgr.Instance().RequestDelAllMessageWithPlayerID(this.m_stData.uPlayerID);
			break;
		}
		// Resetting to the placeholder re-fires onValueChanged with 0, which the early return
		// above ignores, and lets the same option be picked again.
		this.m_dpMoreOp.value = 0;
	}
}
