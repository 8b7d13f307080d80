/*
 * Opening the panel asks FireHallMgr for the exchange records, and RefreshData replaces the whole
 * list text with one line per record.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The exchange log: asks for it on open and lists each exchange.
/// </summary>
public class FireChangeRecordPanel : UIPanel
{
    private static FireChangeRecordPanel m_instance;

    private Text m_textRecords;

    public static FireChangeRecordPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
        m_textRecords = transform.Find("Records").GetComponent<Text>();
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            // Every opening sends a new request, not just the first. The old text stays until
            // RefreshData replaces it.
            FireHallMgr.Instance().RequestFireChangeData();
        }
    }

    public void RefreshData(List<FireChangeRecord> listRecord)
    {
        string strRecords = string.Empty;
        foreach (FireChangeRecord record in listRecord)
        {
            // For example, code AB12 with money 5 gives "AB12  5元" and a newline. An empty list
            // clears the text.
            strRecords += record.strChangeCode + "  " + record.dMoney + "元\n";
        }
        m_textRecords.text = strRecords;
    }
}
