// Stand-in for the iTween plug-in: MoveTo slides an object to a position over "time" seconds of
// game time (linear), then sends "oncomplete" to "oncompletetarget". Keys are case-insensitive, as
// iTween lower-cases them.
using System.Collections;
using UnityEngine;

/// <summary>
/// Slides the object linearly and ignores keys such as delay, easetype and looptype, which iTween
/// honours; iTween's MoveTo eases with easeOutExpo by default.
/// </summary>
public class iTween : MonoBehaviour
{
    Vector3 m_from;
    Vector3 m_to;
    bool m_local;
    float m_time;
    float m_elapsed;
    string m_onComplete;
    GameObject m_target;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLower()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.m_from = tween.m_local ? target.transform.localPosition : target.transform.position;
        tween.m_to = (Vector3)args["position"];
        tween.m_time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.m_onComplete = args["oncomplete"] as string;
        tween.m_target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float t = m_time <= 0f ? 1f : Mathf.Clamp01(m_elapsed / m_time);
        Vector3 p = m_from + (m_to - m_from) * t;
        if (m_local) transform.localPosition = p;
        else transform.position = p;
        if (t < 1f) return;
        Destroy(this);
        if (m_onComplete != null && m_target != null) m_target.SendMessage(m_onComplete);
    }
}
