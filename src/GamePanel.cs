using UnityEngine;

/// <summary>
/// The panel of the match: the joystick, splitting and spitting the player's balls, the clothes
/// skill (a button, or a switch for a self skill), the firework picker, and quitting.
/// </summary>
public class GamePanel : UIPanel
{
    // Seconds without a touch of the pickers before they close.
    private const float IDLE_TIME = 5f;

    private static GamePanel m_instance;
    private UISkill m_uiSkill;
    private UISwitchSkill m_uiSwitchSkill;
    private YanHuaCtrl m_yanHuaCtrl;
    private float m_fIdleTime = 0;

    public static GamePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonSplit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ServerMsgMgr.Instance().RequestDivision);
        transform.Find("ButtonSpit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ServerMsgMgr.Instance().RequestSpitSpore);
        transform.Find("ButtonQuit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate()
        {
            QuitPanel.Instance().SetEnable(true);
        });
        m_uiSkill = transform.Find("UISkill").GetComponent<UISkill>();
        m_uiSwitchSkill = transform.Find("UISwitchSkill").GetComponent<UISwitchSkill>();
        m_yanHuaCtrl = transform.Find("YanHuaCtrl").GetComponent<YanHuaCtrl>();
        RoomPlayerMgr.Instance().m_eventPlayerCreate += OnPlayerCreate;
    }

    void Update()
    {
        m_fIdleTime += Time.deltaTime;
        if (m_fIdleTime > IDLE_TIME)
        {
            ResetFocus();
        }
    }

    /// <summary>
    /// A new match (its main player) sets up the firework picker and starts the skill button and the
    /// switch cooled down; they follow the player's clothes skill from its first clothes on.
    /// </summary>
    void OnPlayerCreate(ulong playerID)
    {
        RoomPlayer rp = RoomPlayerMgr.Instance().GetRoomPlayer(playerID);
        if (rp == RoomPlayerMgr.Instance().GetMainRoomPlayer())
        {
            m_yanHuaCtrl.Init();
            m_uiSkill.ResetCD();
            m_uiSwitchSkill.ResetCD();
            rp.m_eventSkillChange += OnSkillChange;
        }
    }

    /// <summary>
    /// A self skill is worn with the switch, which turns it on and off; an area skill with the button.
    /// </summary>
    void OnSkillChange(Protoskill ps)
    {
        bool bSelf = ps != null && ps.targettpe == GameDefine.SKILLTARGET_SELF;
        m_uiSkill.SetEnable(ps != null && !bSelf);
        m_uiSwitchSkill.SetEnable(bSelf);
        if (bSelf)
        {
            m_uiSwitchSkill.SetSkillData(ps);
            m_uiSwitchSkill.CheckOpenClose();
        }
        else if (ps != null)
        {
            m_uiSkill.SetSkillData(ps);
        }
    }

    /// <summary>
    /// A touch of a picker keeps it open for another IDLE_TIME.
    /// </summary>
    public void ResetIdleTime()
    {
        m_fIdleTime = 0;
    }

    /// <summary>
    /// Takes the focus back from the panel's pickers.
    /// </summary>
    public void ResetFocus()
    {
        m_yanHuaCtrl.LoseFocus();
    }
}
