using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the head icon widgets that rows and panels put under their icon object.
/// </summary>
public class HeadIconMgr
{
    private static HeadIconMgr m_instance = null;

    public static HeadIconMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HeadIconMgr();
            }
            return m_instance;
        }
    }

    public HeadIconItem NewHeadIconItem(Transform tfParent)
    {
        GameObject go = new GameObject("HeadIconItem");
        go.transform.SetParent(tfParent, false);
        go.AddComponent<Image>();
        return go.AddComponent<HeadIconItem>();
    }
}
