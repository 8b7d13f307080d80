/*
 * Moves its object in x and y, keeping z, to either a fixed point or a Transform it follows, over
 * m_fTrackTime seconds. At the end it disables itself and raises m_eventMoveEnd. The static
 * helpers either add the component or reset an existing one with Init before setting the target,
 * so each call starts a fresh run with only the new callback. Stop disables the component without
 * raising the callback.
 */
using UnityEngine;

public class TrackPlayer : MonoBehaviour
{
    public delegate void MoveEnd();

    Transform m_tfTarget;
    public MoveEnd m_eventMoveEnd;

    public float m_fTrackTime = 0.3f;
    public float m_fHasTrackTime = 0;
    Vector3 m_lastTargetPosition = Vector3.zero;


    Vector2 m_currentPos = Vector2.zero;
    Vector2 m_v2lastTargetPosition = Vector2.zero;
    Vector3 m_v3FinalPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
    }

    public void Init()
    {
        // Re-enables the component, since a finished or stopped run leaves it disabled.
        enabled = true;
        m_fHasTrackTime = 0;
        m_tfTarget = null;
        m_lastTargetPosition = Vector3.zero;
        m_eventMoveEnd = null;
    }

    public static void TrackTransform(GameObject self, Transform tf, float fUseTime, MoveEnd actionMoveEnd)
    {
        TrackPlayer trackPlayer = self.GetComponent<TrackPlayer>();
        if (trackPlayer == null)
        {
            trackPlayer = self.AddComponent<TrackPlayer>();
        }
        else
        {
            trackPlayer.Init();
        }

        trackPlayer.SetTarget(tf, fUseTime, actionMoveEnd);
    }

    public static void TrackPosition(GameObject self, Vector3 position, float fUseTime, MoveEnd actionMoveEnd)
    {
        TrackPlayer trackPlayer = self.GetComponent<TrackPlayer>();
        if (trackPlayer == null)
        {
            trackPlayer = self.AddComponent<TrackPlayer>();
        }
        else
        {
            trackPlayer.Init();
        }

        trackPlayer.TargetPosition(position, fUseTime, actionMoveEnd);
    }

    public static void Stop(GameObject self)
    {
        TrackPlayer trackPlayer = self.GetComponent<TrackPlayer>();
        if (trackPlayer != null)
        {
            trackPlayer.enabled = false;
        }
    }

    void Update()
    {
        // Refreshes the followed target first, so this frame aims at the target's current
        // position.
        UpdatePosition();

        m_fHasTrackTime += Time.deltaTime;

        m_currentPos.Set(transform.position.x, transform.position.y);
        m_v2lastTargetPosition.Set(m_lastTargetPosition.x, m_lastTargetPosition.y);
        // Lerps from the current position rather than the start, with a growing fraction, so the
        // motion eases out. For example, with 0.3 s total and 0.15 s elapsed, the step covers half
        // the remaining gap. Lerp clamps the fraction at 1, so the final frame lands on the
        // target.
        Vector2 tPos = Vector2.Lerp(m_currentPos, m_v2lastTargetPosition, m_fHasTrackTime / m_fTrackTime);
        m_v3FinalPos.Set(tPos.x, tPos.y, transform.position.z);

        transform.position = m_v3FinalPos;

        if (m_fHasTrackTime >= m_fTrackTime)
        {
            enabled = false;

            if (m_eventMoveEnd != null)
            {
                m_eventMoveEnd();
            }
        }
    }

    public void SetTarget(Transform tf, float fTrackTime, MoveEnd actionMoveEnd)
    {
        // tf's position is read right away, so tf must not be null; later frames follow it through
        // UpdatePosition.
        m_fTrackTime = fTrackTime;
        m_tfTarget = tf;
        m_lastTargetPosition = m_tfTarget.position;

        // Using += relies on Init, or a freshly added component, having cleared any earlier
        // callbacks.
        m_eventMoveEnd += actionMoveEnd;
    }

    public void TargetPosition(Vector3 pos, float fTrackTime, MoveEnd actionMoveEnd)
    {
        m_fTrackTime = fTrackTime;
        m_lastTargetPosition = pos;

        m_eventMoveEnd += actionMoveEnd;
    }

    void UpdatePosition()
    {
        if (m_tfTarget != null)
        {
            m_lastTargetPosition = m_tfTarget.position;
        }

    }
}
