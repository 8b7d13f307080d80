/*
 * A movable pickup with a trigger collider and a randomly chosen prefab child. MoveTo sets a
 * target, direction and speed, and Update steps toward that target each frame, clamping after
 * every step against the arena edges. Each edge only takes effect while the matching bound trigger
 * is overlapped, which OnTriggerEnter and OnTriggerExit track. SurpriseMgr calls Restart on reuse,
 * which re-enables the collider and loads a new random image, and calls DisablePhysics when
 * recycling.
 */
using UnityEngine;

public class Surprise : MonoBehaviour {

    private ushort m_nBallID                                    = 0;
    private float m_fWeight                                     = 10;
    /// <summary>
    /// Bound flags are set while this object overlaps the named edge trigger and cleared on exit;
    /// CorrectPosition reads them.
    /// </summary>
    private bool m_bBoundLeft                                   = false;
    private bool m_bBoundRight                                  = false;
    private bool m_bBoundTop                                    = false;
    private bool m_bBoundBottom                                 = false;
    /// <summary>
    /// The prefab child from the last finished load, destroyed before the next load starts.
    /// </summary>
    GameObject m_obj                                            = null;
    private float m_fSpeed                                      = 0;
    private Vector2 m_v2Dir                                     = Vector2.zero;
    private Vector2 m_v2EndPos                                  = Vector2.zero;
    /// <summary>
    /// m_v2Cur and m_v3FinalPos are scratch values reused across frames.
    /// </summary>
    private Vector2 m_v2Cur                                     = Vector2.zero;
    private Vector3 m_v3FinalPos                                = Vector3.zero;

    public ushort BallID
    {
        get{ return m_nBallID;}
        set{ m_nBallID = value;}
    }
    public float Weight
    {
        get { return m_fWeight; }
        set { m_fWeight = value; }
    }

    public void InitPosition(float x, float y)
    {
        transform.position = new Vector3(x, y, GameDefine.GetSporeZWithWeight());
    }
    void Awake()
    {
    }
    void Start(){
        InitPhysics();
		
        InitImage();
    }
    /// <summary>
    /// Moves only after MoveTo gave a positive speed and a non-zero direction. Step per frame is
    /// dir * speed * deltaTime, e.g. dir (1,0), speed 5 at 0.02 s moves 0.1 units right; a step
    /// that reaches the target ends on it.
    /// </summary>
    void Update()
    {
        if (m_fSpeed <= 0)
            return;
        if (m_v2Dir == Vector2.zero)
            return;

        Vector3 v3Pos = transform.position;
		m_v2Cur.Set(v3Pos.x, v3Pos.y);
        // Within 0.1 units of the target the object stops stepping; arrival does not reset the
        // speed, so later frames return here and only reclamp.
        if (Vector2.Distance(m_v2Cur, m_v2EndPos) < 0.1f)
        {
            CorrectPosition();
            return;
        }
        // Direction is not normalised here, so its length scales the speed: dir (2,0) at speed 5
        // covers 10 units a second.
        Vector2 v2Step = m_v2Dir * m_fSpeed * Time.deltaTime;
        // When the step is at least the remaining gap, for example a gap of 0.05 and a step of
        // 0.1, the step becomes exactly the gap, so the move does not overshoot.
        if (Vector2.Distance(m_v2Cur, m_v2EndPos) <= v2Step.magnitude)
            v2Step = m_v2EndPos - m_v2Cur;
        v3Pos.x += v2Step.x;
        v3Pos.y += v2Step.y;
        transform.position = v3Pos;
        // Clamping runs after the move, so a step that crossed an active edge is pulled back in
        // the same frame.
        CorrectPosition();
    }
    void InitPhysics(){
		
        // The collider is added once per GameObject as a unit trigger box; later calls re-enable
        // it after DisablePhysics.
        if (gameObject.GetComponent<Collider>() == null)
        {
            BoxCollider b = gameObject.AddComponent<BoxCollider>();
            b.center = Vector3.zero;
            b.size = Vector3.one;
            b.isTrigger = true;
        }
        else
        {
            //reset
            gameObject.GetComponent<Collider>().enabled = true;
        }
    }
    public void Restart()
    {
        InitPhysics();
        InitImage();
    }
    public void DisablePhysics()
    {
        Collider c = gameObject.GetComponent<Collider>();
        if(c!=null)
        {
            c.enabled = false;
        }
    }
    void InitImage()
    {
        if (m_obj != null)
        {
            Destroy(m_obj);
            m_obj = null;
        }

        // Range with int arguments excludes the upper bound, so nImg is 0, 1 or 2 and the names
        // end in 00, 01 or 02.
        int nImg = UnityEngine.Random.Range(0, 3);
        string strName = "surprise_0" + nImg;

        // m_obj is set only when the load completes, so the Destroy above affects only a child
        // that has already arrived.
        ResLoadMgr.Instance().LoadRes(strName, BundleResType.BundleResType_Prefab, delegate(BundleRes br)
        {
            GameObject obj = Instantiate(br.m_resObj) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.rotation = Quaternion.identity;
            m_obj = obj;
        });
    }
    /// <summary>
    /// Only stores the values; movement happens in Update, and a zero speed or zero direction
    /// leaves the object still.
    /// </summary>
    public void MoveTo(Vector2 v2EndPos,Vector2 v2Dir,float fSpeed)
    {
        m_v2EndPos = v2EndPos;
        m_v2Dir = v2Dir;
        m_fSpeed = fSpeed;
    }
    /// <summary>
    /// Each side clamps only while its bound flag is set; the arena spans 0..SCENE_WIDTH in x and
    /// 0..SCENE_HEIGHT in y.
    /// </summary>
    void CorrectPosition(){
        if(m_bBoundLeft)
        {
            if(transform.position.x<0)
            {
                m_v3FinalPos.Set(0,transform.position.y,transform.position.z);
                transform.position = m_v3FinalPos;
            }
        }
        if(m_bBoundRight)
        {
            if(transform.position.x>GameDefine.SCENE_WIDTH)
            {
                m_v3FinalPos.Set(GameDefine.SCENE_WIDTH,transform.position.y,transform.position.z);
                transform.position = m_v3FinalPos;
            }
        }
        if(m_bBoundTop)
        {
            if(transform.position.y>GameDefine.SCENE_HEIGHT)
            {
                m_v3FinalPos.Set(transform.position.x,GameDefine.SCENE_HEIGHT,transform.position.z);
                transform.position = m_v3FinalPos;
            }

        }
        if(m_bBoundBottom){
            if (transform.position.y < 0)
            {
                m_v3FinalPos.Set(transform.position.x, 0, transform.position.z);
                transform.position = m_v3FinalPos;
            }
        }
    }
    void OnTriggerEnter(Collider c)
    {
        // Edges are told apart by transform name under the bound tag; other bound names are
        // ignored.
        if (c.gameObject.CompareTag(GameDefine.TAG_BOUND))
        {
            if (c.transform.name.Equals(GameDefine.BOUND_LEFT))
            {
                m_bBoundLeft = true;
            }
            else if (c.transform.name.Equals(GameDefine.BOUND_RIGHT))
            {
                m_bBoundRight = true;
            }
            else if (c.transform.name.Equals(GameDefine.BOUND_TOP))
            {
                m_bBoundTop = true;
            }
            else if (c.transform.name.Equals(GameDefine.BOUND_BOTTOM))
            {
                m_bBoundBottom = true;
            }
            else
            {
            }
        }
    }
    /// <summary>
    /// Leaving an edge trigger clears its bound flag.
    /// </summary>
    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag(GameDefine.TAG_BOUND))
        {
            if (c.transform.name.Equals(GameDefine.BOUND_LEFT))
            {
                m_bBoundLeft = false;
            }
            else if (c.transform.name.Equals(GameDefine.BOUND_RIGHT))
            {
                m_bBoundRight = false;
            }
            else if (c.transform.name.Equals(GameDefine.BOUND_TOP))
            {
                m_bBoundTop = false;
            }
            else if (c.transform.name.Equals(GameDefine.BOUND_BOTTOM))
            {
                m_bBoundBottom = false;
            }
            else
            {
            }
        }
    }
}
