/*
 * Drives a skill button. SetSkillData copies a skill and loads its icon, a click fires the main
 * player's skill and starts a cooldown, and Update drains the CD overlay until EndCD re-enables
 * the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkill : MonoBehaviour 
{
	private Button m_btn = null;
	private Image  m_imgIcon = null;
	private Image m_imgCD = null;

	private float m_fCDTime = 0;
	/// <summary>
	/// SetSkillData copies fields into this owned instance, so later changes to the caller's object
	/// do not affect it.
	/// </summary>
	private Protoskill m_data = new Protoskill();

	private bool m_bCD = false;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bCD == false)
			return;

		// Elapsed time is counted in milliseconds to match cd, so with a cd of 5000 the fill is
		// 0.6 after 2 seconds.
		m_fCDTime += Time.deltaTime*1000;
		float fill = (m_data.cd - m_fCDTime)/m_data.cd;
		// The overlay is cleared only once the fill drops below zero, on the first frame past cd.
		if (fill < 0)
		{
			fill = 0;
			EndCD();
		}
		m_imgCD.fillAmount = fill;
	}

	void Awake()
	{
		m_btn = transform.GetComponent<Button>();
		m_imgIcon = transform.GetComponent<Image>();
		m_imgCD = transform.Find("CD").GetComponent<Image>();
		m_imgCD.fillAmount = 0;

		m_btn.onClick.AddListener(UseSkill);
	}

	/** 设置技能数据
	* @param [in] Protoskill data	技能数据
	*/
	public void SetSkillData(Protoskill data)
	{
		m_data.id = data.id;
		m_data.icon = data.icon;
		m_data.info = data.info;
		m_data.name = data.name;
		m_data.cd = data.cd;
		m_data.targettpe = data.targettpe;
		m_data.targetvalue = data.targetvalue;

		ResLoadMgr.Instance().LoadRes(m_data.icon, BundleResType.BundleResType_Icon, delegate (BundleRes br)
		{
			Texture2D texture = br.m_resObj as Texture2D;
			if (texture == null)
				return;
			m_imgIcon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		});
	}
	
	void UseSkill()
	{
		MainRoomPlayer player =RoomPlayerMgr.Instance().GetMainRoomPlayer();
		// Without a main player the click does nothing and no cooldown starts.
		if (player != null)
		{
			player.UseVestmentSkill();
            m_btn.interactable = false;
			m_bCD = true;
		}
	}
    
	/** 设置是否启用技能
	* @param [in] bool bEnable	是否开启
	*/
	public void SetEnable(bool bEnable)
	{
		gameObject.SetActive(bEnable);
	}

	/** 立即重置技能CD
	*/
	public void ResetCD()
	{
		// Also plays EndCD's effect, even if no cooldown was running.
		EndCD();
	}

	/** 技能CD结束
	*/
	void EndCD()
	{
		m_bCD = false;
		m_btn.interactable = true;
		m_fCDTime = 0;
		m_imgCD.fillAmount = 0;

		UIEffectMgr.Instance().AddEffect(6022, transform, Vector3.one, Vector3.zero);
	}
}
