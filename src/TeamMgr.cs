/*
 * Keeps two separate pictures of teams. The lobby team (m_myTeam) is built by CreateTeam,
 * HasJoinTeam and the other-player join and leave calls, with slot indices where index 0 is the
 * leader. The in-room map m_dicRoomTeam groups room players by team ID and raises add and remove
 * events only for the local player's team. DoJoinGameWithTeam resets the room map, records that
 * team ID, connects, and sends the join request from the connection callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviterInfo
{
    public ulong uTeamID = 0;
    public ulong uPlayerID = 0;
    public ushort uHeadIcon = 0;
    public ushort uSex = 0;
    public string strAccountName;
    public ushort uGrade = 0;
    public ushort uStar = 0;
    public ushort uFriendstate = 0;
}

public class TeamPlayerInfo
{
    public ulong uPlayerID = 0;
    public ushort uHeadIcon = 0;
    public ushort uSex = 0;
    public ushort uTeamIndex = 0; //0-4
    public string strAccountName;
    public string strRoomName;
}
public class TeamInfo
{
    public ulong uTeamID = 0;
    public string strTeamName;
    /// <summary>
    /// Keyed by player ID; uTeamIndex inside each entry is that member's slot.
    /// </summary>
    public Dictionary<ulong, TeamPlayerInfo> dicPlayerInfo = new Dictionary<ulong, TeamPlayerInfo>();
}

public class TeamMgr
{
    static TeamMgr m_instance = null;

    TeamInfo m_myTeam = null;
    InviterInfo m_inviter = null;
    int m_friendState = 0;
    /// <summary>
    /// Team ID of the room team shown to the local player; 0 means unknown, and no add events fire
    /// while it is 0.
    /// </summary>
    ulong m_uMainRoomTeamID = 0;

    public delegate void EventTeamInfoChange(TeamInfo tInfo);
    public delegate void EventTeamPlayerLeave(ushort uIndex);
    public delegate void EventAddRoomTeamPlayer(ulong uPlayerID,bool bSelf);
    public delegate void EventDelRoomTeamPlayer(ulong uPlayerID);

    public EventTeamInfoChange m_eventTeamInfoChange;
    public EventTeamPlayerLeave m_eventPlayerLeave;

    public EventAddRoomTeamPlayer m_eventAddRoomTeamPlayer;
    public EventDelRoomTeamPlayer m_eventDelRoomTeamPlayer;

    /// <summary>
    /// Maps a room team ID to its member player IDs; it is filled as room players are announced and
    /// emptied by ClearRoomTeam.
    /// </summary>
    Dictionary<ulong, List<ulong>> m_dicRoomTeam = new Dictionary<ulong, List<ulong>>();
    public static TeamMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new TeamMgr();
            m_instance.Awake();
        }

        return m_instance;
    }

    private void Awake()
    {
        Init();
    }

    public void AddRoomTeamPlayer(ulong uTeamID,ulong uPlayerID)
    {
        // In faction mode the passed team ID is ignored and replaced by the player's faction, so
        // players group by faction instead.
        if(GameDefine.PointerFaction)
        {
            RoomPlayer p = RoomPlayerMgr.Instance().GetRoomPlayer(uPlayerID);
            uTeamID = p.FactionID;
        }

        if (m_dicRoomTeam.ContainsKey(uTeamID))
        {
            m_dicRoomTeam[uTeamID].Add(uPlayerID);
        }
        else
        {
            m_dicRoomTeam.Add(uTeamID, new List<ulong>());
            m_dicRoomTeam[uTeamID].Add(uPlayerID);
        }

        // Players joining other teams are recorded silently; only members of the local player's
        // team reach listeners, always with bSelf false.
        if (m_uMainRoomTeamID != 0 && uTeamID == m_uMainRoomTeamID)
        {
            if(m_eventAddRoomTeamPlayer!=null)
                m_eventAddRoomTeamPlayer(uPlayerID,false);
        }
    }
    public void DelRoomPlayer(ulong uPlayerID)
    {
        bool bFind = false;
        // Every list is searched, so a player listed under several teams is removed from all of
        // them, while the event fires once.
        foreach (var kv in m_dicRoomTeam)
        {
            if(kv.Value.Contains(uPlayerID))
            {
                bFind = true;
                kv.Value.Remove(uPlayerID);
            }
        }

        if(bFind)
        {
            if (m_eventDelRoomTeamPlayer != null)
                m_eventDelRoomTeamPlayer(uPlayerID);
        }
    }
    public void FindMyRoomTeam()
    {
        // The break exits only the inner loop, so if the main player appears in several teams, the
        // last one enumerated wins.
        foreach (var kv in m_dicRoomTeam)
        {
            foreach (var uMemberID in kv.Value)
            {
                if (uMemberID == RoomPlayerMgr.Instance().GetMainRoomPlayer().PlayerID)
                {
                    m_uMainRoomTeamID = kv.Key;
                    break;
                }
            }
        }

        // While observing, the observed player stands in as self, so the self event and the skip
        // below use that ID.
        ulong uPlayerID = AccountInfoMgr.Instance().PlayerID;
        if (ObserverMgr.Instance().InObserver)
		    uPlayerID = ObserverMgr.Instance().ObservedID;

        if (m_uMainRoomTeamID != 0 && m_dicRoomTeam.ContainsKey(m_uMainRoomTeamID))
        {
            // Self is reported first with bSelf true, then each other member with false: members
            // {7, 9, 12} with self 9 give (9,true), (7,false), (12,false).
            if(m_eventAddRoomTeamPlayer!=null)
                m_eventAddRoomTeamPlayer(uPlayerID,true );

            foreach (var uMemberID in m_dicRoomTeam[m_uMainRoomTeamID])
            {
                if (uMemberID != uPlayerID)
                {
                    if (m_eventAddRoomTeamPlayer != null)
                        m_eventAddRoomTeamPlayer(uMemberID,false);
                }
            }
        }
    }
    public void ClearRoomTeam()
    {
        // Resetting the main team ID to 0 stops AddRoomTeamPlayer raising events until a new ID is
        // set.
        m_uMainRoomTeamID = 0;
       
        foreach(var kv in m_dicRoomTeam)
        {
            kv.Value.Clear();
        }
        m_dicRoomTeam.Clear();
    }

    public void Init()
    {
        m_myTeam = new TeamInfo();
        m_myTeam.uTeamID = 0;
        m_myTeam.dicPlayerInfo.Clear();
    }
   
    public void SetTeamID(ulong uID)
    {
        m_myTeam.uTeamID = uID;
    }
    public void InitData(TeamInfo info)
    {
        // The passed object becomes the team itself, not a copy, so later edits by this class
        // change the caller's instance.
        m_myTeam = info;
        OrganizePanel.Instance().SetEnable(true);
    }
    public void Reset()
    {
        m_myTeam.uTeamID = 0;
        m_myTeam.dicPlayerInfo.Clear();
    }
    public ulong GetTeamID()
    {
        return m_myTeam.uTeamID;
    }
    public int GetTeamMemberCount(ulong uID)
    {
        if (m_myTeam.uTeamID == uID)
        {
            return m_myTeam.dicPlayerInfo.Count;
        }
        return 0;
    }
    public TeamInfo GetTeamInfo()
    {
        return m_myTeam;
    }
    public bool IsTeamLeader(ulong uPlayerID)
    {
        if (m_myTeam.dicPlayerInfo.ContainsKey(uPlayerID))
            return m_myTeam.dicPlayerInfo[uPlayerID].uTeamIndex == 0;

        return false;
    }
    ushort GetSlot()
    {
        // Marks taken slots in a 0..TeamMemberNum-1 table; indices outside that range are ignored.
        ushort[] arraySlotUsed = new ushort[GameDefine.TeamMemberNum];
		for(int i=0;i<GameDefine.TeamMemberNum;++i)
		    arraySlotUsed[i] = 0;

        foreach(var kv in m_myTeam.dicPlayerInfo)
        {
            if (kv.Value.uTeamIndex < arraySlotUsed.Length)
                arraySlotUsed[kv.Value.uTeamIndex] = 1;
        }

        // Returns the lowest free slot: with five slots and members at 0, 1 and 3 it returns 2. A
        // full team also yields 0, the leader's index.
        for (ushort i = 0; i < arraySlotUsed.Length;++i )
        {
            if (arraySlotUsed[i] == 0)
                return i;
        }

        return 0;
    }
    public void CreateTeam()
    {
        // The creator's player ID doubles as the team ID, and the creator takes slot 0, the leader
        // slot.
        m_myTeam.uTeamID = AccountInfoMgr.Instance().PlayerID;
        m_myTeam.dicPlayerInfo.Clear();

        TeamPlayerInfo info = new TeamPlayerInfo();
        info.uSex = (ushort)AccountInfoMgr.Instance().m_attr.sSex;
        info.strAccountName = AccountInfoMgr.Instance().Name;
        info.uPlayerID = AccountInfoMgr.Instance().PlayerID;
        info.uHeadIcon = (ushort)AccountInfoMgr.Instance().m_attr.sHeadIconID;
        info.uTeamIndex = 0;
        info.strRoomName = AccountInfoMgr.Instance().RoomName;
        m_myTeam.strTeamName = info.strAccountName;
        m_myTeam.dicPlayerInfo.Add(info.uPlayerID, info);
        if (m_eventTeamInfoChange != null)
        {
            m_eventTeamInfoChange(m_myTeam);
        }
    }
    public void DissolutionTeam(ulong uID,ushort uIsNotice)
    {
        // Only the team currently held is dissolved; a notice shows only when uIsNotice is 1.
        if (m_myTeam.uTeamID == uID)
        {
            Reset();
            if(uIsNotice==1)
                NoticeMgr.Instance().Notice(5013);
            OrganizePanel.Instance().SetEnable(false);
        }
    }
    public void HasJoinTeam(TeamInfo tinfo, ushort uIndex)
    {
        m_myTeam = tinfo;

        TeamPlayerInfo info = new TeamPlayerInfo();
        info.uSex = (ushort)AccountInfoMgr.Instance().m_attr.sSex;
        info.strAccountName = AccountInfoMgr.Instance().Name;
        info.uPlayerID = AccountInfoMgr.Instance().PlayerID;
        info.uHeadIcon = (ushort)AccountInfoMgr.Instance().m_attr.sHeadIconID;
        info.uTeamIndex = uIndex;
        info.strRoomName = AccountInfoMgr.Instance().RoomName;
        // Adds the local player into the received team at the given slot; Dictionary.Add throws if
        // that player ID is already in tinfo.
        m_myTeam.dicPlayerInfo.Add(info.uPlayerID, info);
        OrganizePanel.Instance().SetEnable(true);
    }
    
    public void OtherLeaveMyTeam(ulong uPlayerID)
    {
        if (m_myTeam.dicPlayerInfo.ContainsKey(uPlayerID))
        {
            TeamPlayerInfo info = m_myTeam.dicPlayerInfo[uPlayerID];
            // The event gets the leaving member's slot before the entry is removed, so lookups
            // inside handlers still find the member.
            if (m_eventPlayerLeave != null)
            {
                m_eventPlayerLeave(info.uTeamIndex);
            }
            m_myTeam.dicPlayerInfo.Remove(uPlayerID);
      
        }
    }
    public void OtherJoinMyTeam(TeamPlayerInfo info)
    {
        if (m_myTeam.dicPlayerInfo.ContainsKey(info.uPlayerID))
        {
            Debug.LogError("player" + info.uPlayerID + "is already in my team");
        }
        else
        {
            // The incoming slot index is overwritten with the lowest free slot from GetSlot.
            info.uTeamIndex = GetSlot();
            m_myTeam.dicPlayerInfo.Add(info.uPlayerID, info);
            if (m_eventTeamInfoChange != null)
            {
                m_eventTeamInfoChange(m_myTeam);
            }
        }
    }
    public bool IsMyTeamMember(ulong uPlayerID)
    {
        return m_myTeam.dicPlayerInfo.ContainsKey(uPlayerID);
    }
    public void RefreshTeamInfo(TeamInfo tInfo)
    {
        m_myTeam = tInfo;
        
        if (m_eventTeamInfoChange != null)
        {
            m_eventTeamInfoChange(m_myTeam);
        }
    }

    void OnFollowJoinConnected(bool bConnect)
    {
        // On a failed connection the client returns to the hall, restores the lobby panels and
        // shows notice 5008; no join request is sent.
        if (!bConnect)
        {
            GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Hall);
            GameLoadingPanel.Instance().SetEnable(false);
            MainPanel.Instance().SetEnable(true);
            OrganizePanel.Instance().SetEnable(true);
            Debug.LogError("Follow join room connect but not ok");
            NoticeMgr.Instance().Notice(5008);
            return;
        }
        // Uses the room key that DoJoinGameWithTeam stored before connecting.
        ServerMsgMgr.Instance().TeamFollowJoinRoom(AccountInfoMgr.Instance().JoinRoomKey);
    }
    public void DoJoinGameWithTeam(string strIP, uint uPort, string strRoomKey, byte uRoomType, ulong uTeamID)
    {
        AccountInfoMgr.Instance().RoomType = uRoomType;
        // Clearing also zeroes m_uMainRoomTeamID, so it has to be set again right after.
        ClearRoomTeam();
        m_uMainRoomTeamID = uTeamID;

        AccountInfoMgr.Instance().JoinRoomKey = strRoomKey;

        if (NetManager.Instance().OnLineState == EOnLineState.eOnLineState_OnLine)
        {
            ServerMsgMgr.Instance().DisConnectActive(8);
        }
        // Connecting is asynchronous; the game state and loading panel switch right away, and
        // OnFollowJoinConnected reverts them if the connection fails.
        ServerMsgMgr.Instance().ConnectServer(strIP, (int)uPort, this.OnFollowJoinConnected);
        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Game);
        GameLoadingPanel.Instance().SetEnable(true);
        OrganizePanel.Instance().SetEnable(false);
    }
    public void RequestLeaveTeam()
    {
        ServerMsgMgr.Instance().RequestLeaveTeam();
    }
    
    public void BeAskedToLeave()
    {
        NoticeMgr.Instance().Notice(5014);
        Reset();
        OrganizePanel.Instance().SetEnable(false);
    }
    public void ReceiveInviter(InviterInfo info)
    {
        m_inviter = info;
        NoticeMgr.Instance().NoticeInvite(info);
    }
    public InviterInfo GetInviterInfo()
    {
        return m_inviter;
    }
    public void ResetInviter()
    {
        m_inviter = null;
    }
}
