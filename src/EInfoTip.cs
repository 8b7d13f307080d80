/// <summary>
/// The explanations TipPanel shows.
/// </summary>
public enum EInfoTip
{
    GoodGift,
}
