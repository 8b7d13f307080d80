/// <summary>
/// A row of the head icon table: the icon's asset name.
/// </summary>
public class Protoheadicon
{
    public string sprite;
}
