/// <summary>
/// A row of the notice table: the text NoticeMgr shows for that id.
/// </summary>
public class Protonotice
{
    public string text;
}
