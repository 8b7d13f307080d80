/*
 * Keeps one shared instance that wraps the main server connection along with the server list, last
 * address, login parameters, queue ID and timer IDs; Instance() builds it lazily and runs Awake
 * once, and ResetRes drops the connection and server list.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class ServerMsgMgr
{
    private static ServerMsgMgr m_instance = null;

    private LuaFramework.NetworkManager m_netServer = null;     //主服
    
    private int m_nIsChargeOkTimer = 0;

    private string m_strLastIP;
    private int m_nLastPort;

    //排队相关
    private uint m_uQueueID = 0;
    private ushort m_uReconnectTimes = 0;

    private List<msg_class.server> m_listServer = new List<msg_class.server>();
    /// <summary>
    /// Returns the live list rather than a copy, so callers see later changes made by this class.
    /// </summary>
    public List<msg_class.server> ServerList
    {
        get
        {
            return m_listServer;
        }
    }

    //登陆协议参数
    private string m_strLoginGuest;             //是否游客登陆
    private string m_strLoginMemberID;
    private string m_strLoginMemberPwd;
    private short m_nLoginModel;                //在线还是离线模式
    private string m_strLoginKey;               //避免多开

    //进入房间定时器
    private int m_nTimerID_JoinRoom = 0;

    //获取房间数据定时器
    private int m_nTimerID_GetRoomData = 0;


    public static ServerMsgMgr Instance()
    {
        if ( m_instance == null )
        {
            // The instance is stored before Awake runs, so if InitMsg calls Instance() it gets
            // this object back instead of recursing.
            m_instance = new ServerMsgMgr();
            m_instance.Awake();
        }

        return m_instance;
    }

    private void Awake()
    {
        m_netServer = LuaFramework.NetworkManager.Instance();

        InitMsg();
    }

    public void ResetRes()
    {
        m_netServer.DisConnect(0);
        ClearServerList();
    }

    public void ResetLoginQueueID()
    {
        // Zero is also the field's starting value, so this returns the queue state to how it was
        // at startup.
        m_uQueueID = 0;
    }
}
