using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stall of the red-packet panel: the yuan it exchanges.
/// </summary>
public class HBExchangeItem : MonoBehaviour
{
    private int m_nID;
    private Text m_textMoney;

    void Awake()
    {
        m_textMoney = transform.Find("Text").GetComponent<Text>();
    }

    public void SetID(int nID)
    {
        m_nID = nID;
        m_textMoney.text = nID + "元";
    }
}
