using System.Collections.Generic;

/// <summary>
/// A row of the activity reward table: the points it needs, its text, box icon and items.
/// </summary>
public class Protoactive_reward
{
    public int id;
    public string gossip;
    public int activevlue;
    public string gifticon;
    public List<int> itemids;
    public List<int> itemnums;
}
