/// <summary>
/// Which platform SDK the build signs in with.
/// </summary>
public enum SDKType
{
    eType_NoSDK,
}
