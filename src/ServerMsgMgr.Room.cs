using System.Collections.Generic;
using UnityEngine;
using msg_class;

/// <summary>
/// ServerMsgMgr's room part: the connection to the room server, the requests of a match, and the
/// handlers that pass the room's messages to the players, balls and map elements.
/// </summary>
public partial class ServerMsgMgr
{
    private float m_fHeartBeatSendTime = 0;
    private List<skill_ball> m_listSkillBalls = new List<skill_ball>();
    private List<spit_ball> m_listSpitBalls = new List<spit_ball>();

    private void InitRoomMsg()
    {
        RegisterMsg(join_room_s2c.MSGID, OnJoinRoom);
        RegisterMsg(room_heart_beat_s2c.MSGID, OnRoomHeartBeat);
        RegisterMsg(player_balls_s2c.MSGID, OnPlayerBalls);
        RegisterMsg(create_element_s2c.MSGID, OnCreateElement);
        RegisterMsg(eat_more_balls_s2c.MSGID, OnEatMoreBalls);
        RegisterMsg(eat_skinneedling_s2c.MSGID, OnEatSkinNeedling);
        RegisterMsg(del_ballbuff_s2c.MSGID, OnDelBallBuff);
        RegisterMsg(skill_hit_s2c.MSGID, OnSkillHit);
        RegisterMsg(skill_hide_s2c.MSGID, OnSkillHide);
        RegisterMsg(skill_speed_s2c.MSGID, OnSkillSpeed);
        RegisterMsg(firework_s2c.MSGID, OnFirework);
        RegisterMsg(leave_room_s2c.MSGID, OnLeaveRoom);
        RegisterMsg(game_result_s2c.MSGID, OnGameResult);
    }

    // ---- connection ----

    public void ConnectServer(string strIP, int nPort, LuaFramework.NetworkManager.ConnectCallBack callBack)
    {
        m_strLastIP = strIP;
        m_nLastPort = nPort;
        LuaFramework.NetworkManager.Instance().ConnectRoom(strIP, nPort, callBack);
    }

    /// <summary>
    /// The client closes the room connection itself; reason says why (kept in the log).
    /// </summary>
    public void DisConnectActive(int nReason)
    {
        Debug.Log("room disconnect, reason " + nReason);
        TestDelayMgr.Instance().Stop();
        TestDelayMgr.Instance().ResetCallBack();
        LuaFramework.NetworkManager.Instance().DisConnectRoom();
    }

    // ---- requests ----

    /// <summary>
    /// Joins under the name typed in the hall.
    /// </summary>
    public void JoinRoom(int nRoomID)
    {
        join_room_c2s.Data msg = new join_room_c2s.Data(AccountInfoMgr.Instance().PlayerID, AccountInfoMgr.Instance().RoomName, nRoomID);
        LuaFramework.NetworkManager.Instance().SendRoomMsg(msg.ToBytes());
    }

    /// <summary>
    /// Rejoins the room of AccountInfoMgr.JoinRoomKey; with bWait the waiting panel shows until the room
    /// comes back.
    /// </summary>
    public void ReconnectRoom(bool bWait)
    {
        if (bWait && WaitPanel.Instance() != null)
        {
            WaitPanel.Instance().SetEnable(true);
        }
        reconnect_room_c2s.Data msg = new reconnect_room_c2s.Data(AccountInfoMgr.Instance().PlayerID, AccountInfoMgr.Instance().JoinRoomKey);
        LuaFramework.NetworkManager.Instance().SendRoomMsg(msg.ToBytes());
    }

    /// <summary>
    /// Connects again to the last room server and rejoins the room.
    /// </summary>
    public void ReconnectInRoom()
    {
        ConnectServer(m_strLastIP, m_nLastPort, (bool bConnected) =>
        {
            if (bConnected)
            {
                ReconnectRoom(true);
            }
            else
            {
                NoticeMgr.Instance().Notice(5008);
            }
        });
    }

    public void HeartBeat()
    {
        m_fHeartBeatSendTime = Time.realtimeSinceStartup;
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new room_heart_beat_c2s.Data().ToBytes());
    }

    /// <summary>
    /// Splits every ball of the main player that is heavy enough.
    /// </summary>
    public void RequestDivision()
    {
        MainRoomPlayer mrp = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (mrp == null)
            return;
        m_listSkillBalls.Clear();
        List<ushort> listBalls = mrp.GetPlayers();
        for (int i = 0; i < listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(listBalls[i]);
            skill_ball sb = rb != null ? rb.m_skillComponent.UseDivision() : null;
            if (sb != null)
                m_listSkillBalls.Add(sb);
        }
        if (m_listSkillBalls.Count > 0)
            LuaFramework.NetworkManager.Instance().SendRoomMsg(new split_ball_c2s.Data(m_listSkillBalls).ToBytes());
    }

    /// <summary>
    /// Every ball of the main player that is heavy enough spits a spore.
    /// </summary>
    public void RequestSpitSpore()
    {
        MainRoomPlayer mrp = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (mrp == null)
            return;
        m_listSpitBalls.Clear();
        List<ushort> listBalls = mrp.GetPlayers();
        for (int i = 0; i < listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(listBalls[i]);
            spit_ball sb = rb != null ? rb.m_skillComponent.UseSpitSpore() : null;
            if (sb != null)
                m_listSpitBalls.Add(sb);
        }
        if (m_listSpitBalls.Count > 0)
            LuaFramework.NetworkManager.Instance().SendRoomMsg(new spit_ball_c2s.Data(m_listSpitBalls).ToBytes());
    }

    public void UseSkillBlastEnemy(ushort ballID, Vector3 position, List<ushort> listTargets)
    {
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new blast_enemy_c2s.Data(ballID, new pos(position.x, position.y), listTargets).ToBytes());
    }

    public void UseSkillFireEnemy(ushort ballID, Vector3 position, List<ushort> listTargets)
    {
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new fire_enemy_c2s.Data(ballID, new pos(position.x, position.y), listTargets).ToBytes());
    }

    public void UseThunderSkillEnemy(ushort ballID, Vector3 position, List<ushort> listTargets)
    {
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new thunder_enemy_c2s.Data(ballID, new pos(position.x, position.y), listTargets).ToBytes());
    }

    public void RequestUseSkill(short skillID, sbyte state)
    {
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new use_skill_c2s.Data(skillID, state).ToBytes());
    }

    public void RequestFirework(int nFireworkID)
    {
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new firework_c2s.Data(nFireworkID).ToBytes());
    }

    public void RequestLeaveRoom()
    {
        LuaFramework.NetworkManager.Instance().SendRoomMsg(new leave_room_c2s.Data().ToBytes());
    }

    // ---- handlers ----

    /// <summary>
    /// The room replaces whatever was on the map: its players, each with clothes before skins (the
    /// vestment loads with the skins), then the balls, then the name.
    /// </summary>
    void OnJoinRoom(object data)
    {
        join_room_s2c.Data msg = (join_room_s2c.Data)data;
        // A room joined from the hall starts the match; leaving the hall clears the room first.
        if (GameStateMgr.Instance().CurrentGameState != eGameState.eGameState_Game)
        {
            GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Game);
        }
        ClearRoom();
        AccountInfoMgr.Instance().JoinRoomKey = msg.roomkey;
        // The watchdog runs while in the room; a rejoin keeps one delay callback.
        TestDelayMgr.Instance().ResetCallBack();
        TestDelayMgr.Instance().InitCallBack();
        TestDelayMgr.Instance().StartTest();

        for (int i = 0; i < msg.players.Count; ++i)
        {
            room_player p = msg.players[i];
            RoomPlayer rp = RoomPlayerMgr.Instance().CreateRoomPlayer(p.playerid);
            rp.FactionID = p.factionid;
            rp.ClothesID = p.clothesid;
            for (int j = 0; j < p.balls.Count; ++j)
            {
                CreateBall(rp, p.balls[j]);
            }
            rp.ListSkins = p.skins;
            rp.StrName = p.name;
            rp.Lifes = p.lifes;
        }

        MainRoomPlayer mrp = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (SceneMgr.Instance() != null)
        {
            SceneMgr.Instance().LoadScene();
            SceneMgr.Instance().SetTrackPlayer(mrp);
        }
        if (WaitPanel.Instance() != null)
        {
            WaitPanel.Instance().SetEnable(false);
        }
        GameLoadingPanel.Instance().SetEnable(false);
    }

    void CreateBall(RoomPlayer rp, ball b)
    {
        RoomBall rb = rp.CreateBall(b.ballid);
        rb.InitPosition(b.posx, b.posy);
        rb.SetWeight(b.weight);
        rb.m_nameComponent.Init();
        rb.m_nameComponent.SetRoomName(rp.StrName);
        rb.m_defaultSkinComponent.InitDefault();
        rb.m_vestmentComponent.InitVestment();
        rb.m_trailComponent.InitTrail();
        rb.m_haloComponent.InitHalo();
    }

    void OnRoomHeartBeat(object data)
    {
        TimeSynchronization.RoomDelay = Time.realtimeSinceStartup - m_fHeartBeatSendTime;
    }

    /// <summary>
    /// Known balls move and take their new weights; unknown ones are created for the player.
    /// </summary>
    void OnPlayerBalls(object data)
    {
        player_balls_s2c.Data msg = (player_balls_s2c.Data)data;
        RoomPlayer rp = RoomPlayerMgr.Instance().GetRoomPlayer(msg.playerid);
        if (rp == null)
            return;
        for (int i = 0; i < msg.balls.Count; ++i)
        {
            ball b = msg.balls[i];
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(b.ballid);
            if (rb == null)
            {
                CreateBall(rp, b);
            }
            else
            {
                rb.InitPosition(b.posx, b.posy);
                rb.SetWeight(b.weight);
            }
        }
    }

    void OnCreateElement(object data)
    {
        create_element_s2c.Data msg = (create_element_s2c.Data)data;
        for (int i = 0; i < msg.elementdata.Count; ++i)
        {
            ElementMgr.Instance().CreateElement(msg.elementdata[i]);
        }
    }

    /// <summary>
    /// Each eater takes its new weight; what it ate goes: a ball from its player, else a map element.
    /// </summary>
    void OnEatMoreBalls(object data)
    {
        eat_more_balls_s2c.Data msg = (eat_more_balls_s2c.Data)data;
        for (int i = 0; i < msg.balls.Count; ++i)
        {
            eatball_weight eat = msg.balls[i];
            RoomBall eater = RoomBallMgr.Instance().GetRoomBall(eat.eatballid);
            if (eater != null)
            {
                eater.SetWeight(eat.weight);
            }
            for (int j = 0; j < eat.targetballids.Count; ++j)
            {
                RemoveTarget(eat.targetballids[j]);
            }
        }
    }

    void RemoveTarget(ushort nID)
    {
        RoomBall rb = RoomBallMgr.Instance().GetRoomBall(nID);
        if (rb != null)
        {
            rb.RoomPlayer.DeleteBall(nID);
        }
        else
        {
            ElementMgr.Instance().DestroyElement(nID);
        }
    }

    /// <summary>
    /// The needle goes; the ball that hit it takes its new weight and the player gets the balls it
    /// burst into.
    /// </summary>
    void OnEatSkinNeedling(object data)
    {
        eat_skinneedling_s2c.Data msg = (eat_skinneedling_s2c.Data)data;
        ElementMgr.Instance().DestroyElement(msg.skinneedlingballid);
        RoomPlayer rp = RoomPlayerMgr.Instance().GetRoomPlayer(msg.playerid);
        if (rp == null)
            return;
        RoomBall hit = RoomBallMgr.Instance().GetRoomBall(msg.playballid);
        if (hit != null)
        {
            hit.SetWeight(msg.playballweight);
        }
        for (int i = 0; i < msg.createballs.Count; ++i)
        {
            if (RoomBallMgr.Instance().GetRoomBall(msg.createballs[i].ballid) == null)
            {
                CreateBall(rp, msg.createballs[i]);
            }
        }
    }

    void OnDelBallBuff(object data)
    {
        del_ballbuff_s2c.Data msg = (del_ballbuff_s2c.Data)data;
        for (int i = 0; i < msg.balls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(msg.balls[i]);
            if (rb != null)
            {
                rb.m_buffComponent.DelEffect(msg.effectid);
            }
        }
    }

    /// <summary>
    /// A claw flies from the ball to each ball hit, and is gone when it gets there.
    /// </summary>
    void OnSkillHit(object data)
    {
        skill_hit_s2c.Data msg = (skill_hit_s2c.Data)data;
        RoomBall caster = RoomBallMgr.Instance().GetRoomBall(msg.ballid);
        if (caster == null)
            return;
        for (int i = 0; i < msg.targetballs.Count; ++i)
        {
            RoomBall target = RoomBallMgr.Instance().GetRoomBall(msg.targetballs[i]);
            if (target == null)
                continue;
            SkillBody body = new GameObject("SkillBody").AddComponent<SkillBody>();
            body.InitPosition(caster.transform.position.x, caster.transform.position.y);
            body.Chase(target.transform.position.x, target.transform.position.y, 500);
            GameObject.Destroy(body.gameObject, 0.5f);
        }
    }

    void OnSkillHide(object data)
    {
        skill_hide_s2c.Data msg = (skill_hide_s2c.Data)data;
        SkillParsing.HidingState(msg.playerid, (byte)msg.skillid, (byte)msg.state, msg.hidingtime, msg.weaken, msg.speedoperate);
    }

    void OnSkillSpeed(object data)
    {
        skill_speed_s2c.Data msg = (skill_speed_s2c.Data)data;
        SkillParsing.SpeedAdd(msg.playerid, (byte)msg.skillid);
    }

    void OnFirework(object data)
    {
        firework_s2c.Data msg = (firework_s2c.Data)data;
        if (msg.playerid == AccountInfoMgr.Instance().PlayerID)
        {
            AccountInfoMgr.Instance().Gold = msg.gold;
        }
    }

    /// <summary>
    /// Another player leaving takes its balls with it; the local player leaving clears the room and
    /// closes the connection.
    /// </summary>
    void OnLeaveRoom(object data)
    {
        leave_room_s2c.Data msg = (leave_room_s2c.Data)data;
        if (msg.playerid != AccountInfoMgr.Instance().PlayerID)
        {
            RoomPlayerMgr.Instance().DeleteRoomPlayer(msg.playerid);
            return;
        }
        AccountInfoMgr.Instance().JoinRoomKey = string.Empty;
        DisConnectActive(7);
        // Leaving the match clears the room.
        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Hall);
    }

    /// <summary>
    /// The match is over: its results show until the panel closes.
    /// </summary>
    void OnGameResult(object data)
    {
        game_result_s2c.Data msg = (game_result_s2c.Data)data;
        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_End);
        EndPanel.Instance().SetResult(msg.results);
    }

    /// <summary>
    /// Players, balls, map elements, skin pools and the scene go.
    /// </summary>
    void ClearRoom()
    {
        RoomPlayerMgr.Instance().ClearAllPlayer();
        RoomBallMgr.Instance().ClearRoomBalls();
        SkinPoolMgr.Instance().ClearPool();
        SkinNeedlingMgr.Instance().ClearAll();
        SurpriseMgr.Instance().ClearAll();
        ElementMgr.Instance().ClearAll();
        SporeMgr.Instance().ClearAll();
        if (SceneMgr.Instance() != null)
        {
            SceneMgr.Instance().ClearScene();
        }
    }
}
