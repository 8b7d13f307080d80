// Stand-in for android.content.pm.PackageInfo.
namespace android.content.pm
{
    /// <summary>
    /// Only two of Android's PackageInfo fields are kept here.
    /// </summary>
    public class PackageInfo
    {
        public string packageName;
        public string versionName;
    }
}
