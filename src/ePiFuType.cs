/// <summary>
/// The skin panel's tab; tabs 1 to 5 are the skin table's types (1 = tank).
/// </summary>
public enum ePiFuType
{
    ePiFuType_None = 0,
}
