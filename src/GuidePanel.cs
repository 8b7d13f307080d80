using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Teaches the controls. Once the player has been through it, the first-guide key is set so that
/// later logins go straight to the hall.
/// </summary>
public class GuidePanel : UIPanel
{
    private static GuidePanel m_instance = null;

    public static GuidePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(EndGuide);
    }

    public void StartGuide()
    {
    }

    /// <summary>
    /// Shows the guide again from the hall.
    /// </summary>
    public void Restart()
    {
        StartGuide();
    }

    void EndGuide()
    {
        PlayerPrefs.SetInt(GameDefine.KEY_FIRSTGUIDE, 1);
        SetEnable(false);
        if (GameStateMgr.Instance().CurrentGameState == eGameState.eGameState_Guide)
        {
            GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Hall);
        }
    }
}
