/*
 * Shows a ten-row charm ranking for this week or last week. Awake caches the row widgets and wires
 * the two tabs. A tab change goes through the CurrentCharmListType setter, which requests data
 * only when the type actually changes. Each opening resets to this week and requests data. The
 * data component's m_eventCharmFriendly calls RefreshUI while the panel is visible and the type
 * matches. RefreshUI fills the rows, scales each bar against the first entry, colours the player's
 * own bar, and records player IDs for head-icon clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>  
/// 名字：RankCharmPanel
/// 描述：魅力值榜单
/// 创建时间：2017年06月6日  
/// </summary>

public class RankCharmPanel : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////////////
	// private variable
	//////////////////////////////////////////////////////////////////////////
	private static RankCharmPanel m_instance;

	// UI
	private Text m_textCharmValue;
	/// <summary>
	/// "none" marker shown when the list is null or empty.
	/// </summary>
	private Transform m_tfNone;
    private Text m_textSelfCharmInfo;

	// group Toggle
	private Toggle m_toggleWeekList;
	/// <summary>
	/// Last-week tab. Despite its name, it selects eCharmListType_LastWeek.
	/// </summary>
	private Toggle m_toggleSumList;

	// type
	private eCharmListType m_eCurrentCharmListType;

	// charm item object
	private List<Transform> m_listTf = new List<Transform>();
	// Slider
	private List<Slider> m_listValues = new List<Slider>();

	/// <summary>
	/// Fill images of the row sliders. The player's own row is tinted with m_selfColor.
	/// </summary>
	private List<Image> m_listValuesFillImage = new List<Image>();

	private List<Image> m_listHeadIcons = new List<Image>();

	private List<Text> m_listNames = new List<Text>();

	private List<Text> m_listCharmValues = new List<Text>();


    /// <summary>
    /// Player IDs in displayed row order, rebuilt on every refresh. OnClickHeadIcon reads from it
    /// by row index.
    /// </summary>
    private List<ulong> m_listPlayerID = new List<ulong>();
    /// <summary>
    /// One slot per row, null until that row first gets data.
    /// </summary>
    private List<HeadIconItem> m_listHeadItem = new List<HeadIconItem>();
		
	//////////////////////////////////////////////////////////////////////////
	// 静态变量
	//////////////////////////////////////////////////////////////////////////
	private static int m_nCharmShowCount = 10;

	/// <summary>
	/// Channels 233, 255 and 146 divided by 255.
	/// </summary>
	private static Color m_selfColor = new Color(233f/255f, 255f / 255f, 146f / 255f);

	//////////////////////////////////////////////////////////////////////////
	// 实例化
	//////////////////////////////////////////////////////////////////////////

	public static RankCharmPanel Instance()
	{
		return m_instance;
	}

	//////////////////////////////////////////////////////////////////////////
	// 属性
	//////////////////////////////////////////////////////////////////////////
	private eCharmListType CurrentCharmListType
	{
		get
		{
			return m_eCurrentCharmListType;
		}
		set
		{
			// 当前显示信息要修改某种类型时，
			if(m_eCurrentCharmListType != value)
			{
				m_eCurrentCharmListType = value;
				// Only requests the data. The rows change later, when the event reaches
				// CharmFriendlyChange.
				RankPersonInfoMgr.Instance().GetCharmDataComponent().GetCharmData(m_eCurrentCharmListType);
			}
		}
	}

    //////////////////////////////////////////////////////////////////////////
    // 时机管理
    //////////////////////////////////////////////////////////////////////////
    void Awake () 
    {
		// The row lists below are all filled in the same order, so one index addresses the same
		// row in each.
		m_instance = this;

		// 值
		m_textCharmValue = transform.Find("TitleBK/CharmValue").GetComponent<Text>();
        m_textSelfCharmInfo = transform.Find("Bottom/SelfCharmInfo").GetComponent<Text>();
		// 送礼
        Button btnGive = transform.Find("Bottom/Give").GetComponent<Button>();
		btnGive.onClick.AddListener(OnClickGive);
		// nodata显示
		m_tfNone = transform.Find("none");
		// 本周榜与上周榜
		m_toggleWeekList = transform.Find("InfoBK/Weak").GetComponent<Toggle>();
		m_toggleWeekList.onValueChanged.AddListener((bool b)=>
		{
			if(b)
			{
				CurrentCharmListType = eCharmListType.eCharmListType_ThisWeek;
			}
		});
		m_toggleSumList = transform.Find("InfoBK/LastWeak").GetComponent<Toggle>();
		m_toggleSumList.onValueChanged.AddListener((bool b)=>
		{
			if(b)
			{
				CurrentCharmListType = eCharmListType.eCharmListType_LastWeek;
			}
		});

		// Rows are found at "DataGrid/CharmSingleData0" to "CharmSingleData9" and start hidden.
		for (int i = 0; i < m_nCharmShowCount; i++) 
		{
			Transform tf = transform.Find("DataGrid/CharmSingleData" + i.ToString());
			m_listTf.Add(tf);
			tf.gameObject.SetActive(false);

			Slider slider = tf.Find("Value").GetComponent<Slider>();
			m_listValues.Add(slider);

			m_listValuesFillImage.Add(slider.fillRect.GetComponent<Image>());

			Image headIcon = tf.Find("HeadIcon").GetComponent<Image>();
			m_listHeadIcons.Add(headIcon);

			Text name = tf.Find("Name").GetComponent<Text>();
			m_listNames.Add(name);

			Text charmValue = tf.Find("CharmN").GetComponent<Text>();
			m_listCharmValues.Add(charmValue);

            // A per-iteration copy, so each head icon's lambda reports its own row.
            int nIndex = i;
            Button btnHeadIcon = tf.Find("HeadIcon").GetComponent<Button>();
            btnHeadIcon.onClick.AddListener(() => { OnClickHeadIcon(nIndex); });
            m_listHeadItem.Add(null);
			
        }
		// These assignments pass through the setter, which requests data only if the type differs
		// from the current field.
		m_toggleWeekList.isOn = true;
		m_toggleSumList.isOn = false;

		// Paired with the removal in OnDestroy.
		RankPersonInfoMgr.Instance().GetCharmDataComponent().m_eventCharmFriendly += CharmFriendlyChange;
    }

	void OnDestroy()
	{
		RankPersonInfoMgr.Instance().GetCharmDataComponent().m_eventCharmFriendly -= CharmFriendlyChange;
	}

	//////////////////////////////////////////////////////////////////////////
	// 功能actions
	//////////////////////////////////////////////////////////////////////////
	public void SetEnable(bool bEnable)
	{
		gameObject.SetActive(bEnable);
		if(bEnable)
		{
			_initOpen();
		}
	}

	///　面板资源逻辑
	/// 1. 每次打开界面，将类型转为本周，请求送啊
	/// 2. 没有资料时候显示
	private void _initOpen()
	{
		// 设置为本周榜
		m_eCurrentCharmListType = eCharmListType.eCharmListType_ThisWeek;
		// The field is set before the toggles, so the setter sees no change and the only request
		// is the one below.
		m_toggleWeekList.isOn = true;
		m_toggleSumList.isOn = false;

			// 请求此信息
		RankPersonInfoMgr.Instance().GetCharmDataComponent().GetCharmData(m_eCurrentCharmListType);
	}

	public bool IsEnable()
	{
		return gameObject.activeSelf;
	}

	/// @brief     送礼中间层辅助函数
	private void OnClickGive()
	{
        // Blocks gifting when the viewed player is the logged-in player.
        if (AccountInfoMgr.Instance().PlayerID == RankPersonInfoMgr.Instance().PlayerID)
        {
            NoticeMgr.Instance().Notice("不能给自己送礼");
            return;
        }
        GiveGiftPanel.Instance().SetEnable(true, transform, RankPersonInfoMgr.Instance().PlayerID);
	}
		
	/// <summary>
	/// 魅力值排序名次发生本表的响应函数
	/// </summary>
	/// <param name="playerID">Player I.</param>
	/// <param name="type">Type.</param>
	private void CharmFriendlyChange(ulong playerID, eCharmListType type)
	{
		// type一样时刷新
		if( IsEnable() && type == m_eCurrentCharmListType)
		{
			// Updates from the other list type, or while hidden, are ignored. Opening the panel
			// requests data again anyway.
			RefreshUI();
		}
	}
		
	// 刷新魅力值榜单
	private void RefreshUI()
	{
        m_listPlayerID.Clear();
		List<CharmDataComponent.CharmFriendly> listFriendly = RankPersonInfoMgr.Instance().GetCharmDataComponent().GetCharmFriendly(m_eCurrentCharmListType);
        // The self-to-friendly text is set before the null and empty checks, so it updates in
        // every case.
        m_textSelfCharmInfo.text = RankPersonInfoMgr.Instance().GetCharmDataComponent().SelfToFriendly.ToString();
		if(listFriendly == null)
		{
			// A null list shows zero charm and the empty marker, and hides the rows of the
			// previous display.
			for(int i = 0; i < m_nCharmShowCount; i++)
			{
				m_listTf[i].gameObject.SetActive(false);
			}
			m_textCharmValue.text = "0";
			m_tfNone.gameObject.SetActive(true);
			return;
		}
		else if(listFriendly.Count == 0)
		{
			// An empty list still shows the real charm total, while a null list shows "0".
			for(int i = 0; i < m_nCharmShowCount; i++)
			{
				m_listTf[i].gameObject.SetActive(false);
			}

			m_textCharmValue.text = RankPersonInfoMgr.Instance().GetCharmDataComponent().Charm.ToString();
			m_tfNone.gameObject.SetActive(true);
			return;
		}

		// 必然有资料！！
        m_textCharmValue.text =  RankPersonInfoMgr.Instance().GetCharmDataComponent().Charm.ToString();
		m_tfNone.gameObject.SetActive(false);

		// the max charm number, for value calculate
		uint maxCharm = listFriendly[0].m_nFriendly;

		for(int i = 0; i < listFriendly.Count; i++)
		{
			// name and charm values
			m_listNames[i].text = listFriendly[i].m_strName;
			m_listCharmValues[i].text = listFriendly[i].m_nFriendly.ToString();

			// color of animation fly bar
			m_listValuesFillImage[i].color = (listFriendly[i].m_lPlayerID == AccountInfoMgr.Instance().PlayerID) ? m_selfColor : Color.white;
			// slider values
			m_listValues[i].value = maxCharm == 0 ? 0f : (float)listFriendly[i].m_nFriendly / maxCharm;

            if (m_listHeadItem[i] == null)
                m_listHeadItem[i] = HeadIconMgr.Instance.NewHeadIconItem(m_listHeadIcons[i].transform);
            // The icon value is cast to short for the head item.
            m_listHeadItem[i].SetData(listFriendly[i].m_lPlayerID, (short)listFriendly[i].m_nIcon);

            m_listTf[i].gameObject.SetActive(true);
            m_listPlayerID.Add(listFriendly[i].m_lPlayerID);
        }

        // Hides rows left over from a longer previous list.
        for (int i = listFriendly.Count; i < m_nCharmShowCount; i++)
		{
			m_listTf[i].gameObject.SetActive(false);
		}

    }
    
    /// <summary>
    /// Builds one sprite from the loaded texture and assigns it to every head icon whose GameObject
    /// name appears in the resource name. A result that is not a Texture2D is ignored.
    /// </summary>
    void HeadIconLoad(BundleRes br)
    {
        Texture2D texHeadIcon = br.m_resObj as Texture2D;

        if (texHeadIcon == null)
        {
            return;
        }
        Sprite sprHeadSprite = Sprite.Create(texHeadIcon, new Rect(0, 0, texHeadIcon.width, texHeadIcon.height), new Vector2(0.5f, 0.5f));

        for (int i = 0; i < m_listHeadIcons.Count; i++)
        {
            if(br.m_strResName.Contains(m_listHeadIcons[i].gameObject.name))
            {
                m_listHeadIcons[i].sprite = sprHeadSprite;
            }
        }
    }

    void OnClickHeadIcon(int nIndex)
    {
        // Clicks on rows beyond the current data, or made before any refresh, do nothing.
        if (nIndex >= 0 && nIndex < m_listPlayerID.Count)
        {
            ServerMsgMgr.Instance().RequestViewRole(m_listPlayerID[nIndex]);
        }
    }
}
