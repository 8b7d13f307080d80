using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene component for badges: each frame it asks every registered check and shows or hides its tag.
/// </summary>
public class FocusMgr : MonoBehaviour
{
    public delegate uint FunctionSelectCheck();

    class FocusData
    {
        public Transform m_tfTag;
        public FunctionCheck m_check;
        public FunctionSelectCheck m_selectCheck;
    }

    private static FocusMgr m_instance = null;

    private Dictionary<uint, FocusData> m_dicFocus = new Dictionary<uint, FocusData>();
    private uint m_uIndex = 0;

    public static FocusMgr Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Returns the badge's id, never 0.
    /// </summary>
    public uint RegisterFocusNotice(Transform tfTag, FunctionCheck check, FocusType type)
    {
        FocusData data = new FocusData();
        data.m_tfTag = tfTag;
        data.m_check = check;
        m_dicFocus.Add(++m_uIndex, data);
        return m_uIndex;
    }

    /// <summary>
    /// A badge with variants: the check's value 0 hides the tag, n shows it with only its n-th
    /// child (if it has children).
    /// </summary>
    public uint RegisterFocusSelectNotice(Transform tfTag, FunctionSelectCheck check)
    {
        FocusData data = new FocusData();
        data.m_tfTag = tfTag;
        data.m_selectCheck = check;
        m_dicFocus.Add(++m_uIndex, data);
        return m_uIndex;
    }

    public void RemoveFocusNotice(uint uID)
    {
        FocusData data;
        if (m_dicFocus.TryGetValue(uID, out data))
        {
            data.m_tfTag.gameObject.SetActive(false);
            m_dicFocus.Remove(uID);
        }
    }

    void Update()
    {
        CheckStart();
    }

    /// <summary>
    /// Asks every check now and shows or hides its tag; a tag that several checks share (the
    /// shop's limit-buy and discount) shows while any of them is on.
    /// </summary>
    public void CheckStart()
    {
        HashSet<Transform> shown = new HashSet<Transform>();
        foreach (var i in m_dicFocus)
        {
            if (i.Value.m_check != null)
            {
                if (i.Value.m_check())
                    shown.Add(i.Value.m_tfTag);
                i.Value.m_tfTag.gameObject.SetActive(shown.Contains(i.Value.m_tfTag));
                continue;
            }
            uint uSelect = i.Value.m_selectCheck();
            i.Value.m_tfTag.gameObject.SetActive(uSelect != 0);
            for (int n = 0; n < i.Value.m_tfTag.childCount; n++)
            {
                i.Value.m_tfTag.GetChild(n).gameObject.SetActive(n == uSelect - 1);
            }
        }
    }
}
