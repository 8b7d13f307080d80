using UnityEngine;

/// <summary>
/// The game's own push notices, shown through a button in the hall.
/// </summary>
public class InternalPushMgr
{
    private static InternalPushMgr m_instance = null;

    private Transform m_tfShow = null;

    public static InternalPushMgr Instance()
    {
        if (m_instance == null)
        {
            m_instance = new InternalPushMgr();
        }
        return m_instance;
    }

    public void BindShow(Transform tfShow)
    {
        m_tfShow = tfShow;
    }

    /// <summary>
    /// Shows the button only when there is a notice to push; the server sends none here.
    /// </summary>
    public void CheckNotice()
    {
        if (m_tfShow != null)
        {
            m_tfShow.gameObject.SetActive(false);
        }
    }
}
