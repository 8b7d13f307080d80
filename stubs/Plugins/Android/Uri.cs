// Stand-in for android.net.Uri.
namespace android.net
{
    public class Uri
    {
        public string uri;

        public static Uri fromFile(java.io.File file)
        {
            Uri u = new Uri();
            // The path is used as given, while Android makes it absolute and encodes it.
            u.uri = "file://" + file.path;
            return u;
        }
    }
}
