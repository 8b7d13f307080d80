// Stand-in for the game's Android activity (com.unity3d.player.UnityPlayerActivity): its package,
// and the intents started from it.
using System.Collections.Generic;

namespace com.unity3d.player
{
    public class UnityPlayerActivity
    {
        public const string PACKAGE_NAME = "com.example.ballgame";

        // The intents given to startActivity.
        public readonly List<android.content.Intent> StartedIntents = new List<android.content.Intent>();

        public android.content.pm.PackageManager getPackageManager()
        {
            return new android.content.pm.PackageManager();
        }

        public string getPackageName()
        {
            return PACKAGE_NAME;
        }

        public void startActivity(android.content.Intent intent)
        {
            StartedIntents.Add(intent);
        }
    }
}
