/// <summary>
/// A row of the masking-word table: a word that names and chat lines may not hold.
/// </summary>
public class Protomaskingword
{
    public string word;
}
