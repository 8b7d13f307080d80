/// <summary>
/// Item qualities, as Protoitem.quality holds them.
/// </summary>
public enum eColor
{
    PURPLE = 2,
    BRILLIANT = 3,
}
