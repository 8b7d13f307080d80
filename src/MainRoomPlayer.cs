using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player the screen follows: the local player, or the one being watched. It aims its balls and
/// uses the clothes skill.
/// </summary>
public class MainRoomPlayer : RoomPlayer
{
    private Vector2 m_v2ForceDir = Vector2.zero;
    private bool m_bSwitchSkillOpen = false;

    /// <summary>
    /// The aim, a unit direction (zero: standing).
    /// </summary>
    public Vector2 ForceDir
    {
        get { return m_v2ForceDir; }
        set { m_v2ForceDir = value; }
    }

    public bool SwitchSkillOpen
    {
        get { return m_bSwitchSkillOpen; }
    }

    /// <summary>
    /// The point the balls head for: ahead of the centre along the aim.
    /// </summary>
    public Vector2 GetTargetPosition()
    {
        return Center + m_v2ForceDir * GameDefine.SKILLBODY_FLY_DISTANCE;
    }

    /// <summary>
    /// A self skill goes to the server; an area skill is aimed by every ball at the balls around it.
    /// </summary>
    public void UseVestmentSkill()
    {
        if (Skill == null)
        {
            return;
        }
        m_bSwitchSkillOpen = true;

        if (Skill.targettpe == GameDefine.SKILLTARGET_SELF)
        {
            ServerMsgMgr.Instance().RequestUseSkill((short)Skill.id, 1);
            return;
        }

        List<ushort> listBalls = GetPlayers();
        for (int i = 0; i < listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(listBalls[i]);
            if (rb == null)
            {
                continue;
            }
            if (Skill.targettpe == GameDefine.SKILLTARGET_BLAST)
            {
                rb.m_skillComponent.UseBlastSkill();
            }
            else if (Skill.targettpe == GameDefine.SKILLTARGET_FIRE)
            {
                rb.m_skillComponent.UseFireSkill();
            }
            else if (Skill.targettpe == GameDefine.SKILLTARGET_THUNDER)
            {
                rb.m_skillComponent.UseThunderSkill();
            }
        }
    }

    public void CloseVestmentSkill()
    {
        m_bSwitchSkillOpen = false;
        if (Skill != null && Skill.targettpe == GameDefine.SKILLTARGET_SELF)
        {
            ServerMsgMgr.Instance().RequestUseSkill((short)Skill.id, 0);
        }
    }
}
