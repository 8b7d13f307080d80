/// <summary>
/// A row of the audio table. loop and music are 0 or 1; duringtime is how long an effect plays.
/// </summary>
public class Protoaudio
{
    public string audiores;
    public int loop;
    public float duringtime;
    public int music;
    public float spatialblend;
    public float mindistance;
    public float maxdistance;
}
