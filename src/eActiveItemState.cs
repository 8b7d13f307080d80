/// <summary>
/// State of a reward: can be taken, not reached, already taken, or missed and takeable later.
/// </summary>
public enum eActiveItemState
{
    eActiveItemState_can,
    eActiveItemState_not,
    eActiveItemState_already,
    eActiveItemState_pass,
}
