/// <summary>
/// A row of the grade table: the grade badge's asset name and how many stars the grade has.
/// </summary>
public class Protograde
{
    public string icon;
    public int starnum;
}
