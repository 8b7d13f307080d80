/*
 * Lazily created singleton that receives team-config key/value pairs and passes them straight to
 * SetUpPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using msg_class;

public class SetUpData
{
	public ushort teamConfigState_key;
	public ushort teamConfigState_value;
}
public class SetUpMgr : MonoBehaviour
{
	private List<SetUpData> m_list = new List<SetUpData>();

	private static GameObject container;

	private static SetUpMgr _instance = null;
	public static SetUpMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				// The first access builds a host object; later accesses reuse it.
				container = new GameObject();
				container.name = "SetUpMgr";
				_instance = container.AddComponent(typeof(SetUpMgr)) as SetUpMgr;
			}	
			return _instance;
		}
	}

	void Awake()
	{

	}

	public void GetData(List<SetUpData> listData)
	{
		// Stores the caller's list itself, not a copy, then pushes it to the panel.
		m_list=listData;
		SetUpPanel.Instance().SetConfigData(m_list);
	}

}
