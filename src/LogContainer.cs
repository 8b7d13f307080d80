using UnityEngine;

/// <summary>
/// A row of the match log page.
/// </summary>
public class LogContainer : MonoBehaviour
{
    private LogResult m_data;
    private int m_nIndex;

    public void SetData(LogResult data, int nIndex, bool bShow)
    {
        m_data = data;
        m_nIndex = nIndex;
        gameObject.SetActive(bShow);
    }
}
