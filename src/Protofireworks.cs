/// <summary>
/// A row of the firework table: its price in gold and its icon.
/// </summary>
public class Protofireworks
{
    public int money;
    public string icon;
}
