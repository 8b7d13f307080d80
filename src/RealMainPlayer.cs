/// <summary>
/// The player that this client controls.
/// </summary>
public class RealMainPlayer : MainRoomPlayer
{
}
