/*
 * Moves its object in a straight line at constant speed to a target over a given time. At the end
 * it snaps to the target and raises m_eventTrack, and Update advances only while time is left.
 */
using UnityEngine;

public class TrackComponent : MonoBehaviour 
{
    public delegate void EventTrack();

    public RoomBall m_roomBall;
    Vector3 m_targetPosition = Vector3.zero;

    Vector3 m_vSpeed = Vector3.zero;
    float m_fLeftTime = 0;

    public EventTrack m_eventTrack;


    public void Initialize()
    {
        m_eventTrack = null;
        m_targetPosition = Vector3.zero;
        m_vSpeed = Vector3.zero;
        m_fLeftTime = 0;
    }

	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
        if (m_fLeftTime > 0)
        {
            m_fLeftTime -= Time.deltaTime;
            transform.position += m_vSpeed * Time.deltaTime;

            if (m_fLeftTime <= 0)
            {
                // The last step can overshoot by up to one frame's motion, so the position is set
                // to the target exactly.
                transform.position = m_targetPosition;

                if (m_eventTrack != null)
                {
                    m_eventTrack();
                }
            }
        }
    }

    public void TrackPosition(Vector3 position, float useTime)
    {
        // Replaces any pending callback. The speed is computed from the current position: from
        // (0,0,0) to (10,0,0) in 2 s gives 5 units per second.
        m_eventTrack = null;
        m_targetPosition = position;
        m_vSpeed = (m_targetPosition - transform.position) / useTime;
        m_fLeftTime = useTime;
    }

    public void TrackPosition(Vector3 position, float useTime, EventTrack et)
    {
        // Adds to earlier callbacks rather than replacing them; Initialize or the first overload
        // clears them.
        m_eventTrack += et;
        m_targetPosition = position;
        m_vSpeed = (m_targetPosition - transform.position) / useTime;
        m_fLeftTime = useTime;
    }
}
