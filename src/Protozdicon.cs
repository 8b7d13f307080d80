/// <summary>
/// A row of the team icon table: the icon asset of a team's icon id.
/// </summary>
public class Protozdicon
{
    public string icon;
}
