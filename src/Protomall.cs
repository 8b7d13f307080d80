/// <summary>
/// A row of the mall table, keyed by mall id: the item it sells, and whether it is on a time limit,
/// a discount or out of print (1) or not (0).
/// </summary>
public class Protomall
{
    public int itemid;
    public int timelimit;
    public int discount;
    public int outprint;
}
