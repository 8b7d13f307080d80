// Stand-in for android.content.Intent: what to do, on what data, with which flags.
namespace android.content
{
    public class Intent
    {
        /// <summary>
        /// Unlike Android's final constants, these two static fields can be reassigned in this
        /// stub.
        /// </summary>
        public static string ACTION_VIEW = "android.intent.action.VIEW";
        public static int FLAG_ACTIVITY_NEW_TASK = 0x10000000;

        public string action;
        public android.net.Uri data;
        public string type;
        public int flags;

        public Intent(string action)
        {
            this.action = action;
        }

        public Intent setDataAndType(android.net.Uri data, string type)
        {
            this.data = data;
            this.type = type;
            return this;
        }

        public Intent addFlags(int flags)
        {
            this.flags |= flags;
            return this;
        }
    }
}
