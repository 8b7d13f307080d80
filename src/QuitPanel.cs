/*
 * Confirms quitting. During the game state, OK requests leaving the room and closes the panel; in
 * any other state it quits the application. Cancel and Close only hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// 名字：QuitPanel
/// 描述：退出时提示框
/// 创建时间：2016年04月19日  
/// </summary>

public class QuitPanel : UIPanel
{
    static QuitPanel m_instance;

    public static QuitPanel Instance()
    {
        return m_instance;
    }

	void Awake () 
    {
        m_instance = this;
        Button btn = transform.Find("ButtonOK").GetComponent<Button>();
        btn.onClick.AddListener(()=>
            {
                // In a match, OK leaves the room instead of quitting the application.
                if(GameStateMgr.Instance().CurrentGameState == eGameState.eGameState_Game)
                {
                ServerMsgMgr.Instance().RequestLeaveRoom();
                SetEnable(false);
                }
                else
                {
                    Application.Quit();
                }
            });

        Button btnCancel = transform.Find("ButtonCancel").GetComponent<Button>();
        btnCancel.onClick.AddListener(()=>
            {
                SetEnable(false);
            });

        Button btnClose = transform.Find("ButtonClose").GetComponent<Button>();
        btnClose.onClick.AddListener(()=>
            {
                SetEnable(false);
            });
	}

    /// <summary>
    /// Only passes the call to the UIPanel base.
    /// </summary>
    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
    }
}
