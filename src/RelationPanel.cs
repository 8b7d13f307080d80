using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friends screen: the players you follow (ChatMgr's list, named by the server), one row each;
/// LastOpenName is the panel it was opened from. Opened from the chat, a chosen player's
/// conversation opens there.
/// </summary>
public class RelationPanel : UIPanel
{
    static RelationPanel m_instance;

    string m_strLastOpenName;
    Transform m_tfItem;
    List<GameObject> m_listItem = new List<GameObject>();

    public static RelationPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        m_tfItem = transform.Find("List/Item");
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => Choose(null));
    }

    public string LastOpenName
    {
        set
        {
            m_strLastOpenName = value;
        }
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            ServerMsgMgr.Instance().RequestRoleIcons(ChatMgr.Instance.GetAttentionList());
        }
    }

    public void Refresh(List<ChatUserData> list)
    {
        foreach (GameObject go in m_listItem)
        {
            Destroy(go);
        }
        m_listItem.Clear();
        foreach (ChatUserData data in list)
        {
            GameObject go = Instantiate(m_tfItem.gameObject, m_tfItem.parent);
            go.SetActive(true);
            go.transform.Find("Name").GetComponent<Text>().text = data.NickName;
            go.GetComponent<Button>().onClick.AddListener(() => Choose(data));
            m_listItem.Add(go);
        }
    }

    // Closes; back in the chat, the chosen player's conversation opens.
    void Choose(ChatUserData data)
    {
        SetEnable(false);
        if (m_strLastOpenName != "ChatPanel")
        {
            return;
        }
        m_strLastOpenName = string.Empty;
        MoneyInfoPanel.Instance().SetEnable(true);
        if (data != null)
        {
            string strChannel = ThirdInterFace.Instance().GetChannelID();
            ChatPanel.Instance().ReqCreateConversation(strChannel, data.RoleId + "_" + strChannel, "single");
        }
    }
}
