/// <summary>
/// A row of the third-name table: a word that random room names start and end with.
/// </summary>
public class Protothird_name
{
    public string name;
}
