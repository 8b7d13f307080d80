/// <summary>
/// A row of the synthesis table.
/// </summary>
public class Protosynthesis
{
}
