/// <summary>
/// A row of the skin table. type is its kind (an eSkinType), which is also its tab in the skin
/// panel; limit_time above 0 marks a time-limited skin and limit_id is the time-limited copy of a
/// skin; limitsale not 0 marks a limited sale. evolution is the skin it evolves into (0 = none),
/// for evolution_num of the item evolution_item. In a room the skin is worn from the model prefab;
/// weight is the wear priority among the images of a ball; clothes are the vestments its preview shows.
/// </summary>
public class Protoskin
{
    public int id;
    public string name;
    public int type;
    public int sortid;
    public int limit_time;
    public int limit_id;
    public int limitsale;
    public int evolution;
    public int evolution_item;
    public int evolution_num;
    public string prefab;
    public int weight;
    public System.Collections.Generic.List<int> clothes;
}
