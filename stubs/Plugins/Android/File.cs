// Stand-in for java.io.File: a path.
namespace java.io
{
    public class File
    {
        public string path;

        public File(string path)
        {
            this.path = path;
        }
    }
}
