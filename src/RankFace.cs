/// <summary>
/// A row of the face-score ranking.
/// </summary>
public class RankFace
{
    public uint uRankNo;
    public string strName;
    public uint uFaceScore;
    public ulong uRoleID;
    public ushort uIconID;
}
