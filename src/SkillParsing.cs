/*
 * Applies skills received for a player to that player's balls. Both methods look up the skill
 * record and the room player and return silently if either is missing. They then walk the player's
 * ball IDs through RoomBallMgr, skipping IDs with no ball. SpeedAdd adds every effect of the skill
 * to each ball's buff component; HidingState sets the player's hide state and then lets each ball
 * play the skill.
 */
using System;
using System.Collections.Generic;

public class SkillParsing
{
    /// <summary>
    /// 解析加速技能
    /// </summary>
    /// <param name="playerID"></param>
    /// <param name="skillID"></param>
    public static void SpeedAdd(UInt64 playerID, Byte skillID)
    {
        Protoskill protoSkill = Singleton<ProtoManager>.instance.ProtoSkillMgrTable.get(skillID);
        if (protoSkill == null)
        {
            return;
        }
        RoomPlayer rp = RoomPlayerMgr.Instance().GetRoomPlayer(playerID);
        if (rp == null)
        {
            return;
        }
        List<ushort> listBalls = rp.GetPlayers();

        for (int i = 0; i < listBalls.Count; i++)
        {
            RoomBall roomBall = RoomBallMgr.Instance().GetRoomBall(listBalls[i]);
            if (roomBall == null)
            {
                continue;
            }
            //加速直接加就行，自己的球球也在这里面
            for (int j = 0; j < protoSkill.effectid.Count; j++)
            {
                // Effects are added per ball, so a player with 3 balls and a skill with 2 effects
                // gets 6 AddEffect calls.
                roomBall.m_buffComponent.AddEffect(protoSkill.effectid[j]);
            }
        }
    }

    /// <summary>
    /// 隐身解析技能
    /// </summary>
    /// <param name="playerID"></param>
    /// <param name="skillID"></param>
    public static void HidingState( UInt64 playerID, Byte skillID , Byte state , UInt32 hidingTime, float weaken, float speedOperate)
    {       
        Protoskill protoSkill = Singleton<ProtoManager>.instance.ProtoSkillMgrTable.get(skillID);
        if (protoSkill == null)
        {
            return;
        }
        RoomPlayer rp = RoomPlayerMgr.Instance().GetRoomPlayer(playerID);
        if (rp == null)
        {
            return;
        }
        // Any nonzero state means hidden; hidingTime arrives in milliseconds, so 2500 becomes 2.5
        // seconds. The player state is set before the balls play the skill.
        rp.SetHideState(state == 0 ? false : true, hidingTime/1000.0f, weaken, speedOperate);
        List<ushort> listBalls = rp.GetPlayers();
        for (int i = 0; i < listBalls.Count; i++)
        {
            RoomBall roomBall = RoomBallMgr.Instance().GetRoomBall(listBalls[i]);
            if (roomBall != null)
            {
                roomBall.UseHandUpSkill(skillID);
            }
        }
    }
} //SkillParsing
