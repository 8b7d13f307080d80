/// <summary>
/// Groups of timers, so a whole group can be dropped when its screen ends.
/// </summary>
public enum eTimerType
{
    eTimerType_Normal,
    eTimerType_InHall,
    eTimerType_InRoom,
}
