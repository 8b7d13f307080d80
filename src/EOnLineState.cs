/// <summary>
/// Whether the room connection is up.
/// </summary>
public enum EOnLineState
{
    eOnLineState_Disconnect,
    eOnLineState_OnLine,
}
