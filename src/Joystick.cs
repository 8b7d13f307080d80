using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The joystick of the match: a drag aims the main player's balls from where the touch went down to
/// where it is; the aim stays when the touch lifts.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler
{
    public void OnDrag(PointerEventData eventData)
    {
        MainRoomPlayer mainPlayer = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        Vector2 dir = eventData.position - eventData.pressPosition;
        if (mainPlayer != null && dir != Vector2.zero)
        {
            mainPlayer.ForceDir = dir.normalized;
        }
    }
}
