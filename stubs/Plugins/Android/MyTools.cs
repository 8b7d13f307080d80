// Stand-in for the game's Java helper com.mytools.MyTools: copy puts the text on the clipboard.
namespace com.mytools
{
    public class MyTools
    {
        // The clipboard's text.
        public static string Clipboard;

        public void copy(com.unity3d.player.UnityPlayerActivity activity, string text)
        {
            Clipboard = text;
        }
    }
}
