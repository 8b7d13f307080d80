/// <summary>
/// A row of the client effect table: the effect model and how long it lasts in milliseconds (0: until removed).
/// </summary>
public class Protoclienteffect
{
    public string prefab;
    public int duration;
}
