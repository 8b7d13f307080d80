/*
 * Shows one daily-mission row. SetData resolves the quest and its condition from the proto tables
 * and fills the description and score. RefreshState, which is also callable alone, reads live
 * progress from DailyMissonMgr. The go button opens the panel named by the condition's run value.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MissionItem : MonoBehaviour
{
	private Text m_textInfo;
	private Text m_textScore;
	private Text m_textProgress;
	private Button m_btnGo;
	private Protoquest m_ptQuest;
	private Protocondition_data m_ptCondition;

	private void Awake()
	{
		this.m_textInfo = base.transform.Find("Descirbe").GetComponent<Text>();
		this.m_textScore = base.transform.Find("Score").GetComponent<Text>();
		this.m_textProgress = base.transform.Find("Progress").GetComponent<Text>();
		this.m_btnGo = base.transform.Find("Button").GetComponent<Button>();
		this.m_btnGo.onClick.AddListener(new UnityAction(this.OnClickGo));
	}

	public void SetData(msg_class.qdata data)
	{
		this.m_ptQuest = Singleton<ProtoManager>.instance.ProtoQuestTable.get(data.questid);
		// A missing quest or condition stops here, and the texts keep their old values.
		if (this.m_ptQuest == null)
		{
			return;
		}
		this.m_ptCondition = Singleton<ProtoManager>.instance.ProtoConditionTable.get(this.m_ptQuest.condition);
		if (this.m_ptCondition == null)
		{
			return;
		}
		this.m_textInfo.text = this.m_ptCondition.task_describe;
		this.m_textScore.text = this.m_ptQuest.activevalue.ToString();
		this.RefreshState();
	}

	public void RefreshState()
	{
		if (this.m_ptQuest == null)
		{
			return;
		}
		msg_class.qdata mission = DailyMissonMgr.Instance().GetMission(this.m_ptQuest.id);
		// Progress reads as current over target, such as "2/5".
		this.m_textProgress.text = string.Concat(new object[]
		{
			mission.parms[0],
			"/",
			mission.parms[1]
		});
		// The button is clickable only in mission state 0. It is visible only while progress is
		// below the target and the run type is 1.
		this.m_btnGo.interactable = (mission.state == 0);
		if (mission.parms[0] < mission.parms[1] && this.m_ptCondition.runtype == 1)
		{
			this.m_btnGo.gameObject.SetActive(true);
		}
		else
		{
			this.m_btnGo.gameObject.SetActive(false);
		}
	}

	private void OnClickGo()
	{
		switch (this.m_ptCondition.runtype)
		{
		// Only run type 1 acts: it closes the daily activity panel, then opens the panel given by
		// runvalue.
		case 1:
			DalyActivityPanel.Instance().SetEnable(false);
			UIMgr.Instance().OpenPanel(this.m_ptCondition.runvalue);
			break;
		}
	}

	/// <summary>
	/// Returns 0 when SetData found no quest.
	/// </summary>
	public int GetQuestID()
	{
		if (this.m_ptQuest != null)
		{
			return this.m_ptQuest.id;
		}
		return 0;
	}
}
