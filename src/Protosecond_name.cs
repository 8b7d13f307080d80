/// <summary>
/// A row of the second-name table: a word that random room names have in the middle.
/// </summary>
public class Protosecond_name
{
    public string name;
}
