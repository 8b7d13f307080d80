using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The statistics page of RankGameInfoPanel: the games played, in all and by mode.
/// </summary>
public class GameTotalContainer : MonoBehaviour
{
    private Text m_textPlayCounts;
    private List<uint> m_listGameInfo;

    void Awake()
    {
        m_textPlayCounts = transform.Find("PlayCounts").GetComponent<Text>();
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
    }

    public void Refresh(ATTR attr)
    {
        m_textPlayCounts.text = attr.nPlayCounts.ToString();
    }

    public void ReceiveData(List<uint> listGameInfo)
    {
        m_listGameInfo = listGameInfo;
    }
}
