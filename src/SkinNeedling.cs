/*
 * A scene element with a trigger box collider and an asynchronously loaded image. Its weight gets
 * a small offset from its ball ID, and InitPosition turns that weight into a z value. Start adds
 * the collider and image once per component, so an object reused from a pool keeps both.
 */
using UnityEngine;

public class SkinNeedling : MonoBehaviour
{
    private ushort m_nBallID;
    public ushort BallID{ get{ return m_nBallID; } set{ m_nBallID = value; } }

    private float m_fWeight;
    public float Weight{ get{ return m_fWeight; } 
		set
		{ 
			m_fWeight = value; 
			// Adds ID/10000 so equal weights still differ: weight 5 with ID 12 becomes 5.0012.
			// BallID must be set before Weight for the offset to use it.
			m_fWeight += m_nBallID / 10000f;
		} 
	}

	public void InitPosition( float x , float y)
	{
        // Uses the offset weight, so Weight should be set before placement.
        transform.position = new Vector3( x , y , GameDefine.GetZWithWeight( Weight ) );
	}

	// Use this for initialization
	void Start ()
	{
        InitPhysics();
        InitImage();
	}

	protected virtual void InitPhysics ()
	{
		BoxCollider bc = this.gameObject.AddComponent<BoxCollider>();
        bc.center = Vector3.zero;
		bc.size = GameDefine.SIZE_ELEMENT_BOXCOLLIDER;
        bc.isTrigger = true;
	}
	
	protected virtual void InitImage ()
	{
        ResLoadMgr.Instance().LoadRes( "skinneedling" , BundleResType.BundleResType_Prefab , ( br ) => 
        {
            GameObject objImage = GameObject.Instantiate( br.m_resObj ) as GameObject;
            objImage.transform.parent = transform;
            objImage.transform.localPosition = Vector3.zero;
            objImage.transform.rotation = Quaternion.identity;
		} );
	}
}
