/*
 * Moves the middle and far layers of a loaded scene prefab each frame to follow a tracked main
 * player, giving a parallax backdrop. LoadScene instantiates the prefab asynchronously and finds
 * both layers by name in its callback. Until then, or after ClearScene, the layer fields are null
 * and UpdateLayer skips them. SetTrackPlayer chooses the player; with none set, nothing moves.
 */
using UnityEngine;
using msg_class;

public class SceneMgr : MonoBehaviour
{
    private static SceneMgr m_instance;

    private MainRoomPlayer m_trackMainRoomPlayer;
    private GameObject m_sceneObj;
    private Transform m_tfLayerMiddle; //中景层
    private Transform m_tfLayerFar;    //远景层

    private Vector2 m_middlePoint = Vector2.zero;

    public static SceneMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        //这是世界坐标的中心点,因为这个rect的中心是(0,0)
        m_middlePoint = Rect.NormalizedToPoint( GameDefine.SCENE_RECT, Vector2.one / 2 );
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLayer();
    }

    public void SetTrackPlayer( MainRoomPlayer mrp )
    {
        m_trackMainRoomPlayer = mrp;
    }

    /// <summary>
    /// 更新远景 中景 层的位置做为摄像机
    /// </summary>
    void UpdateLayer()
    {
        if (m_trackMainRoomPlayer == null)
            return;

        if (m_tfLayerMiddle != null)
        {
            // The player's center is mapped to 0..1 across SCENE_RECT, scaled back to scene units
            // and multiplied by the layer coefficient; a player at the rect's far corner gives
            // (1,1), moving the layer by (SCENE_WIDTH, SCENE_HEIGHT) times the coefficient from
            // m_middlePoint.
            Vector2 middle = Rect.PointToNormalized( GameDefine.SCENE_RECT, m_trackMainRoomPlayer.Center );
            m_tfLayerMiddle.position = m_middlePoint + new Vector2( middle.x * GameDefine.SCENE_WIDTH , middle.y * GameDefine.SCENE_HEIGHT ) * GameDefine.SCENEMIDDLEMOVECOEFFICIENT;
        }

        if (m_tfLayerFar != null)
        {
            Vector2 far = Rect.PointToNormalized( GameDefine.SCENE_RECT, m_trackMainRoomPlayer.Center );
            // Same mapping with the far coefficient, so the two layers differ only in how far they
            // shift.
            m_tfLayerFar.position = m_middlePoint + new Vector2( far.x * GameDefine.SCENE_WIDTH , far.y * GameDefine.SCENE_HEIGHT ) * GameDefine.SCENEFARMOVECOEFFICIENT;
        }
    }

    public void LoadScene( int nID = 0)
    {
        // Loads a fixed resource name; the scene object and layer references exist only once this
        // callback runs.
        ResLoadMgr.Instance().LoadRes( "testscene", BundleResType.BundleResType_Prefab , ( br ) => {
            m_sceneObj = GameObject.Instantiate( br.m_resObj ) as GameObject;
            m_sceneObj.transform.position = Vector3.forward * 10;

            m_tfLayerMiddle = m_sceneObj.transform.Find( GameDefine.SCENELAYERMIDDLE );
            m_tfLayerFar = m_sceneObj.transform.Find( GameDefine.SCENELAYERFAR );
        } );
    }
    
    public void ClearScene()
    {
        if (m_sceneObj != null)
        {            
            GameObject.Destroy( m_sceneObj );
        }
        // Layer references are cleared so UpdateLayer stops moving them; m_sceneObj keeps its
        // reference, which Unity compares equal to null once destroyed.
        m_tfLayerMiddle = null;
        m_tfLayerFar = null;
    }
}
