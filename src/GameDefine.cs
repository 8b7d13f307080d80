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
    // Room: the map runs 0..SCENE_WITH by 0..SCENE_HEIGHT.
    public const float SCENE_WITH = 100f;
    public const float SCENE_HEIGHT = 100f;
    public static readonly UnityEngine.Rect SCENE_RECT = new UnityEngine.Rect(0f, 0f, SCENE_WITH, SCENE_HEIGHT);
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
    public const byte ROOMTYPE_SINGLE = 1;
    public const byte ROOMTYPE_TEAM = 2;
    public const byte ROOMTYPE_HONGBAO = 3;
    public const byte ROOMTYPE_SHENGCUN = 4;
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
}
