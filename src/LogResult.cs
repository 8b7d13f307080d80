/// <summary>
/// A match in a player's match log.
/// </summary>
public class LogResult
{
}
