/// <summary>
/// Kinds of badge that FocusMgr shows.
/// </summary>
public enum FocusType
{
    eFocusType_RedDot,
    eFocusType_LimitBuy,
    eFocusType_Discount,
    eFocusType_Effect,
}
