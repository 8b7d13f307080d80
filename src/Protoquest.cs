/// <summary>
/// A row of the daily quest table: its condition and the activity points it gives.
/// </summary>
public class Protoquest
{
    public int id;
    public int condition;
    public int activevalue;
}
