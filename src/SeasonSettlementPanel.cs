/*
 * Singleton panel: Awake stores the instance and makes the close button hide the panel, and
 * Refresh writes one SeasonMatchData into the info text before showing it.
 */
using UnityEngine.UI;

/// <summary>
/// Shows the result of the last season once.
/// </summary>
public class SeasonSettlementPanel : UIPanel
{
    private static SeasonSettlementPanel m_instance;

    private Text m_textInfo;

    public static SeasonSettlementPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textInfo = transform.Find("Info").GetComponent<Text>();
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
        {
            SetEnable(false);
        });
    }

    public void Refresh(SeasonMatchData data)
    {
        // Two lines: the previous season's grade, stars and rank, then the current season's grade
        // and stars.
        m_textInfo.text = "上赛季：" + data.hisgrade + "段" + data.hisstar + "星  排名" + data.hisrankno + "\n本赛季：" + data.nowgrade + "段" + data.nowstar + "星";
        SetEnable(true);
    }
}
