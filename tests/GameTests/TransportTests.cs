/*
 * Drives NetworkManager against a local HallServer, pointing AppConst.HttpUrl at it before the
 * Unity components are added and a first frame runs. One test waits for a heartbeat reply to
 * update the server time; the other counts logged post refusals and reads the notice shown
 * afterwards.
 */
using System;
using GameServer;
using LuaFramework;
using msg_class;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TransportTests : IDisposable
{
    HallServer m_server = new HallServer();
    /// <summary>
    /// Counts log messages starting with "best http post", one per refused post.
    /// </summary>
    int m_refusals;

    public TransportTests()
    {
        Fresh.Start();
        m_server.Start();
        AppConst.HttpUrl = m_server.Url;
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<ProtoManager>();
        scene.AddComponent<NetworkManager>();
        StandIn.LogMessage += CountRefusal;
        StandIn.RunFrame();
    }

    public void Dispose()
    {
        StandIn.LogMessage -= CountRefusal;
        m_server.Stop();
        StandIn.Reset();
    }

    void CountRefusal(string message, string stack, LogType type)
    {
        if (message.StartsWith("best http post"))
            m_refusals++;
    }

    [Fact]
    public void HeartBeatPostIsAnsweredAndSetsTheServerTime()
    {
        // Zeroing first means only the heartbeat reply can raise the timestamp to the current
        // time.
        TimeSynchronization.ServerTimestamp = 0;
        ulong now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        NetworkManager.Instance().SendHttpHeartBeat();

        // Runs frames until the timestamp catches up, giving up at the limit of 5.
        Assert.True(StandIn.RunUntil(() => TimeSynchronization.ServerTimestamp >= now, 5));
    }

    [Fact]
    public void RefusedPostIsSentAgainThreeTimesThenNotice5007()
    {
        NetworkManager.Instance().SendHttpMsg(end_send_c2s.MSGID, new end_send_c2s.Data().ToBytes());

        StandIn.RunFrames(6);

        // Four refusals are the first post and its three resends.
        Assert.Equal(4, m_refusals);
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(5007), GameObject.Find("NoticeTip").GetComponent<Text>().text);
    }
}
