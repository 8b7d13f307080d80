/*
 * Holds fixed settings for the Lua framework: SDK choice, voice and logging flags, frame rate,
 * asset naming and folders, the HTTP endpoint, and the server-config and update switches.
 */
namespace LuaFramework {
    public class AppConst {
        public const SDKType eType_SDK = SDKType.eType_NoSDK;
        public const bool UseVoiceSDK = true;
        public const bool ShowLog = true;
        public const int GameFrameRate = 30;             //游戏帧频
        public const string AppName = "LuaFramework";   //应用程序名称
        public const string ExtName = ".unity3d";        //素材扩展名
        public const string AssetDir = "StreamingAssets";//素材目录 
        public const string NoticeFile = "qqkp.txt";

        public static string HttpUrl = "http://203.0.113.10:9200/web_post";
        public static bool NeedServerConfig = true;     //需要加载服务器配置
        public static bool UpdateMode = false;            //更新模式-默认关闭 
        /// <summary>
        /// Computed once, when AppConst's static fields are initialized, from the value of
        /// Util.DataPath at that time.
        /// </summary>
        public static string PROTO_DATA_PATH = Util.DataPath + "/ProtoData/";
    } 
}
