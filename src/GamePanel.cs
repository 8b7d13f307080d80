using UnityEngine;

/// <summary>
/// The panel of the match: the joystick, splitting and spitting the player's balls, the clothes
/// skill, the firework picker, and quitting.
/// </summary>
public class GamePanel : UIPanel
{
    // Seconds without a touch of the pickers before they close.
    private const float IDLE_TIME = 5f;

    private static GamePanel m_instance;
    private UISkill m_uiSkill;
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
    /// A new match (its main player) sets up the firework picker and starts the skill button cooled
    /// down; the button follows the player's clothes skill from its first clothes on.
    /// </summary>
    void OnPlayerCreate(ulong playerID)
    {
        RoomPlayer rp = RoomPlayerMgr.Instance().GetRoomPlayer(playerID);
        if (rp == RoomPlayerMgr.Instance().GetMainRoomPlayer())
        {
            m_yanHuaCtrl.Init();
            m_uiSkill.ResetCD();
            rp.m_eventSkillChange += OnSkillChange;
        }
    }

    void OnSkillChange(Protoskill ps)
    {
        m_uiSkill.SetEnable(ps != null);
        if (ps != null)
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
