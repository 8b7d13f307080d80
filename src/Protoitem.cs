/// <summary>
/// A row of the item table. time_limit 1 marks a limited-time item; quality is 0 to 3.
/// </summary>
public class Protoitem
{
    public string name;
    public int time_limit;
    public string icon;
    public byte quality;
}
