using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One honour row of a team profile (UI/ZDHonorContainer).
/// </summary>
public class ZDHonorContainer : MonoBehaviour
{
    Text m_textName = null;

    void Awake()
    {
        m_textName = transform.Find("Name").GetComponent<Text>();
    }

    public void SetData(msg_class.zhdui_honor data)
    {
        m_textName.text = data.honorname;
    }
}
