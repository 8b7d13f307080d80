/*
 * Holds one pending season-settlement result until the settlement panel asks for it. SaveData
 * stores a copy, and RefreshSeasonData hands it to SeasonSettlementPanel once and then drops it.
 * With nothing pending, RefreshSeasonData advances ProceduresSettlementMgr instead if that
 * procedure is running.
 */
using UnityEngine;
using System.Collections.Generic;
using msg_class;

public class SeasonMatchData
{
	public ushort hisgrade;
	public ushort hisstar;
	public ushort nowgrade;
	public ushort nowstar;
	public ushort hisrankno;
	public List<ShowItem> list = new List<ShowItem>();
}

public class SeasonMatchMgr : MonoBehaviour
{	
	private static SeasonMatchMgr m_instance;
	private SeasonMatchData m_seasonData;
	public bool isLoginOpen = true;

	public static SeasonMatchMgr Instance()
	{
		// Creates a host GameObject on first use; AddComponent runs Awake at once, which sets
		// m_instance before the return.
		if (m_instance == null)
			new GameObject("SeasonMatchMgr").AddComponent<SeasonMatchMgr>();
		
		return m_instance;
	}

	void Awake()
	{
		m_instance = this;
	}

	public  void SaveData(SeasonMatchData d)
	{
		m_seasonData=new SeasonMatchData();
		m_seasonData.hisgrade=d.hisgrade;
		m_seasonData.hisstar=d.hisstar;
		m_seasonData.nowgrade=d.nowgrade;
		m_seasonData.nowstar=d.nowstar;
		m_seasonData.hisrankno=d.hisrankno;
		// Scalar fields are copied, but the item list is shared with the caller's object.
		m_seasonData.list=d.list;
	}
	public void RefreshSeasonData()
	{
		if (m_seasonData!=null) {
			SeasonSettlementPanel.Instance().Refresh(m_seasonData);
			// Cleared after showing, so a second call falls through to the settlement procedure.
			m_seasonData=null;	
		} 
		else
		{
			if(ProceduresSettlementMgr.Instance().IsDoing())
				ProceduresSettlementMgr.Instance().GoNext();
		}
	}
}
