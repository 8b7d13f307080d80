/*
 * Keeps a registry of room players keyed by 64-bit player ID, each on its own child GameObject of
 * this manager. CreateRoomPlayer picks the component type by comparing the ID first with the
 * account's player ID and then with the observed ID, and records a main player for either match.
 * Creating a player raises m_eventPlayerCreate. Each removal path calls ClearBall, destroys the
 * object and raises m_eventPlayerDestroy. The bulk removals also drop the main player reference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using msg_class;

/// <summary>
/// 房间玩家管理器
/// </summary>
public class RoomPlayerMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance() returns null until this component has awoken; a later Awake on
    /// another instance replaces it.
    /// </summary>
    private static RoomPlayerMgr m_instance;

    /// <summary>
    /// 房间玩家创建回调
    /// 目前用于飘条人名UI赋值
    /// 目前通过角色ID识别
    /// </summary>
    /// <param name="playerID">Player ID.</param>
    public delegate void EventPlayerCreate(UInt64 playerID);
    /// <summary>
    /// Invoked after the new player is in the dictionary, so a listener can already fetch it by ID
    /// with GetRoomPlayer.
    /// </summary>
    public EventPlayerCreate m_eventPlayerCreate;

    /// <summary>
    /// 房间玩家销毁回调
    /// 目前用于飘条人名UI制空
    /// 目前通过角色ID识别
    /// </summary>
    /// <param name="playerID">Player ID.</param>
    public delegate void EventPlayerDestroy( UInt64 playerID );
    /// <summary>
    /// Invoked after the player has left the dictionary in DeleteRoomPlayer, but before the
    /// dictionary is cleared in the two bulk removals.
    /// </summary>
    public EventPlayerDestroy m_eventPlayerDestroy;

    /// <summary>
    /// 房间主角
    /// </summary>
    private MainRoomPlayer m_mainRoomPlayer;
    public MainRoomPlayer GetMainRoomPlayer()
    {
        return m_mainRoomPlayer;
    }

    /// <summary>
    /// Keyed by player ID; each value lives on its own child GameObject of this manager.
    /// </summary>
    private Dictionary<UInt64, RoomPlayer> m_dicRoomPlayers = new Dictionary<UInt64, RoomPlayer>();

    public static RoomPlayerMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// 创建房间玩家
    /// </summary>
    /// <returns>The room player.</returns>
    /// <param name="playerID">Player I.</param>
    public RoomPlayer CreateRoomPlayer( UInt64 playerID )
    {
        // A repeated ID returns the existing player and raises no create event.
        if (m_dicRoomPlayers.ContainsKey( playerID ))
            return m_dicRoomPlayers[playerID];

        GameObject objPlayer = new GameObject();
        objPlayer.transform.SetParent( this.transform );
        objPlayer.transform.localPosition = Vector3.zero;
        objPlayer.transform.localScale = Vector3.one;
        objPlayer.transform.rotation = Quaternion.identity;

        // The account check runs before the observer check, so an ID matching both gets
        // RealMainPlayer; either special branch replaces any earlier main player reference.
        RoomPlayer rp = null;

        //主角
        if ( playerID == AccountInfoMgr.Instance().PlayerID )
        {
            rp = objPlayer.AddComponent<RealMainPlayer>();
            m_mainRoomPlayer = rp as MainRoomPlayer;
        }
        //观战者
        else if( playerID == ObserverMgr.Instance().ObservedID )
        {
            rp = objPlayer.AddComponent<ObserveredPlayer>();
            m_mainRoomPlayer = rp as MainRoomPlayer;
        }
        else
        {
            rp = objPlayer.AddComponent<RoomPlayer>();
        }

        // Set before Add because the dictionary key is read back from rp.PlayerID.
        rp.PlayerID = playerID;
        // A player already in the room was returned above, so the ID is new here.
        m_dicRoomPlayers.Add( rp.PlayerID , rp );

        if (m_eventPlayerCreate != null)
        {
            m_eventPlayerCreate(playerID);
        }

        return rp;
    }

    /// <summary>
    /// 获取房间角色
    /// </summary>
    /// <returns>The room player.</returns>
    /// <param name="playerID">Player I.</param>
    public RoomPlayer GetRoomPlayer( UInt64 playerID )
    {
        if ( m_dicRoomPlayers.ContainsKey( playerID ) )
            return m_dicRoomPlayers[playerID];
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy; deleting players while a caller iterates it makes
    /// that enumeration throw.
    /// </summary>
    public Dictionary<UInt64 , RoomPlayer> GetAllRoomPlayer()
    {
        return m_dicRoomPlayers;
    }

    /// <summary>
    /// 删除房间玩家
    /// </summary>
    /// <param name="playerID">Player I.</param>
    public void DeleteRoomPlayer( UInt64 playerID )
    {
        // The main reference is cleared even when the ID is not in the dictionary.
        if (m_mainRoomPlayer != null && m_mainRoomPlayer.PlayerID == playerID)
        {
            m_mainRoomPlayer = null;
        }

        if (m_dicRoomPlayers.ContainsKey( playerID ))
        {
            // ClearBall runs before Destroy; Unity defers destruction to the end of the frame, so
            // the component is still usable during this call.
            m_dicRoomPlayers[playerID].ClearBall();
            GameObject.Destroy( m_dicRoomPlayers[playerID].gameObject );
            m_dicRoomPlayers.Remove( playerID );

            if (m_eventPlayerDestroy != null)
            {
                m_eventPlayerDestroy(playerID);
            }
        }
    }

    /// <summary>
    /// 删除所有玩家
    /// </summary>
    public void DeleteRoomPlayerAll()
    {
        // No entry is removed inside the loop, because changing a Dictionary during foreach
        // throws; for the same reason a destroy listener must not add or delete players here.
        foreach ( KeyValuePair<UInt64 , RoomPlayer> pair in m_dicRoomPlayers )
        {
            UInt64 playerID = pair.Key;
            if ( m_dicRoomPlayers.ContainsKey( playerID ) )
            {
                m_dicRoomPlayers[playerID].ClearBall();
                GameObject.Destroy( m_dicRoomPlayers[playerID].gameObject );

                if (m_eventPlayerDestroy != null)
                {
                    m_eventPlayerDestroy(playerID);
                }
            }
        }
        // Everything is dropped at once after the loop, and the main reference goes too, so a
        // later CreateRoomPlayer starts with no main player.
        m_dicRoomPlayers.Clear();

        m_mainRoomPlayer = null;
    }

    /// <summary>
    /// 清除房间所有玩家
    /// 主要在退出登录或者退出游戏的时候调用
    /// </summary>
    public void ClearAllPlayer()
    {
        // As DeleteRoomPlayer, both bulk clears raise m_eventPlayerDestroy for each player, so
        // name-bar listeners are told about these removals.
        foreach ( KeyValuePair< UInt64 , RoomPlayer> pair in m_dicRoomPlayers )
        {
            pair.Value.ClearBall();
            GameObject.Destroy( pair.Value.gameObject );

            if (m_eventPlayerDestroy != null)
            {
                m_eventPlayerDestroy(pair.Key);
            }
        }
        m_dicRoomPlayers.Clear();

        m_mainRoomPlayer = null;
    }
}
