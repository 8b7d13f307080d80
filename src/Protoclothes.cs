/// <summary>
/// A row of the clothes table: the vestment's name and model, the skill it gives and its wear priority.
/// </summary>
public class Protoclothes
{
    public string name;
    public string prefab;
    public int skillid;
    public int weight;
}
