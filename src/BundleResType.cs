/// <summary>
/// Kinds of asset that ResLoadMgr loads.
/// </summary>
public enum BundleResType
{
    BundleResType_Icon,
    BundleResType_Audio,
    BundleResType_Prefab,
}
