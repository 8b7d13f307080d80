/// <summary>
/// An honour of a player: the season match, and the grade and stars reached in it.
/// </summary>
public class HornoData
{
    public uint uMatchID;
    public uint uGradeID;
    public uint uStar;
}
