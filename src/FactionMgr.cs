/// <summary>
/// Names of the factions of a team room.
/// </summary>
public class FactionMgr
{
    /// <summary>
    /// The name with its faction in front; faction 0 (no faction) leaves the name as it is.
    /// </summary>
    public static string GetFactionString(ushort factionID, string strName)
    {
        if (factionID == 0)
        {
            return strName;
        }
        return "[" + factionID + "]" + strName;
    }
}
