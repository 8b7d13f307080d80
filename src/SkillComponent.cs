/*
 * Builds the requests for a ball's active skills. UseDivision and UseSpitSpore return reused
 * message objects aimed from the ball toward the main player's target point. They return null when
 * the ball's weight is under the threshold. The blast, fire and thunder methods each pick enemy
 * balls within reach and send the list through ServerMsgMgr. All of them read m_roomBall, and the
 * two aimed methods cast its owner to MainRoomPlayer, so they work only for balls of the main
 * player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using msg_class;

public class SkillComponent : MonoBehaviour
{ 
    private msg_class.pos m_pos = new msg_class.pos();
    private skill_ball m_skillBall = new skill_ball();
    private spit_ball m_spitBall = new spit_ball();
    /// <summary>
    /// Cleared and refilled by each area skill; the same list instance is passed to ServerMsgMgr on
    /// every call.
    /// </summary>
    private List<UInt16> listBalls = new List<UInt16>();

    private bool m_bCanUseClothesSkill = false;
    public bool CanUse{
        get{
            return m_bCanUseClothesSkill;
        }
        set{
            m_bCanUseClothesSkill = value;
        }
    }

    /// <summary>
    /// The ball every method here reads; it must be assigned before any Use call.
    /// </summary>
    public RoomBall m_roomBall;

    public void Initialize()
    {
        m_bCanUseClothesSkill = false;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public skill_ball UseDivision()
    {
        if ( m_roomBall.GetWeight() < GameDefine.SPLIT_WEIGHT )
        { 
            //防外挂验证
            return null;
        }

        m_skillBall.ballid = m_roomBall.BallID;
		// Diameter of a ball with half the weight, the size of each half after the split.
		float diameter = GameDefine.ComputeDiameter( m_roomBall.GetWeight() / 2 );
        Vector2 dir = ( (MainRoomPlayer)m_roomBall.RoomPlayer ).GetTargetPosition() - (Vector2)m_roomBall.transform.position;
        // When the target point is within 0.1 of the ball center the direction is too short to
        // use, so the player's force direction is used instead.
        if (dir.magnitude <= 0.1f)
        {
            dir = ( (MainRoomPlayer)m_roomBall.RoomPlayer).ForceDir;
        }
		// The new half is placed one half-weight diameter plus DIVISION_DISTANCE ahead; a ball at
		// x 10 with direction (1,0), diameter 2 and distance 1 gives posx 13, then clamped to
		// [0.1, SCENE_WIDTH].
		m_pos.posx = m_roomBall.transform.position.x + dir.normalized.x * ( diameter + GameDefine.DIVISION_DISTANCE );
		m_pos.posx = Mathf.Clamp( m_pos.posx , 0.1f , GameDefine.SCENE_WIDTH );
		m_pos.posy = m_roomBall.transform.position.y + dir.normalized.y * ( diameter + GameDefine.DIVISION_DISTANCE );
		m_pos.posy = Mathf.Clamp( m_pos.posy , 0.1f , GameDefine.SCENE_HEIGHT );
        // m_skillBall, m_pos and m_spitBall are reused fields, so each call overwrites the object
        // returned by the previous one.
        m_skillBall.targetballpos.Clear();
        m_skillBall.targetballpos.Add( m_pos );
        return m_skillBall;
    }
    public spit_ball UseSpitSpore()
    {
        if ( m_roomBall.GetWeight() < GameDefine.SPIT_WEIGHT )
        { 
            //防外挂验证
            return null;
        }
        m_spitBall.ballid = m_roomBall.BallID;
        m_spitBall.ballpos.posx = m_roomBall.transform.position.x;
        m_spitBall.ballpos.posy = m_roomBall.transform.position.y;
        Vector2 dir = ( (MainRoomPlayer)m_roomBall.RoomPlayer).GetTargetPosition() - (Vector2)m_roomBall.transform.position;
        if (dir.magnitude <= 0.1f)
        {
            dir = ( (MainRoomPlayer)m_roomBall.RoomPlayer).ForceDir;
        }
        // The target field carries a unit direction, not a position.
        m_spitBall.targetballpos.posx = dir.normalized.x;
        m_spitBall.targetballpos.posy = dir.normalized.y;

        m_spitBall.feedballid = 0;

        return m_spitBall;
    }
    /// <summary>
    /// 爆破技能
    /// </summary>
    public void UseBlastSkill()
    {
        // Falls back to the default reach when the player has no skill record.
        float fRadius = GameDefine.SKILLBODY_FLY_DISTANCE;
        Protoskill skill = m_roomBall.RoomPlayer.Skill;
        if (skill != null)
        {
            fRadius = skill.targetarea;
        }
        listBalls.Clear();
        Dictionary<UInt16, RoomBall> dicBalls = RoomBallMgr.Instance().GetAllRoomBall();
        foreach (KeyValuePair<UInt16 , RoomBall>  pair in dicBalls)
        {
            //不是自己的球球才计算距离
            if (pair.Value.RoomPlayer.PlayerID == m_roomBall.RoomPlayer.PlayerID)
                continue;

            //计算距离的圆心距和半径和
            float distance = Vector2.Distance( m_roomBall.transform.position , pair.Value.transform.position );
            // An enemy counts when its circle comes within fRadius of this ball's circle: radius 3
            // with diameters 2 and 4 gives a threshold of 3 + 1 + 2 = 6. Vector2.Distance ignores
            // z.
            if ( distance < ( fRadius + m_roomBall.Diameter / 2 + pair.Value.Diameter / 2) )
            {
                listBalls.Add( pair.Key );
            }
        }
        
        ServerMsgMgr.Instance().UseSkillBlastEnemy( m_roomBall.BallID , m_roomBall.transform.position , listBalls );
    }

    /// <summary>
    /// 火焰技能
    /// </summary>
    public void UseFireSkill()
    {
        // Same selection as UseBlastSkill; only the server call differs.
        float fRadius = GameDefine.SKILLBODY_FLY_DISTANCE;
        Protoskill skill = m_roomBall.RoomPlayer.Skill;
        if (skill != null)
        {
            fRadius = skill.targetarea;
        }
        listBalls.Clear();
        Dictionary<UInt16, RoomBall> dicBalls = RoomBallMgr.Instance().GetAllRoomBall();
        foreach (KeyValuePair<UInt16, RoomBall> pair in dicBalls)
        {
            //不是自己的球球才计算距离
            if (pair.Value.RoomPlayer.PlayerID == m_roomBall.RoomPlayer.PlayerID)
                continue;

            //计算距离的圆心距和半径和
            float distance = Vector2.Distance(m_roomBall.transform.position, pair.Value.transform.position);
            if (distance < (fRadius + m_roomBall.Diameter / 2 + pair.Value.Diameter / 2))
            {
                listBalls.Add(pair.Key);
            }
        }

        ServerMsgMgr.Instance().UseSkillFireEnemy(m_roomBall.BallID, m_roomBall.transform.position, listBalls);
    }

    /// <summary>
    /// 闪电技能
    /// </summary>
    public void UseThunderSkill()
    {
        // Same selection as the blast and fire skills, sent through the thunder call.
        float fRadius = GameDefine.SKILLBODY_FLY_DISTANCE;
        Protoskill skill = m_roomBall.RoomPlayer.Skill;
        if (skill != null)
        {
            fRadius = skill.targetarea;
        }
        listBalls.Clear();
        Dictionary<UInt16, RoomBall> dicBalls = RoomBallMgr.Instance().GetAllRoomBall();
        foreach (KeyValuePair<UInt16, RoomBall> pair in dicBalls)
        {
            //不是自己的球球才计算距离
            if (pair.Value.RoomPlayer.PlayerID == m_roomBall.RoomPlayer.PlayerID)
                continue;

            //计算距离的圆心距和半径和
            float distance = Vector2.Distance(m_roomBall.transform.position, pair.Value.transform.position);
            if (distance < (fRadius + m_roomBall.Diameter / 2 + pair.Value.Diameter / 2))
            {
                listBalls.Add(pair.Key);
            }
        }

        ServerMsgMgr.Instance().UseThunderSkillEnemy(m_roomBall.BallID, m_roomBall.transform.position, listBalls);
    }
} //SkillComponent
