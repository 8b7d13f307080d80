using System.Collections.Generic;

/// <summary>
/// A row of the skill table. cd is in milliseconds; targettpe is one of GameDefine.SKILLTARGET_*;
/// targetarea is the radius of an area skill; effectid lists the client effects it puts on the balls.
/// </summary>
public class Protoskill
{
    public int id;
    public string icon;
    public string icon_back;
    public string info;
    public string name;
    public int cd;
    public int targettpe;
    public int targetvalue;
    public float targetarea;
    public List<int> effectid;
}
