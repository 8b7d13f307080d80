/// <summary>
/// A loaded asset, as ResLoadMgr hands it to its callback.
/// </summary>
public class BundleRes
{
    public UnityEngine.Object m_resObj;
    public string m_strResName;
}
