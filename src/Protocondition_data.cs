/// <summary>
/// A row of the condition table: the task text, and where its Go button leads (runtype 1 opens the
/// panel runvalue).
/// </summary>
public class Protocondition_data
{
    public string task_describe;
    public int runtype;
    public int runvalue;
}
