/*
 * One row of the conversation list. Refresh binds it to a chat target and shows the target's user
 * name. RefreshInfo later replaces that with the server's nickname, friend flag and head icon. A
 * click clears the row's red dot and asks ChatPanel to open the conversation by app key, id and
 * type.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of ChatPanel's conversation list: a click opens the conversation.
/// </summary>
public class ConversationItem : MonoBehaviour
{
    private Transform m_tfBGMark;
    private Transform m_tfRedDot;
    private Text m_textName;
    private HeadIconItem m_hItem;

    private ChatTarget m_target;
    private bool m_bOpenState;
    /// <summary>
    /// Set only through ShowRedDot, so it always matches whether the red dot is shown.
    /// </summary>
    private bool m_bHasNewMsg;
    /// <summary>
    /// Stays 0 until RefreshInfo supplies the server's value.
    /// </summary>
    private ushort m_uIsFriend;

    void Awake()
    {
        m_tfBGMark = transform.Find("ImgClickMark");
        m_tfRedDot = transform.Find("focusnotice");
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_hItem = HeadIconMgr.Instance.NewHeadIconItem(transform.Find("HeadIcon"));
        transform.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public bool OpenState
    {
        get
        {
            return m_bOpenState;
        }
        set
        {
            m_bOpenState = value;
        }
    }

    public bool HasNewMsg
    {
        get
        {
            return m_bHasNewMsg;
        }
    }

    // The row's player as the server last named him, and whether he is followed.
    public string NickName
    {
        get
        {
            return m_textName.text;
        }
    }

    public ushort IsFriend
    {
        get
        {
            return m_uIsFriend;
        }
    }

    public void ShowConvBGMark(bool bShow)
    {
        m_tfBGMark.gameObject.SetActive(bShow);
    }

    public void ShowRedDot(bool bShow)
    {
        m_bHasNewMsg = bShow;
        m_tfRedDot.gameObject.SetActive(bShow);
    }

    public void Refresh(ChatTarget target)
    {
        m_target = target;
        m_textName.text = target.UserName;
    }

    public void RefreshInfo(ulong uRoleID, ushort uIconID, string strNickName, ushort uIsFriend)
    {
        m_textName.text = strNickName;
        m_uIsFriend = uIsFriend;
        // The icon id is narrowed to short, so ids above 32767 wrap; for example, 40000 becomes
        // -25536.
        m_hItem.SetData(uRoleID, (short)uIconID);
    }

    void OnClick()
    {
        ShowRedDot(false);
        // The channel is the second piece of the target's user name as SplitString cuts it, and it
        // selects the app key.
        string strChannel = ChatMgr.Instance.SplitString(m_target.UserName)[1];
        ChatPanel.Instance().SetConvItemActiveState(ChannelAppKey.GetAppKey(strChannel), m_target.ConvID, m_target.ConvType, m_target.UserName);
    }
}
