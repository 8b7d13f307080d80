/// <summary>
/// A point that a SkillBody flies to, and the seconds left to get there.
/// </summary>
public class PosChase
{
    public float fX;
    public float fY;
    public float usedTime;
}
