// Stand-in for Unity's Java class com.unity3d.player.UnityPlayer: the game's activity.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }
}
