using UnityEngine;

/// <summary>
/// A ball of the local player: each frame it heads for the player's aim point.
/// </summary>
public class MainRoomBall : RoomBall
{
    /// <summary>
    /// Called by RoomBallMgr every frame. Without an aim the ball stands; the speed falls with the
    /// ball's size and follows the player's hide-skill speed factor; the ball stays on the map.
    /// </summary>
    public void Move()
    {
        MainRoomPlayer mrp = RoomPlayer as MainRoomPlayer;
        if (mrp == null || mrp.ForceDir == Vector2.zero)
        {
            return;
        }

        Vector2 dir = mrp.GetTargetPosition() - (Vector2)transform.position;
        if (dir.magnitude <= 0.1f)
        {
            return;
        }
        m_v2CurrentForceDir = dir.normalized;

        float fSpeed = GameDefine.BALL_SPEED / Diameter * mrp.m_fHideSpeedOperate;
        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x + m_v2CurrentForceDir.x * fSpeed * Time.deltaTime, 0, GameDefine.SCENE_WIDTH);
        pos.y = Mathf.Clamp(pos.y + m_v2CurrentForceDir.y * fSpeed * Time.deltaTime, 0, GameDefine.SCENE_HEIGHT);
        transform.position = pos;
    }
}
