/// <summary>
/// State of a seven-day reward: its day not come, missed, taken, or takeable today.
/// </summary>
public enum eSevenLandState
{
    eSevenLandState_not,
    eSevenLandState_pass,
    eSevenLandState_already,
    eSevenLandState_can,
}
