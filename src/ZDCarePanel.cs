/*
 * Shows the care list. Enabling the panel requests the list from the server. ZDMgr's list event
 * then redraws the rows, an add event re-requests the full list, and a remove event deletes the
 * matching row locally. Rows are pooled: Refresh hides them all, reuses them in order and creates
 * new ones from a hidden template only when the list grows. Each row opens the recruit-info panel
 * and requests details for its id when clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using msg_class;

public class ZDCarePanel : MonoBehaviour
{
    private static ZDCarePanel m_instance;
    private Transform m_tfCare;
    private Transform m_tfParent;
    private List<ZDCareItem> m_listCareItem = new List<ZDCareItem>();

    public static ZDCarePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_tfParent = transform.Find("Scroll View/Viewport/Content");
        m_tfCare = m_tfParent.Find("ZDCareItem");
        m_tfCare.gameObject.SetActive(false);

        // Subscribed for the component's whole lifetime, so events also arrive while the panel is
        // hidden; Refresh ignores them then.
        ZDMgr.Instance().m_eventGetCareListInfo += Refresh;
        ZDMgr.Instance().m_eventRemoveCare += OnRemoveCare;

        ZDMgr.Instance().m_eventAddCare += OnAddCare;
    }

    void OnDestroy()
    {
        ZDMgr.Instance().m_eventGetCareListInfo -= Refresh;
        ZDMgr.Instance().m_eventRemoveCare -= OnRemoveCare;
        ZDMgr.Instance().m_eventAddCare -= OnAddCare;
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        if(bEnable)
        {
            ServerMsgMgr.Instance().ZDGetAttentions();
        }
    }

    /// <summary>
    /// The id is not used; the whole list is requested again and redrawn by Refresh.
    /// </summary>
    private void OnAddCare(UInt64 uID)
    {
        ServerMsgMgr.Instance().ZDGetAttentions();
    }

    private void OnRemoveCare(UInt64 uID)
    {
        for(int i = 0 ; i < m_listCareItem.Count ; ++i)
        {
            if(m_listCareItem[i].GetID() == uID)
            {
                ZDCareItem item = m_listCareItem[i];
                // Stops after the first match, since the list has just been changed; the pool
                // shrinks by one row.
                m_listCareItem.Remove(item);
                Destroy(item.gameObject);
                break;
            }
        }
    }

    private void Refresh(List<zhandui> list)
    {
        // A hidden panel keeps its old rows; the next SetEnable(true) requests fresh data.
        if (gameObject.activeSelf == false)
            return;
        int nSize = m_listCareItem.Count;
        for(int i = 0 ; i < nSize ; ++i)
        {
            m_listCareItem[i].gameObject.SetActive(false);
        }

        // Example: with 5 pooled rows, a list of 3 reuses the first 3 and leaves 2 hidden. A list
        // of 7 reuses all 5 and appends 2 new rows.
        for(int i = 0 ; i < list.Count ; ++i)
        {
            if(i < nSize)
            {
                m_listCareItem[i].gameObject.SetActive(true);
                m_listCareItem[i].SetData(list[i]);
            }
            else
            {
                ZDCareItem item = NewCareItem();
                item.SetData(list[i]);
                m_listCareItem.Add(item);
            }
        }
    }

    private ZDCareItem NewCareItem()
    {
        GameObject go = GameObject.Instantiate<GameObject>(m_tfCare.gameObject);
        go.SetActive(true);
        Vector3 lastScale = go.transform.localScale;
        go.transform.SetParent(m_tfParent);
        go.transform.localScale = lastScale;
        // The GameObject is active, so ZDCareItem's Awake runs inside AddComponent and its fields
        // are found before SetData.
        return go.AddComponent<ZDCareItem>();
    }

}

public class ZDCareItem : MonoBehaviour
{
    private Button m_btn;
    private Image m_imgIcon;
    private Text m_textName;
    private Text m_textID;
    private Text m_textRank;
    private Text m_textFans;
    private Text m_textMembers;
    private Text m_textScore;
    private Text m_textLeaderName;
    private UInt64 m_uID;

    void Awake()
    {
        m_imgIcon = transform.Find("IconBg/Icon").GetComponent<Image>();
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_textID = transform.Find("ID").GetComponent<Text>();
        m_textRank = transform.Find("Rank").GetComponent<Text>();
        m_textFans = transform.Find("Fans").GetComponent<Text>();
        m_textMembers = transform.Find("Members").GetComponent<Text>();
        m_textScore = transform.Find("Score").GetComponent<Text>();
        m_textLeaderName = transform.Find("LeadName").GetComponent<Text>();
        m_btn = transform.GetComponent<Button>();
        m_btn.onClick.AddListener(()=>{
          OnClick();
        });
    }
    /// <summary>
    /// The panel is enabled before the request, so it is active when the reply arrives.
    /// </summary>
    private void OnClick()
    {
        ZDViewRecuitInfoPanel.Instance().SetEnable(true);
        ServerMsgMgr.Instance().ZDViewInfo(m_uID);
    }

    public UInt64 GetID()
    {
        return m_uID;
    }

    public void SetData(zhandui info)
    {
        // Kept for GetID, which OnRemoveCare matches against.
        m_uID = info.zhanduiid;
        m_textScore.text = info.score.ToString();
        m_textLeaderName.text = info.leader;
        m_textFans.text = info.attentions.ToString();
        m_textID.text = m_uID.ToString();
        m_textName.text = info.zhanduiname;
        // A rank of zero or less shows a fixed text in place of a number.
        m_textRank.text = info.rankno > 0 ? info.rankno.ToString() : "未上榜";
        // Members appear as current/maximum, e.g. 12 and 30 give "12/30".
        m_textMembers.text = string.Format("{0:d}/{1:d}", info.members,info.maxnum);
        Protozdicon icon = Singleton<ProtoManager>.instance.ProtoZDIconTable.get(info.icon);
        // The icon loads asynchronously; a result that is not a Texture2D keeps the previous
        // sprite.
        ResLoadMgr.Instance().LoadRes(icon.icon, BundleResType.BundleResType_Icon, (BundleRes br) =>
        {
            Texture2D texture = br.m_resObj as Texture2D;
            if (texture == null)
                return;
            m_imgIcon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        });
    }
}
