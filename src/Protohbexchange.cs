/// <summary>
/// A row of the red-packet exchange table: the exchanges a day, the stalls (yuan) and the rules page.
/// </summary>
public class Protohbexchange
{
    public int maxtimes;
    public System.Collections.Generic.List<int> stall;
    public string urlhelp;
}
