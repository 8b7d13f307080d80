/*
 * Holds a ball's id, owning player, weight and diameter, and at Awake adds ten components to the
 * same object, each given a back-reference to this ball. SetWeight is the only place the diameter
 * changes: it derives the diameter from the weight, scales the transform to it, moves the ball to
 * the weight's depth and raises m_eventWeight. Initialize puts the weight, diameter and force
 * direction back to their starting values and calls Initialize on the name, skin, halo, vestment,
 * trail, skill, track and effect components, so a pooled ball can be reused. GetRect and
 * InitPosition read the diameter and weight that SetWeight last stored.
 */
using UnityEngine;

/// <summary>
/// One ball of a room player. RoomBallMgr pools it; its parts (name bar, skins, trail, halo, effects,
/// skills, tracking) are components on the same object.
/// </summary>
public class RoomBall : MonoBehaviour
{
    /// <summary>
    /// Key of the ball; handed to m_eventWeight with each weight change.
    /// </summary>
    private ushort m_nBallID;
    private RoomPlayer m_roomPlayer;
    /// <summary>
    /// Starts at 1 and changes only through SetWeight or Initialize.
    /// </summary>
    private float m_fWeight = 1.0f;
    /// <summary>
    /// Derived from the weight by SetWeight and kept equal to the transform's uniform scale.
    /// </summary>
    private float m_fDiameter = 1.0f;
    /// <summary>
    /// Protected; in this class only Initialize writes it, resetting it to Vector2.right, and
    /// CurrentForceDir exposes it read-only.
    /// </summary>
    protected Vector2 m_v2CurrentForceDir = Vector2.right;

    public delegate void EventWeight(ushort ballID, float w);
    /// <summary>
    /// Public multicast field: any number of listeners can be added, and it is invoked after every
    /// SetWeight with the ball id and the new weight.
    /// </summary>
    public EventWeight m_eventWeight;

    public BallNameComponent m_nameComponent;
    public DefaultSkinComponent m_defaultSkinComponent;
    public HaloComponent m_haloComponent;
    public EmojiComponent m_emojiComponent;
    public BuffComponent m_buffComponent;
    public VestmentComponent m_vestmentComponent;
    public TrailComponent m_trailComponent;
    public SkillComponent m_skillComponent;
    public TrackComponent m_trackComponent;
    public ClientEffectComponent m_clientEffectComponent;

    public ushort BallID
    {
        get { return m_nBallID; }
        set { m_nBallID = value; }
    }

    public RoomPlayer RoomPlayer
    {
        get { return m_roomPlayer; }
        set { m_roomPlayer = value; }
    }

    /// <summary>
    /// Read-only; change it through SetWeight so the scale and depth follow.
    /// </summary>
    public float Diameter
    {
        get { return m_fDiameter; }
    }

    public Vector2 CurrentForceDir
    {
        get { return m_v2CurrentForceDir; }
    }

    /// <summary>
    /// The components must exist before Initialize or any other method here reaches them through
    /// these fields.
    /// </summary>
    void Awake()
    {
        m_nameComponent = gameObject.AddComponent<BallNameComponent>();
        m_defaultSkinComponent = gameObject.AddComponent<DefaultSkinComponent>();
        m_haloComponent = gameObject.AddComponent<HaloComponent>();
        m_emojiComponent = gameObject.AddComponent<EmojiComponent>();
        m_buffComponent = gameObject.AddComponent<BuffComponent>();
        m_vestmentComponent = gameObject.AddComponent<VestmentComponent>();
        m_trailComponent = gameObject.AddComponent<TrailComponent>();
        m_skillComponent = gameObject.AddComponent<SkillComponent>();
        m_trackComponent = gameObject.AddComponent<TrackComponent>();
        m_clientEffectComponent = gameObject.AddComponent<ClientEffectComponent>();

        // Unity runs a component's Awake inside AddComponent on an active object, so m_roomBall is
        // still null during the components' own Awake and is set only here.
        m_nameComponent.m_roomBall = this;
        m_defaultSkinComponent.m_roomBall = this;
        m_haloComponent.m_roomBall = this;
        m_emojiComponent.m_roomBall = this;
        m_buffComponent.m_roomBall = this;
        m_vestmentComponent.m_roomBall = this;
        m_trailComponent.m_roomBall = this;
        m_skillComponent.m_roomBall = this;
        m_trackComponent.m_roomBall = this;
        m_clientEffectComponent.m_roomBall = this;
    }

    /// <summary>
    /// Back to the state of a new ball, for the pool.
    /// </summary>
    public void Initialize()
    {
        m_fWeight = 1.0f;
        m_fDiameter = 1.0f;
        m_v2CurrentForceDir = Vector2.right;
        m_nameComponent.Initialize();
        m_defaultSkinComponent.Initialize();
        m_haloComponent.Initialize();
        m_vestmentComponent.Initialize();
        m_trailComponent.Initialize();
        m_skillComponent.Initialize();
        m_trackComponent.Initialize();
        m_clientEffectComponent.Initialize();
    }

    public float GetWeight()
    {
        return m_fWeight;
    }

    /// <summary>
    /// The weight sets the ball's size and depth, and is reported through m_eventWeight.
    /// </summary>
    public void SetWeight(float fWeight)
    {
        // Fields are set before the event fires, so a listener that calls GetWeight or Diameter
        // sees the new values.
        m_fWeight = fWeight;
        m_fDiameter = GameDefine.ComputeDiameter(fWeight);
        // Uniform scale: a diameter d gives a localScale of (d, d, d).
        transform.localScale = Vector3.one * m_fDiameter;
        Vector3 pos = transform.position;
        // x and y are kept; only z is moved to the depth for this weight.
        transform.position = new Vector3(pos.x, pos.y, GameDefine.GetZWithWeight(fWeight));

        if (m_eventWeight != null)
        {
            m_eventWeight(m_nBallID, m_fWeight);
        }
    }

    public void InitPosition(float x, float y)
    {
        // z comes from the weight stored now, which is 1 after Initialize; a following SetWeight
        // moves z to the new weight's depth.
        transform.position = new Vector3(x, y, GameDefine.GetZWithWeight(m_fWeight));
    }

    /// <summary>
    /// The square the ball covers on the map.
    /// </summary>
    public Rect GetRect()
    {
        // Axis-aligned square centred on the position, ignoring z: at (10, 4) with diameter 2 this
        // gives x 9, y 3, width 2, height 2.
        return new Rect(transform.position.x - m_fDiameter / 2, transform.position.y - m_fDiameter / 2, m_fDiameter, m_fDiameter);
    }

    public void AttachEffect(int nEffectID, Transform tfParent, Quaternion rotation, Vector3 scale, Vector3 position)
    {
        m_clientEffectComponent.AddEffect(nEffectID, tfParent, rotation, scale, position);
    }

    /// <summary>
    /// The vestment plays its skill animation.
    /// </summary>
    public void UseHandUpSkill(byte skillID)
    {
        m_vestmentComponent.PlayAnim("skill");
    }

    /// <summary>
    /// The vestment, while worn, hides the base image.
    /// </summary>
    public void CheckImageShow()
    {
        // The base skin shows when the vestment is inactive or has no transform; an active
        // vestment with a null transform still leaves the skin visible.
        m_defaultSkinComponent.SetActive(!m_vestmentComponent.IsActive() || m_vestmentComponent.GetTransform() == null);
    }

    public void RefreshColor()
    {
        // A ball not yet assigned to a player is skipped.
        if (m_roomPlayer != null)
        {
            m_roomPlayer.RefreshShareMaterialsAlpha();
        }
    }
}
