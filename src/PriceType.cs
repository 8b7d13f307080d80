/// <summary>
/// Currencies, numbered as the price icons (image index costType - 1).
/// </summary>
public enum PriceType
{
    PriceType_Money = 1,
    PriceType_Gold = 2,
    PriceType_Token = 3,
}
