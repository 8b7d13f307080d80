/*
 * Watches the room connection during a match; while StartTest's flag is set, Update runs TestDelay
 * every frame. m_fRunTime counts time while no heartbeat reply is outstanding, and a heartbeat is
 * sent when it reaches ROOMDELAYTIME. m_fDelayCurrentTime counts the time since the last delay
 * reply. Replies arrive through TimeSynchronization.m_eventRoomDelay once InitCallBack has
 * subscribed TimeDelay, which resets the silence timer and allows the next heartbeat. A long
 * silence first starts a background ping that only logs, and a longer one stops the test and asks
 * ServerMsgMgr to reconnect.
 */
using UnityEngine;
using System;
using System.Threading;

public class TestDelayMgr : MonoBehaviour {

    private static TestDelayMgr m_instance;
    private float m_fDelayCurrentTime = 0;
    private float m_fRunTime = 0;
    private bool m_bDo = false;
    /// <summary>
    /// Volatile because the ping worker thread writes it and Update reads it.
    /// </summary>
    private volatile bool m_bPing = false;
    private bool m_bHasPair = true;

    public TestDelayMgr()
    {

    }

    public static TestDelayMgr Instance()
    {
        return m_instance;
    }

    public void StartTest()
    {
        m_bDo = true;
        m_fDelayCurrentTime = 0;
        m_fRunTime = 0;
        m_bHasPair = true;
    }

    public void Stop()
    {
        m_bDo = false;
        m_fDelayCurrentTime = 0;
        m_fRunTime = 0;
    }

    public bool IsWork()
    {
        return m_bDo;
    }

	void Awake () 
    {
        m_instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}

    void StartPingThread()
    {
        // Pinging runs only when ProtoManager's DoPing is 1.
        if (Singleton<ProtoManager>.instance.DoPing == 1)
        {
            Thread pingThread = new Thread(new ThreadStart(ThreadPing));
            m_bPing = true;
            pingThread.Start();
        }
    }

    /// <summary>
    /// Runs on a worker thread, five attempts one second apart; m_bPing, set before the thread
    /// starts, stays true for the whole run so Update starts no second thread.
    /// </summary>
    void ThreadPing()
    {
        int nCount = 5;
        while (nCount >0)
        {
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            try
            {
                System.Net.NetworkInformation.PingReply pingRet = ping.Send("gameserver.example");

                if (pingRet.Status == System.Net.NetworkInformation.IPStatus.Success )
                {
                    string strLog = "IP:";
                    strLog += Network.player.ipAddress;
                    strLog += "\n";
                    strLog = strLog + "Account:" + AccountInfoMgr.Instance().PlayerID + "\n";
                    strLog = strLog + "Delay:" + pingRet.RoundtripTime;
                    Debug.Log(strLog);
                }
                else
                {
                    string strLog = "IP:";
                    strLog += Network.player.ipAddress;
                    strLog += "\n";
                    strLog = strLog + "Account:" + AccountInfoMgr.Instance().PlayerID + "\n";
                    strLog += "ping 不通";
                    Debug.Log(strLog);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
            // The Ping is disposed on every attempt, including after a failed Send whose exception
            // was logged.
            ping.Dispose();

            nCount -= 1;
            Thread.Sleep(1000);
        }

        m_bPing = false;
    }

    void Update()
    {
        if (m_bDo)
        {
            TestDelay();
        }
    }

    public void InitCallBack()
    {
        TimeSynchronization.m_eventRoomDelay += TimeDelay;
    }

    public void ResetCallBack()
    {
        TimeSynchronization.m_eventRoomDelay -= TimeDelay;
    }

    void TimeDelay(float fTime)
    {
        // The delay value itself is not used; any reply counts as a completed pair.
        m_fDelayCurrentTime = 0;
        m_bHasPair = true;
    }

    void TestDelay()
    {
        // Leaving the game state or losing the connection stops the test. On a disconnect, a
        // notice is shown whose callback returns to the hall.
        if (GameStateMgr.Instance().CurrentGameState != eGameState.eGameState_Game)
        {
            Stop();
            return;
        }

        if (NetManager.Instance().OnLineState == EOnLineState.eOnLineState_Disconnect)
        {
            Stop();
            NoticePanel.Instance().SetNotice("连接已断开", () =>
                {
                    GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Hall);
                });

            return;
        }

        if (m_bHasPair)
        {
            m_fRunTime += Time.deltaTime;
        }
        
        m_fDelayCurrentTime += Time.deltaTime;

        // Subtracting this frame's deltaTime compares the total from before this frame. A limit
        // therefore takes effect only once the previous frame's total has already passed it.
        if (m_fDelayCurrentTime - Time.deltaTime > GameDefine.ROOMPINGTESTTIME && m_bPing == false)
        {
            StartPingThread();
        }

        // Reconnecting takes priority over heartbeats: once silence passes ROOMRECONNECTTIME, the
        // test stops and no heartbeat is sent this frame.
        if (m_fDelayCurrentTime - Time.deltaTime > GameDefine.ROOMRECONNECTTIME)
        {
            Stop();
            ServerMsgMgr.Instance().ReconnectInRoom();//重连
            return;
        }
        else
        {
            if (m_fRunTime - Time.deltaTime >= GameDefine.ROOMDELAYTIME)
            {
                m_fRunTime = 0 - Time.deltaTime;//重置时间从最坏情况开始  -1帧时间
                // Run time stays frozen until TimeDelay reports a reply, so at most one heartbeat
                // is outstanding at a time.
                m_bHasPair = false;
                ServerMsgMgr.Instance().HeartBeat();//发送消息
            }
        }
    }
}
