// Stand-in for android.content.pm.PackageManager: the installed package is the game, version
// VERSION_NAME.
namespace android.content.pm
{
    public class PackageManager
    {
        public const string VERSION_NAME = "1.0.0";

        public PackageInfo getPackageInfo(string packageName, int flags)
        {
            PackageInfo info = new PackageInfo();
            info.packageName = packageName;
            info.versionName = VERSION_NAME;
            return info;
        }
    }
}
