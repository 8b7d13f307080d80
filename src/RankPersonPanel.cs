/*
 * Shows the name, id, signature and head icon of the player held in RankPersonInfoMgr. Awake finds
 * the child texts and builds one head icon item. Enabling the page redraws it from the manager, so
 * the data must be set before the page opens, or Refresh called afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile of the player open in RankInfoPanel: name, id and signature.
/// </summary>
public class RankPersonPanel : MonoBehaviour
{
    static RankPersonPanel m_instance;

    private Text m_textName;
    private Text m_textID;
    private Text m_textSignature;
    private HeadIconItem m_hItem;

    public static RankPersonPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_textID = transform.Find("ID").GetComponent<Text>();
        m_textSignature = transform.Find("Signature").GetComponent<Text>();
        m_hItem = HeadIconMgr.Instance.NewHeadIconItem(transform.Find("HeadIcon"));
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        // Only a shown page refreshes; Refresh can also be called directly when the viewed player
        // changes.
        if (bEnable)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        RankPersonInfoMgr info = RankPersonInfoMgr.Instance();
        m_textName.text = info.m_attr.strName;
        m_textID.text = info.PlayerID.ToString();
        m_textSignature.text = info.m_attr.strSignature;
        m_hItem.SetData(info.PlayerID, info.m_attr.sHeadIconID);
    }
}
