/// <summary>
/// The player being watched by an observer.
/// </summary>
public class ObserveredPlayer : MainRoomPlayer
{
}
