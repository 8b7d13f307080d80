/// <summary>
/// A row of the seven-day table: the day of the reward.
/// </summary>
public class Protosevenland
{
    public int id;
}
