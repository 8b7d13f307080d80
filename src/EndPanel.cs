/*
 * Rebuilds the result list from the match results. Each call destroys the earlier rows, clones the
 * PlayerInfo template once per result under the same parent, fills each clone and opens the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The results of a match: a PlayerInfo row a player; closing it goes back to the hall.
/// </summary>
public class EndPanel : UIPanel
{
    private static EndPanel m_instance = null;
    private Transform m_tfTemplate;
    private List<GameObject> m_listRows = new List<GameObject>();

    public static EndPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_tfTemplate = transform.Find("List/PlayerInfo");
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
        {
            GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Hall);
        });
    }

    public void SetResult(List<msg_class.result> results)
    {
        for (int i = 0; i < m_listRows.Count; ++i)
        {
            Destroy(m_listRows[i]);
        }
        m_listRows.Clear();
        for (int i = 0; i < results.Count; ++i)
        {
            GameObject go = Instantiate(m_tfTemplate.gameObject);
            // Rows share the template's parent, and passing false keeps their local layout instead
            // of their world position.
            go.transform.SetParent(m_tfTemplate.parent, false);
            // Shown explicitly because a clone takes the template's active state.
            go.SetActive(true);
            go.GetComponent<PlayerInfo>().SetData(results[i]);
            m_listRows.Add(go);
        }
        SetEnable(true);
    }
}
