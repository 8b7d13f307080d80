/// <summary>
/// Skin kinds as the protocol numbers them; the same numbers as eSkinType.
/// </summary>
public enum skin_type
{
    skin_spore = eSkinType.eSkinType_Spore,
}
