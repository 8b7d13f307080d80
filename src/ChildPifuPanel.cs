/*
 * Shows one skin's name and lets the player preview its vestments. SetData stores the skin and
 * opens the panel, and the show button later reads that stored skin to fill VestmentShowPanel.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Shows a skin of the player's balls, and opens the preview of its vestments.
/// </summary>
public class ChildPifuPanel : UIPanel
{
    private static ChildPifuPanel m_instance = null;

    private Text m_textName;
    private Protoskin m_data;

    public static ChildPifuPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textName = transform.Find("Name").GetComponent<Text>();
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
        transform.Find("ButtonShow").GetComponent<Button>().onClick.AddListener(() =>
        {
            VestmentShowPanel.Instance().SetEnable(true);
            // A skin with no clothes list previews an empty list instead of passing null.
            VestmentShowPanel.Instance().SetVestmentShow(m_data.clothes ?? new List<int>());
        });
    }

    public void SetData(Protoskin data)
    {
        m_data = data;
        m_textName.text = data.name;
        SetEnable(true);
    }
}
