/// <summary>
/// Kinds of skin (Protoskin.type).
/// </summary>
public enum eSkinType
{
    eSkinType_BaseImage = 1,
    eSkinType_Halo = 2,
    eSkinType_Trail = 3,
    eSkinType_Spore = 4,
}
