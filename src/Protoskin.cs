/// <summary>
/// A row of the skin table. type is an eSkinType; weight is the wear priority among the images of a ball.
/// </summary>
public class Protoskin
{
    public int type;
    public string prefab;
    public int weight;
}
