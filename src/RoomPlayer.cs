/*
 * Represents one player in a room and the group of balls it owns, which it reaches only by ID
 * through RoomBallMgr. Each frame Update recomputes the bounding rect, total weight and weighted
 * centre from those balls, then counts down a hide/reveal timer whose progress GetAlpha turns into
 * a transparency. Setting skins or clothes looks up proto records and loads shared skin, vestment,
 * trail and halo prefabs under this object, then tells each ball's matching component to
 * re-initialise. Setters for name, lives, skill, hide state, online state and main ball push
 * changes to the balls or raise events.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class RoomPlayer : MonoBehaviour
{
    private ulong m_lPlayerID;
    private string m_strName;
    private List<int> m_listSkins;
    private short m_sLifes;
    private int m_nLifeTimes;

    public GameObject m_gObjLoadObjectDefaultSkin;
    public GameObject m_gobjLoadObjectVestmentSkin;
    public GameObject m_gobjLoadObjectHalo;
    public GameObject m_gobjLoadObjectTrail;
    public GameObject m_gobjLoadObjectName;

    public delegate void EventSkillChange(Protoskill ps);
    public EventSkillChange m_eventSkillChange;

    private Vector2 m_center = Vector2.zero;

    /// <summary>
    /// The four skin slots are filled from ListSkins by skin type; a type missing from a new list
    /// leaves its earlier value in place.
    /// </summary>
    private Protoskin m_protoSkinHalo;          //光环
    private Protoskin m_protoSkinImage;         //形象
    private Protoskin m_protoSkinTrail;         //拖尾
    private Protoskin m_protoSpore;             //孢子
    /// <summary>
    /// Two-digit suffix for the DefaultSkin prefab name, used when no base image skin is set.
    /// </summary>
    private int m_nRandDefault = 1;             //默认皮肤

    private short m_nClothesID;
    private Protoclothes m_protoClothes;

    private Protoskill m_protoSkill;
    private ushort m_nFactionid;
    private ulong m_uZDID;
    private ushort m_uZDIcon;
    private string m_strZDName = string.Empty;
    private ushort m_nCharmrankno;
    private float m_fSumWeight;
    private Rect m_rect = new Rect();

    public delegate void EventHideStateOperate(bool bHide);
    public EventHideStateOperate m_eventHideStateOperate;
    private bool m_bHideState = false;
    /// <summary>
    /// Seconds left in the current hide or reveal fade; positive means a fade is running, zero or
    /// below means it has finished.
    /// </summary>
    private float m_fHideStateOperateTimer = 0.0f;
    /// <summary>
    /// Full length of the current fade, the divisor in GetAlpha.
    /// </summary>
    private float m_fHideStateOperate = 1.0f;

    public float m_fWeaken;
    public float m_fHideSpeedOperate = 1.0f;

    public delegate void AlphaStateOperate(float f);
    public AlphaStateOperate m_eventAlphaOperate;
    public delegate void PlayerSpeedOperate();
    public PlayerSpeedOperate m_eventSpeedOperate;
    public delegate void HideOperateEnd();
    public HideOperateEnd m_eventHideOperateEnd;

    /// <summary>
    /// IDs of the balls this player owns; the balls themselves live in RoomBallMgr and may already
    /// be gone, so every lookup checks for null.
    /// </summary>
    protected List<ushort> m_listBalls = new List<ushort>();
    protected bool m_bIsDie = false;

    public delegate void EventMainBallChange(ushort ballID);
    public EventMainBallChange m_mainBallChange;
    private ushort m_nMainBall;

    public ulong PlayerID
    {
        get { return m_lPlayerID; }
        set { m_lPlayerID = value; }
    }

    public string StrName
    {
        get { return m_strName; }
        // The first assignment creates the shared name object inactive under this player; every
        // assignment re-inits each existing ball's name component with the new name.
        set
        {
            m_strName = value;
            if (m_gobjLoadObjectName == null)
            {
                GameObject nameObj = Instantiate(Resources.Load("UI/namecomponent") as GameObject) as GameObject;
                nameObj.transform.parent = this.transform;
                nameObj.transform.localPosition = new Vector3(0.0f, 1.0f, -0.001f);
                nameObj.transform.localScale = Vector3.one;
                nameObj.transform.localRotation = Quaternion.identity;
                m_gobjLoadObjectName = nameObj;
                m_gobjLoadObjectName.SetActive(false);
            }

            for (int i = 0; i < m_listBalls.Count; i++)
            {
                RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
                if (rb != null)
                {
                    rb.m_nameComponent.Init();
                    rb.m_nameComponent.SetRoomName(m_strName);
                }
            }
        }
    }

    public List<int> ListSkins
    {
        get { return m_listSkins; }
        // Later entries of the same skin type overwrite earlier ones; IDs with no proto record are
        // skipped. The prefabs are loaded after all slots are set.
        set
        {
            m_listSkins = value;

            for (int i = 0; i < m_listSkins.Count; i++)
            {
                Protoskin skins = Singleton<ProtoManager>.instance.ProtoskinMgrTable.get(m_listSkins[i]);

                if (skins != null)
                {
                    eSkinType type = (eSkinType)skins.type;
                    switch (type)
                    {
                        case eSkinType.eSkinType_Halo:
                            {
                                m_protoSkinHalo = skins;
                            }
                            break;
                        case eSkinType.eSkinType_Spore:
                            {
                                m_protoSpore = skins;
                            }
                            break;
                        case eSkinType.eSkinType_Trail:
                            {
                                m_protoSkinTrail = skins;
                            }
                            break;
                        case eSkinType.eSkinType_BaseImage:
                            {
                                m_protoSkinImage = skins;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            InitPlayerComponentToShareMaterials();
        }
    }

    public Protoclothes Vestment
    {
        get { return m_protoClothes; }
    }

    public short Lifes
    {
        get { return m_sLifes; }
        set
        {
            // Compares with the old value before storing, so bAdd is true only when lives rise;
            // the display refresh runs only in the two room types checked below.
            bool bAdd = m_sLifes < value;
            m_sLifes = value;
            if (AccountInfoMgr.Instance().RoomType == GameDefine.ROOMTYPE_HONGBAO
                || AccountInfoMgr.Instance().RoomType == GameDefine.ROOMTYPE_SHENGCUN)
            {
                RefreshXin(bAdd);
            }
        }
    }

    public int LifeTimes
    {
        get { return m_nLifeTimes; }
        set { m_nLifeTimes = value; }
    }

    public Vector2 Center
    {
        get { return m_center; }
    }

    /// <summary>
    /// Weight-averaged ball position, e.g. balls at x 0 and x 4 with weights 1 and 3 give (0 + 12)
    /// / 4 = 3. It divides by SumWeight, so ComputeSumWeight must run first in the same frame, as
    /// Update does.
    /// </summary>
    void ComputeCenter()
    {
        m_center.x = 0.0f;
        m_center.y = 0.0f;
        int nTrueAdd = 0;
        for (int i = 0; i < m_listBalls.Count; i++)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (rb == null)
            {
                continue;
            }

            ++nTrueAdd;

            m_center.x += rb.transform.position.x * rb.GetWeight();
            m_center.y += rb.transform.position.y * rb.GetWeight();
        }

        // With no live balls the centre stays at zero instead of dividing by an empty total.
        if (nTrueAdd > 0)
        {
            m_center /= SumWeight;
        }
    }

    private void InitPlayerComponentToShareMaterials()
    {
        // Uses the name from DefaultSkin unless a base image skin supplies its own prefab.
        string defaultprefab = DefaultSkin;

        if (BaseImage != null)
        {
            defaultprefab = BaseImage.prefab;
        }

        // Each LoadRes callback below follows one pattern: instantiate under this player keeping
        // the prefab's own scale, store it inactive in place of the previous object, which is
        // destroyed, then re-init the matching component of each live ball.
        ResLoadMgr.Instance().LoadRes(defaultprefab, BundleResType.BundleResType_Prefab, (BundleRes br) =>
        {
            GameObject baseimagegoj = Instantiate(br.m_resObj) as GameObject;
            Vector3 s = baseimagegoj.transform.localScale;
            baseimagegoj.transform.parent = this.transform;
            baseimagegoj.transform.localPosition = Vector3.zero;
            baseimagegoj.transform.localScale = s;
            baseimagegoj.SetActive(false);
            if (m_gObjLoadObjectDefaultSkin != null)
            {
                Destroy(m_gObjLoadObjectDefaultSkin);
            }
            m_gObjLoadObjectDefaultSkin = baseimagegoj;

            for (int i = 0; i < m_listBalls.Count; i++)
            {
                RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
                if (rb != null)
                {
                    rb.m_defaultSkinComponent.InitDefault();
                }
            }
        });

        // Vestment, trail and halo prefabs are loaded only when their records exist; the base
        // image always loads.
        if (Vestment != null)
        {
            ResLoadMgr.Instance().LoadRes(Vestment.prefab, BundleResType.BundleResType_Prefab, (BundleRes br) =>
            {
                GameObject vestmentgoj = Instantiate(br.m_resObj) as GameObject;
                Vector3 s = vestmentgoj.transform.localScale;
                vestmentgoj.transform.parent = this.transform;
                vestmentgoj.transform.localPosition = Vector3.zero;
                vestmentgoj.transform.localScale = s;
                vestmentgoj.SetActive(false);
                if (m_gobjLoadObjectVestmentSkin != null)
                {
                    Destroy(m_gobjLoadObjectVestmentSkin);
                }
                m_gobjLoadObjectVestmentSkin = vestmentgoj;

                for (int i = 0; i < m_listBalls.Count; i++)
                {
                    RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
                    if (rb != null)
                    {
                        rb.m_vestmentComponent.InitVestment();
                    }
                }
            });
        }

        if (Trail != null)
        {
            ResLoadMgr.Instance().LoadRes(Trail.prefab, BundleResType.BundleResType_Prefab, (BundleRes br) =>
            {
                GameObject trailgoj = Instantiate(br.m_resObj) as GameObject;
                Vector3 s = trailgoj.transform.localScale;
                trailgoj.transform.parent = this.transform;
                trailgoj.transform.localPosition = Vector3.zero;
                trailgoj.transform.localScale = s;
                trailgoj.SetActive(false);
                if (m_gobjLoadObjectTrail != null)
                {
                    Destroy(m_gobjLoadObjectTrail);
                }
                m_gobjLoadObjectTrail = trailgoj;

                for (int i = 0; i < m_listBalls.Count; i++)
                {
                    RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
                    if (rb != null)
                    {
                        rb.m_trailComponent.InitTrail();
                    }
                }
            });
        }


        if (Halo != null)
        {
            ResLoadMgr.Instance().LoadRes(Halo.prefab, BundleResType.BundleResType_Prefab, (BundleRes br) =>
            {
                GameObject halogoj = Instantiate(br.m_resObj) as GameObject;
                Vector3 s = halogoj.transform.localScale;
                halogoj.transform.parent = this.transform;
                halogoj.transform.localPosition = Vector3.zero;
                halogoj.transform.localScale = s;
                halogoj.SetActive(false);
                if (m_gobjLoadObjectHalo != null)
                {
                    Destroy(m_gobjLoadObjectHalo);
                }
                m_gobjLoadObjectHalo = halogoj;

                for (int i = 0; i < m_listBalls.Count; i++)
                {
                    RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
                    if (rb != null)
                    {
                        rb.m_haloComponent.InitHalo();
                    }
                }
            });
        }
    }

    public Protoskill Skill
    {
        get { return m_protoSkill; }
        set
        {
            m_protoSkill = value;

            if (m_eventSkillChange != null)
            {
                // Raised on every assignment, including null or an unchanged skill.
                m_eventSkillChange(Skill);
            }
        }
    }

    public Protoskin Halo
    {
        get { return m_protoSkinHalo; }
    }

    public Protoskin BaseImage
    {
        get { return m_protoSkinImage; }
    }

    public string DefaultSkin
    {
        get
        {
            // Pads to two digits, so ID 3 gives "default_03" and ID 12 gives "default_12".
            return string.Format("default_{0:D2}", m_nRandDefault);
        }
    }

    public void SetDefaultSkinID(int nID)
    {
        m_nRandDefault = nID;
    }

    public Protoskin Trail
    {
        get { return m_protoSkinTrail; }
    }

    public Protoskin Spore
    {
        get { return m_protoSpore; }
    }

    public short ClothesID
    {
        get { return m_nClothesID; }
        set
        {
            m_nClothesID = value;

            // A clothes ID of 0 stores the ID but leaves the previous clothes record and skill as
            // they were.
            if (m_nClothesID != 0)
            {
                m_protoClothes = Singleton<ProtoManager>.instance.ProtoClothesMgrTable.get(ClothesID);
                if (m_protoClothes != null)
                {
                    // Changing clothes changes the skill through the Skill setter, which raises
                    // the skill event.
                    Skill = Singleton<ProtoManager>.instance.ProtoSkillMgrTable.get(m_protoClothes.skillid);
                }
            }
        }
    }

    public ushort FactionID
    {
        get { return m_nFactionid; }
        set { m_nFactionid = value; }
    }

    public ulong ZD_ID
    {
        get { return m_uZDID; }
        set { m_uZDID = value; }
    }

    public string ZD_Name
    {
        get { return m_strZDName; }
        set { m_strZDName = value; }
    }

    public ushort ZD_Icon
    {
        get { return m_uZDIcon; }
        set { m_uZDIcon = value; }
    }

    public bool SameFaction(ushort factionID)
    {
        // Faction 0 means no faction, so it never matches, even against another 0.
        if (m_nFactionid == 0)
        {
            return false;
        }
        else
        {
            return m_nFactionid == factionID;
        }
    }

    public ushort Charmrankno
    {
        get { return m_nCharmrankno; }
        set { m_nCharmrankno = value; }
    }

    public int GetTitleEffectLevel()
    {
        // Maps rank to level: 1, 2 and 3 keep their number, 4–10 give 4, 11–20 give 5, 21–30 give
        // 6, and 0 or above 30 give 0.
        if (Charmrankno == 1)
        {
            return 1;
        }
        else if (Charmrankno == 2)
        {
            return 2;
        }
        else if (Charmrankno == 3)
        {
            return 3;
        }
        else if (Charmrankno > 3 && Charmrankno <= 10)
        {
            return 4;
        }
        else if (Charmrankno > 10 && Charmrankno <= 20)
        {
            return 5;
        }
        else if (Charmrankno > 20 && Charmrankno <= 30)
        {
            return 6;
        }
        else
            return 0;
    }

    public float SumWeight
    {
        get { return m_fSumWeight; }
    }

    public Rect Rect
    {
        get { return m_rect; }
    }

    void ComputeRect()
    {
        // With no balls, or a missing first ball, the rect from the previous frame is kept.
        if (m_listBalls.Count == 0)
        {
            return;
        }

        RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[0]);
        if (rb == null)
        {
            return;
        }

        // Starts from the first ball's rect and grows it to cover every other live ball, giving
        // the group's bounding box.
        m_rect = rb.GetRect();

        for (int i = 1; i < m_listBalls.Count; ++i)
        {
            RoomBall chk = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (chk == null)
            {
                continue;
            }

            Rect rectChk = chk.GetRect();

            m_rect.xMin = Mathf.Min(rectChk.xMin, m_rect.xMin);
            m_rect.xMax = Mathf.Max(rectChk.xMax, m_rect.xMax);
            m_rect.yMin = Mathf.Min(rectChk.yMin, m_rect.yMin);
            m_rect.yMax = Mathf.Max(rectChk.yMax, m_rect.yMax);
        }
    }

    public bool HideState
    {
        get { return m_bHideState; }
        set
        {
            m_bHideState = value;
            if (m_eventHideStateOperate != null)
            {
                m_eventHideStateOperate(m_bHideState);
            }
        }
    }

    /// <summary>
    /// HideState fires its event before the duration and timer below are updated, so handlers of
    /// that event still see the previous fade values.
    /// </summary>
    public void SetHideState(bool bState, float fLeftTime, float weaken, float fSpeedOperate)
    {
        m_fWeaken = weaken;
        HideState = bState;
        m_fHideStateOperate = fLeftTime;
        m_fHideSpeedOperate = fSpeedOperate;
        // A non-positive duration still starts a short 0.1 second timer, so Update raises the
        // alpha and end events once more.
        if (m_fHideStateOperate <= 0)
        {
            m_fHideStateOperateTimer = 0.1f;
        }
        else
        {
            m_fHideStateOperateTimer = m_fHideStateOperate;
        }
        if (m_eventAlphaOperate != null)
        {
            m_eventAlphaOperate(GetAlpha());
        }
        if (m_eventSpeedOperate != null)
        {
            m_eventSpeedOperate();
        }
    }

    /// <summary>
    /// Offline players are drawn at 0.5 regardless of hide state.
    /// </summary>
    public virtual float GetAlpha()
    {
        if (!OnLine)
        {
            return 0.5f;
        }

        float fRes = 1.0f;
        // Hiding fades from 1 to 0 as the timer runs down and revealing fades from 0 to 1; e.g.
        // hiding over 2 s, after 1 s the timer is 1 and alpha is 1 / 2 = 0.5.
        if (m_bHideState)
        {
            fRes = m_fHideStateOperateTimer / m_fHideStateOperate;
        }
        else
        {
            fRes = 1.0f - m_fHideStateOperateTimer / m_fHideStateOperate;
        }

        // A zero duration with a positive timer makes the quotient infinite; that case is shown
        // fully opaque.
        if (float.IsInfinity(fRes))
        {
            fRes = 1.0f;
        }

        MainRoomPlayer mrp = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (mrp != null)
        {
            if (AccountInfoMgr.Instance().RoomType == GameDefine.ROOMTYPE_TEAM)
            {
                if (FactionID == mrp.FactionID)
                {
                    // Teammates in team rooms, and the local player in single or survival rooms,
                    // are kept at least half visible: 0 maps to 0.5 and 1 stays 1.
                    fRes = fRes * 0.5f + 0.5f;
                }
            }
            else if (AccountInfoMgr.Instance().RoomType == GameDefine.ROOMTYPE_SINGLE || AccountInfoMgr.Instance().RoomType == GameDefine.ROOMTYPE_SHENGCUN)
            {
                if (PlayerID == mrp.PlayerID)
                {
                    fRes = fRes * 0.5f + 0.5f;
                }
            }
        }

        return fRes;
    }

    public bool CanEat()
    {
        // Eating is allowed only when not hidden and after any fade has finished.
        return m_bHideState == false && m_fHideStateOperateTimer <= 0.0f;
    }

    protected virtual void Update()
    {
        // Order matters: ComputeCenter divides by the weight that ComputeSumWeight has just
        // totalled.
        ComputeRect();
        ComputeSumWeight();
        ComputeCenter();

        if (m_fHideStateOperateTimer > 0.0f)
        {
            m_fHideStateOperateTimer -= Time.deltaTime;
            if (m_eventAlphaOperate != null)
            {
                m_eventAlphaOperate(GetAlpha());
            }

            // The end event fires once, on the frame the timer reaches zero or below, since later
            // frames skip this block.
            if (m_fHideStateOperateTimer <= 0.0f)
            {
                if (m_eventHideOperateEnd != null)
                {
                    m_eventHideOperateEnd();
                }
            }
        }
    }

    /// <summary>
    /// Ignores the passed value and recomputes through RefreshShareMaterialsAlpha, which calls
    /// GetAlpha itself.
    /// </summary>
    void EventAlphaStateOperate(float f)
    {
        RefreshShareMaterialsAlpha();
    }

    public void RefreshShareMaterialsAlpha()
    {
        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < rends.Length; ++i)
        {
            // Objects with the single-material tag are skipped and keep their own alpha.
            if (rends[i].gameObject.tag.Equals(GameDefine.TAG_SINGLEMATERIAL))
            {
                continue;
            }

            for (int j = 0; j < rends[i].materials.Length; j++)
            {
                // Shaders with _Color get the alpha in that colour; those with only _Alpha get it
                // as a float; any other material is logged as an error.
                if (rends[i].materials[j].HasProperty("_Color"))
                {
                    Color c = rends[i].materials[j].color;
                    c.a = GetAlpha();
                    rends[i].materials[j].SetColor("_Color", c);
                }
                else if (rends[i].materials[j].HasProperty("_Alpha"))
                {
                    rends[i].materials[j].SetFloat("_Alpha", GetAlpha());
                }
                else
                {
                    Debug.LogError("Error Material Material Name = " + rends[i].materials[j].name);
                }
            }
        }
    }

    public virtual RoomBall CreateBall(ushort ballID)
    {
        // The manager picks the ball type and registers it; this method then parents it under the
        // player and records its ID.
        RoomBall rb = RoomBallMgr.Instance().CreateRoomBall(ballID, this);
        rb.gameObject.tag = GameDefine.TAG_PLAYER;
        rb.gameObject.layer = LayerMask.NameToLayer(GameDefine.NORMALPLAYER_LAYER);
        rb.gameObject.name = ballID.ToString();
        rb.transform.SetParent(this.transform);
        rb.transform.localPosition = Vector3.zero;
        rb.transform.localScale = Vector3.one;
        rb.transform.localRotation = Quaternion.identity;
        // Each new ball reports weight changes to BallWeight, which does nothing here and can be
        // overridden.
        rb.m_eventWeight += BallWeight;
        m_listBalls.Add(ballID);

        return rb;
    }

    public bool IsSelf(ushort ballID)
    {
        for (int i = 0; i < m_listBalls.Count; ++i)
        {
            if (m_listBalls[i] == ballID)
            {
                return true;
            }
        }

        return false;
    }

    public virtual bool Die
    {
        get { return m_bIsDie; }
        set { m_bIsDie = value; }
    }

    public virtual void DeleteBall(ushort ballID)
    {
        // The ID leaves this list before the manager deletes the ball, so handlers of the
        // manager's destroy events no longer see it among this player's balls.
        m_listBalls.Remove(ballID);

        RoomBallMgr.Instance().DeleteRoomBall(ballID);

        // Losing the last ball marks the player dead; the flag is set directly, not through the
        // virtual Die setter.
        if (m_listBalls.Count <= 0)
        {
            m_bIsDie = true;
        }
    }

    /// <summary>
    /// Deletes every ball through the manager, raising its destroy events for each, but does not
    /// mark the player dead.
    /// </summary>
    public void ClearBall()
    {
        for (int i = 0; i < m_listBalls.Count; i++)
        {
            RoomBallMgr.Instance().DeleteRoomBall(m_listBalls[i]);
        }
        m_listBalls.Clear();
    }

    public int GetPlayerCount()
    {
        return m_listBalls.Count;
    }

    public List<ushort> GetPlayers()
    {
        return m_listBalls;
    }

    private void ComputeSumWeight()
    {
        m_fSumWeight = 0.0f;

        for (int i = 0; i < m_listBalls.Count; i++)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (rb == null)
            {
                continue;
            }
            m_fSumWeight += rb.GetWeight();
        }
    }

    public ushort MainBallID
    {
        get { return m_nMainBall; }
        set
        {
            m_nMainBall = value;
            if (m_mainBallChange != null)
            {
                m_mainBallChange(m_nMainBall);
            }
        }
    }

    protected virtual void BallWeight(ushort ballID, float w)
    {
    }

    public void InitHideState(bool b)
    {
        m_bHideState = b;
    }
    public void InitWeaken(float f)
    {
        m_fWeaken = f;
    }
    public void InitHideSpeedOperate(float f)
    {
        m_fHideSpeedOperate = f;
    }
    public delegate void EventSkillActive(bool bActive);
    public EventSkillActive m_eventSkillActive;
    public delegate void EventOnLine(bool bOn);
    public EventOnLine m_eventOnLine;

    bool m_bOnLine = true;
    public bool OnLine
    {
        get { return m_bOnLine; }
        set
        {
            // Online pushes 1 and offline pushes 0.5 to the alpha event; the Start handler ignores
            // that value and recomputes through GetAlpha.
            m_bOnLine = value;
            if (m_eventAlphaOperate != null)
            {
                m_eventAlphaOperate(m_bOnLine ? 1.0f : 0.5f);
            }
            if (m_eventOnLine != null)
            {
                m_eventOnLine(m_bOnLine);
            }
        }
    }

    void Start()
    {
        // Subscribed here so every alpha change, from the hide timer or the online state,
        // re-applies alpha to this player's materials.
        m_eventAlphaOperate += EventAlphaStateOperate;
    }

    private void RefreshXin(bool bAdd)
    {
        for (int i = 0; i < m_listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (rb != null)
            {
                // Every ball shows the new life count; the effect is attached only when lives went
                // up.
                rb.m_nameComponent.SetXin(m_sLifes, bAdd);
                if (bAdd)
                {
                    rb.AttachEffect(2006, rb.m_nameComponent.transform, Quaternion.identity, Vector3.one, new Vector3(0.4f, 0.5f, -0.5f));
                }
            }
        }
    }

    /// <summary>
    /// Mean offset of the balls from the given point; the sum is divided by the full ID count, so
    /// missing balls pull the result toward zero.
    /// </summary>
    public Vector2 ArgDir(Vector2 v2Point)
    {
        Vector2 v2Res = Vector2.zero;
        for (int i = 0; i < m_listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (rb != null)
            {
                v2Res.x += rb.transform.position.x - v2Point.x;
                v2Res.y += rb.transform.position.y - v2Point.y;
            }
        }

        if (m_listBalls.Count > 0)
        {
            v2Res.x = v2Res.x / m_listBalls.Count;
            v2Res.y = v2Res.y / m_listBalls.Count;
        }

        return v2Res;
    }

    public bool HasBallInViewPort()
    {
        for (int i = 0; i < m_listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (rb != null)
            {
                Vector3 v3 = Camera.main.WorldToViewportPoint(rb.transform.position);
                // Strictly inside the main camera's viewport; a ball exactly on an edge does not
                // count.
                if (v3.x < 1 && v3.x > 0 && v3.y < 1 && v3.y > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void UseEmoji(int id)
    {
        for (int i = 0; i < m_listBalls.Count; ++i)
        {
            RoomBall rb = RoomBallMgr.Instance().GetRoomBall(m_listBalls[i]);
            if (rb != null)
            {
                rb.m_emojiComponent.DoEmoji(id);
            }
        }
    }

}
