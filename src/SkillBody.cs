/*
 * Moves a skill projectile object. InitPosition places it, Start loads its image asynchronously as
 * a child, and Chase gives it a target point and a time budget. Update spends that budget by
 * moving toward the point at constant speed and facing along its path. When the budget runs out
 * the chase ends and the object stops; FlyEndDestroy removes it.
 */
using UnityEngine;
using msg_class;

public class SkillBody : MonoBehaviour
{
    private PosChase m_posChase;

    private float m_fSpeed  =   0f;

    private Vector3 m_v3ChaseDir = Vector3.zero;

	public void InitPosition( float x , float y)
	{
        transform.position = new Vector3( x , y , GameDefine.GetZWithWeight( 1 ) );
	}

	void Start ()
	{
        InitImage();
	}
	
	void Update ()
	{
        if (m_posChase != null)
        {
            // The target z is 0 while the body's own z comes from GetZWithWeight, so both the
            // direction here and the distance in Chase include that z gap.
            m_v3ChaseDir.Set( m_posChase.fX , m_posChase.fY , 0 );
            Vector3 dir = m_v3ChaseDir - transform.position;
            transform.position += dir.normalized * m_fSpeed * Time.deltaTime;
            // Rotates the +x axis onto the travel direction, so the image faces where it moves.
            transform.rotation = Quaternion.FromToRotation( Vector3.right , dir.normalized );

            m_posChase.usedTime -= Time.deltaTime;
            if (m_posChase.usedTime <= 0)
            {
                m_posChase = null;
            }
        }
	}

	protected virtual void InitImage ()
	{
        ResLoadMgr.Instance().LoadRes( "blast_claw" , BundleResType.BundleResType_Prefab , ( br ) => 
        {
            GameObject objImage = GameObject.Instantiate( br.m_resObj ) as GameObject;
            objImage.transform.parent = transform;
            objImage.transform.localPosition = Vector3.zero;
            objImage.transform.rotation = Quaternion.identity;
		} );
	}

	/// <summary>
    /// 追逐点
	/// </summary>
	/// <param name="fX">F x.</param>
	/// <param name="fY">F y.</param>
    /// <param name="usedTime">Used time.</param>
    public void Chase( float fX , float fY , ushort usedTime )
    {
        m_posChase = new PosChase();
        m_posChase.fX = fX;
        m_posChase.fY = fY;
        // Milliseconds to seconds; usedTime must be positive, since the speed below divides by it.
        m_posChase.usedTime = usedTime / 1000f;

        // Speed is set so the distance is covered in the given time: 5 units over 500 ms gives 0.5
        // s and a speed of 10.
        m_fSpeed = Vector3.Distance( transform.position , new Vector3( fX , fY , 0 ) ) / m_posChase.usedTime;
    }

	public void FlyEndDestroy()
	{
		Destroy (this.gameObject);
	}
}
