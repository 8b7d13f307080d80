/// <summary>
/// A row of the item table. time_limit 1 marks a limited-time item; quality is 0 to 3.
/// </summary>
public class Protoitem
{
    public string name;
    public int time_limit;
    public string icon;
    public byte quality;
    // The item's kind (1 = skin), and for a fragment how many of it make one piece of that kind.
    public int type;
    public int synthesisnum;
}
