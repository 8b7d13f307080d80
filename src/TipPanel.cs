/*
 * Fills the info text for the given tip and then opens the panel.
 */
using UnityEngine.UI;

/// <summary>
/// Shows the explanation of a screen.
/// </summary>
public class TipPanel : UIPanel
{
    private static TipPanel m_instance;

    private Text m_textInfo;

    public static TipPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textInfo = transform.Find("Info").GetComponent<Text>();
    }

    public void SetTipInfo(EInfoTip eTip)
    {
        // Only GoodGift has a text here; any other value leaves the previous text in place.
        switch (eTip)
        {
            case EInfoTip.GoodGift:
                m_textInfo.text = "每日累积充值达到目标即可领取奖励，每日刷新。";
                break;
        }
        SetEnable(true);
    }
}
