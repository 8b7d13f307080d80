/*
 * Holds one spore's ID, owner, weight and image name, and manages its trigger collider and visual
 * child. SporeMgr either creates it or reuses it, calling Init on reuse to re-enable the collider,
 * then sets BallID, OwnerID and the image; it calls DisablePhysics when recycling. FlyEndDestroy
 * hands the spore back through SporeMgr by its BallID.
 */
using UnityEngine;

public class Spore : MonoBehaviour {
    private ushort m_nBallID                             = 0;
    private ulong  m_uOwnerID                            = 0;
    private float  m_fWeight                             = 1;
    private string m_strImageRes                         = string.Empty;

    public ushort BallID
    {
        get{ return m_nBallID;}
        set{ m_nBallID = value;}
    }
    public ulong OwnerID
    {
        get{ return m_uOwnerID;}
        set{ m_uOwnerID = value;}
    }
    public float Weight
    {
        get { return m_fWeight; }
        set { m_fWeight = value; }
    }
    public string StrImageRes
    {
        get { return m_strImageRes; }
        set { m_strImageRes = value; }
    }
    
    public void InitPosition(float x,float y)
    {
        transform.position = new Vector3(x, y, GameDefine.GetSporeZWithWeight());
    }
    public void FlyEndDestroy()
    {
        SporeMgr.Instance().DestroySpore(BallID);
    }
    void Start(){
        InitPhysics();
    }
    public void Init(){
        InitPhysics();
        TrackAcceleratePlayer trackAcc = gameObject.GetComponent<TrackAcceleratePlayer>();
        if (trackAcc != null)
            trackAcc.enabled = false;
    }
    private void InitPhysics(){
        // The box collider is added only once per GameObject; later calls just re-enable it,
        // undoing DisablePhysics.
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
    public void DisablePhysics()
    {
        Collider c = gameObject.GetComponent<Collider>();
        if(c!=null)
        {
            c.enabled = false;
        }
    }
    public void SetImage(string strImage)
    {
        // An unchanged name means the prefab child is already attached, which is why a spore
        // reused from the per-image pool does not load it again.
        if (StrImageRes != strImage)
        {
            StrImageRes = strImage;

            // Loading is asynchronous; the child is parented and zeroed inside the callback, so it
            // appears only once the bundle has loaded.
            ResLoadMgr.Instance().LoadRes(StrImageRes, BundleResType.BundleResType_Prefab, delegate(BundleRes br)
            {
                GameObject obj = Instantiate(br.m_resObj) as GameObject;
                obj.transform.parent = this.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.rotation = Quaternion.identity;
            });
        }
    }
}
