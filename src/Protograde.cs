/// <summary>
/// A row of the grade table: the grade badge's asset name.
/// </summary>
public class Protograde
{
    public string icon;
}
