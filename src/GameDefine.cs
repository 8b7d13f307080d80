/// <summary>
/// Constants shared across the game.
/// </summary>
public static class GameDefine
{
    // Seconds between hall heartbeats, and the silence after which the connection counts as lost.
    public const float CONFIG_HEART_BEAT = 10f;
    public const float MAX_HEART_BEAT = 30f;

    // Audio table ids of the UI sounds.
    public const int SOUNDBUTTONID = 2;
    public const int SOUNDCLOSEID = 3;
    public const int SOUNDDRESSID = 4;

    // PlayerPrefs keys of the settings.
    public const string KEY_SET_SOUNDMUTE = "SetSoundMute";
    public const string KEY_SET_MUSICMUTE = "SetMusicMute";

    // PlayerPrefs key of the day the survival guide was last shown.
    public const string KEY_GUIDEACTIVE0 = "GuideActive0";

    /// <summary>
    /// Seconds as "hh:mm:ss".
    /// </summary>
    public static string TransLateLeftTime(ulong uSeconds)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", uSeconds / 3600, uSeconds / 60 % 60, uSeconds % 60);
    }

    /// <summary>
    /// The join condition of a team: 0 anyone, 1 the leader's approval, 2 a grade at least needgrade.
    /// </summary>
    public static string GetConditionString(ushort chktype, ushort needgrade)
    {
        switch (chktype)
        {
            case 0:
                return "无限制";
            case 1:
                return "需要审核";
            default:
                return string.Format("等级达到{0}级", needgrade);
        }
    }

    // Notice table ids shown by name.
    public static class Notice
    {
        public const int TIPS_8007 = 8007;     // 复制成功
        public const int TIPS_8008 = 8008;     // 复制失败
    }

    // Head icon id (low byte of the icon code) that stands for the player's own photo.
    public const short CustomHeadIcon = 99;

    // Sorting orders of the profile screens, the one in front high.
    public const int PANEL_HIGH_ORDER = 20;
    public const int PANEL_LOW_ORDER = 10;

    // Rows asked of the server at a time by paged lists.
    public const uint NUM_SCROLLSEGMENT = 5;

    // Colour of the replied-to name in a guestbook reply.
    public const string REPLY_NAME_COLOR = "FFB400FF";

    // What the server puts in place of a text it masked.
    public const string MASKWORD_SERVER = "****";

    /// <summary>
    /// Fits a full-screen panel to the screen.
    /// </summary>
    public static void UIScreenReset(UnityEngine.Transform tf)
    {
        UnityEngine.RectTransform rt = tf as UnityEngine.RectTransform;
        if (rt != null)
        {
            rt.sizeDelta = new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
        }
    }

    /// <summary>
    /// The local time of a server timestamp in seconds.
    /// </summary>
    public static System.DateTime ConvertIntDatetime(ulong uTime)
    {
        System.DateTime dtStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return dtStart.AddSeconds(uTime).ToLocalTime();
    }
    // How the account logs in; 0 is no saved login.
    public const short LOGIN_TAG_GUEST = 1;
    public const short LOGIN_TAG_PLATFORM = 2;
    public const short LOGIN_TAG_ACCOUNT = 3;

    // A returning player logs in with the saved login at start.
    public const bool USE_FAST_LOGIN = true;

    // PlayerPrefs key: 1 once the player has been through the guide.
    public const string KEY_FIRSTGUIDE = "FirstGuide";

    // Seconds between asking for the place in the login queue.
    public const float QUEUEQUERYTIME = 5f;

    // The slot of the activity chest in the hall.
    public const ushort ACTIVITY_BOX_SLOT = 0;

    /// <summary>
    /// The text with each word of the masking-word table replaced by as many '*'.
    /// </summary>
    public static string RepMaskChar(string strText)
    {
        foreach (Protomaskingword mask in Singleton<ProtoManager>.instance.ProtoMaskwordTable.get().Values)
        {
            strText = System.Text.RegularExpressions.Regex.Replace(strText, System.Text.RegularExpressions.Regex.Escape(mask.word),
                new string('*', mask.word.Length), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        return strText;
    }

    /// <summary>
    /// Local date and time of a time in seconds since 1970.
    /// </summary>
    public static string GetDateTime(ulong uSeconds)
    {
        return ConvertIntDatetime(uSeconds).ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>
    /// The title of a place in the face-score ranking.
    /// </summary>
    public static string GetFaceScoreDescribe(uint uRankNo)
    {
        if (uRankNo == 1)
        {
            return "颜值之王";
        }
        if (uRankNo <= 3)
        {
            return "颜值担当";
        }
        return "颜值达人";
    }

    // Room: tags, layer and object names of the match scene.
    public const string TAG_PLAYER = "Player";
    public const string TAG_SPORE = "Spore";
    public const string TAG_SKINNEEDLING = "SkinNeedling";
    public const string TAG_SURPRISE = "Surprise";
    public const string TAG_BOUND = "Bound";
    public const string TAG_SINGLEMATERIAL = "SingleMaterial";
    public const string NORMALPLAYER_LAYER = "NormalPlayer";
    public const string BOUND_LEFT = "BoundLeft";
    public const string BOUND_RIGHT = "BoundRight";
    public const string BOUND_TOP = "BoundTop";
    public const string BOUND_BOTTOM = "BoundBottom";
    public const string SCENELAYERMIDDLE = "LayerMiddle";
    public const string SCENELAYERFAR = "LayerFar";
    // Room: the map runs 0..SCENE_WIDTH by 0..SCENE_HEIGHT.
    public const float SCENE_WIDTH = 100f;
    public const float SCENE_HEIGHT = 100f;
    public static readonly UnityEngine.Rect SCENE_RECT = new UnityEngine.Rect(0f, 0f, SCENE_WIDTH, SCENE_HEIGHT);
    public const float SCENEMIDDLEMOVECOEFFICIENT = 0.1f;
    public const float SCENEFARMOVECOEFFICIENT = 0.05f;
    // Room: a ball splits from SPLIT_WEIGHT and spits from SPIT_WEIGHT up.
    public const float SPLIT_WEIGHT = 20f;
    public const float SPIT_WEIGHT = 15f;
    public const float DIVISION_DISTANCE = 1f;
    public const float SKILLBODY_FLY_DISTANCE = 5f;
    public const float BALL_SPEED = 5f;
    public const int BALLPOOLSIZE = 16;
    public static readonly UnityEngine.Vector3 SIZE_ELEMENT_BOXCOLLIDER = new UnityEngine.Vector3(1f, 1f, 1f);
    // Room types.
    public const byte ROOMTYPE_SHENGCUN = 0;
    public const byte ROOMTYPE_SINGLE = 1;
    public const byte ROOMTYPE_HONGBAO = 2;
    public const byte ROOMTYPE_TEAM = 3;
    // Target type of a clothes skill (Protoskill.targettpe).
    public const int SKILLTARGET_SELF = 1;
    public const int SKILLTARGET_BLAST = 2;
    public const int SKILLTARGET_FIRE = 3;
    public const int SKILLTARGET_THUNDER = 4;
    // Kinds of map element (element_data.type).
    public const sbyte ELEMENT_SKINNEEDLING = 1;
    public const sbyte ELEMENT_SURPRISE = 2;
    public const sbyte ELEMENT_SPORE = 3;

    /// <summary>
    /// Depth of a ball by weight: heavier balls sit nearer the camera, so they draw over lighter ones.
    /// </summary>
    public static float GetZWithWeight(float fWeight)
    {
        return -fWeight / 100000f;
    }

    /// <summary>
    /// Spores and pickups share one depth, behind every ball.
    /// </summary>
    public static float GetSporeZWithWeight()
    {
        return 0.1f;
    }

    /// <summary>
    /// The area of a ball grows with its weight: weight 1 has diameter 1, weight 4 diameter 2.
    /// </summary>
    public static float ComputeDiameter(float fWeight)
    {
        return UnityEngine.Mathf.Sqrt(fWeight);
    }

    /// <summary>
    /// Puts an object and everything under it on the named layer.
    /// </summary>
    public static void SetObjsLayer(UnityEngine.GameObject go, string strLayer)
    {
        int nLayer = UnityEngine.LayerMask.NameToLayer(strLayer);
        foreach (UnityEngine.Transform tf in go.GetComponentsInChildren<UnityEngine.Transform>(true))
        {
            tf.gameObject.layer = nLayer;
        }
    }

    // Room: seconds between room heartbeats; silence after which the room is pinged, then rejoined.
    public const float ROOMDELAYTIME = 2f;
    public const int ROOMPINGTESTTIME = 6;
    public const int ROOMRECONNECTTIME = 10;

    // Teams in a room: whether the room's factions stand for the teams, and the places in a team.
    public const bool PointerFaction = false;
    public const int TeamMemberNum = 5;
}
