/*
 * Fills one chat row for an incoming message with the sender's name, head icon, send time and
 * emoji text, and sizes the bubble behind the text. Awake caches the child widgets by path and
 * wires the buttons, so Refresh must come after it. Refresh splits the sender string into a player
 * ID and an app key. SetText then measures a per-line height before laying out the message, and
 * the resulting TextHeight can be read back through the public property. Clicking the head icon
 * opens the local player's own profile page or asks the server for another player's profile.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ReceiveMsgItem : MonoBehaviour
{
    //自身transform
    private Transform m_tfParent = null;
    //收到聊天文本
    private EmojiText m_textMsg = null;
    //聊天头像
    private Image m_imgIcon = null;

    //语音消息图片
    private Image m_imgVoice = null;

    //消息发送的时间
    private Text m_textMsgTime = null;

    // 聊天室昵称
    private Text m_textNickName = null;
    // 聊天内容背景
    private Image m_imgMsgBG = null;

    //自身按钮
    private Button m_btnSelf = null;
    private Button m_btnFollow = null;
    private Button m_btnKickOut = null;

    //消息相关内容
    private string m_fromAppKey = null;
    private string m_fromUserName = null;
    private string m_iconId = null;
    private string m_receiveMsg = null;
    private string m_nickName = null;

    private string m_owner = null;
    private string m_groupId = null;
    private string m_msgTime = null;

    private float m_fMsglineHeight = 0;
    //消息框的高度
    private float m_fMsgTextHeight = 0;

    private float m_fSigTextHeight = 0;

    private ulong m_playerId;
    private HeadIconItem m_hItem = null;

    void Awake()
    {
        // Paths are fixed to the prefab layout; a missing child makes Find return null and
        // GetComponent throw here.
        m_imgIcon = transform.Find("Icon").GetComponent<Image>();
        m_textMsg = transform.Find("Icon/TextBack/Text").GetComponent<EmojiText>();
        m_imgVoice = transform.Find("Icon/Voice").GetComponent<Image>();
        m_imgMsgBG = transform.Find("Icon/TextBack").GetComponent<Image>();
        m_textMsgTime = transform.Find("Icon/Name/Time").GetComponent<Text>();
        m_textNickName = transform.Find("Icon/Name").GetComponent<Text>();

        m_btnSelf = transform.Find("Icon").GetComponent<Button>();
        m_btnSelf.onClick.AddListener(OnItemClick);
        
        m_btnFollow = transform.Find("Icon/Name/ButtonFollow").GetComponent<Button>();
        m_btnFollow.onClick.AddListener(FollowUser);
        m_btnFollow.gameObject.SetActive(false);

        m_btnKickOut = transform.Find("Icon/TextBack/Text/ButtonKickOut").GetComponent<Button>();
        m_btnKickOut.onClick.AddListener(KickOut);
        m_btnKickOut.gameObject.SetActive(false);
        if (m_hItem == null)
        {
            // One head icon item is created per row and reused by every later Refresh.
            m_hItem = HeadIconMgr.Instance.NewHeadIconItem(m_imgIcon.transform);
        }
        
    }

    public float TextHeight
    {
        get
        {
            return m_fMsgTextHeight;
        }
    }

    public void Refresh(string fromUserName, string iconId, string receiveMsg, string nickName, string msgTime)
    {
        // SplitString must give at least two parts, and the first must be a decimal ulong, or the
        // indexing or UInt64.Parse throws.
        string[] nameInfo = ChatMgr.Instance.SplitString(fromUserName);
        string playerId = nameInfo[0];
        string appKeySec = nameInfo[1];

        m_playerId = UInt64.Parse(playerId);

        m_fromAppKey = ChannelAppKey.GetAppKey(appKeySec);

        m_fromUserName = fromUserName;
        m_iconId = iconId;
        m_receiveMsg = receiveMsg;
        m_nickName = nickName;
       
        // msgTime is parsed as a millisecond stamp by TimeFormat and shown with the detailed
        // relative label.
        TimeFormat timeFormat = new TimeFormat(msgTime);
        m_textMsgTime.text = timeFormat.getDetailTime();

        SetName(nickName);
        SetText(receiveMsg);
        SetIcon(playerId, iconId);
    }
    
    private void SetButtonState(string owner)
    {
        m_btnFollow.gameObject.SetActive(true);
        m_btnKickOut.gameObject.SetActive(owner == "玩家自己的ID");
    }

    //显示聊天昵称
    private void SetName(string nickName)
    {
        m_textNickName.text = nickName;
    }

    //显示聊天消息内容
    private void SetText(string getMsg)
    {
        m_textMsg.text = string.Empty;
        // The preferred height of the empty text is kept as the per-line unit that SetMsgBGSize
        // multiplies by the line count.
        m_fSigTextHeight = m_textMsg.preferredHeight;
        m_textMsg.text = getMsg;
        SetMsgBGSize();
    }

    // 设置聊天头像
    private void SetIcon(string playerId, string iconId)
    {
        ulong nPlayerId = UInt64.Parse(playerId);
        Int16 nIcon = Int16.Parse(iconId);
        m_hItem.SetData(nPlayerId, nIcon);
    }
    //调整聊天背景框的size
    private void SetMsgBGSize()
    {
        float sizeX = 0;
        float sizeY = 0;
        float textLength = m_textMsg.GetStringLength();

        if (textLength < ChatDefine.MsgTextMaxWidth)
        {
            sizeX = m_textMsg.preferredWidth + 50;
            sizeY = 1;
        }
        else
        {
            sizeX = ChatDefine.MsgTextMaxWidth + 50;
            // Rounded up to whole lines, so length 450 over max 300 gives 2 lines.
            sizeY = Mathf.Ceil(textLength / ChatDefine.MsgTextMaxWidth);
        }
        // With a 30-unit line and 2 lines, TextHeight is 2 * 30 + 90 = 150.
        m_fMsgTextHeight = sizeY * m_fSigTextHeight + 90;
        
        // The bubble's height follows the text's own preferred height plus 30, not the line count
        // used for TextHeight.
        float specSizeY = m_textMsg.preferredHeight + 30;
        m_imgMsgBG.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX, specSizeY);

    }

    private void FollowUser()
    {
        m_btnFollow.gameObject.SetActive(false);
    }
    
    private void KickOut()
    {
    }
    
    private void OnItemClick()
    {
        // A zero ID, as before any Refresh, makes the click do nothing.
        if (m_playerId != 0)
        {
            if (m_playerId == AccountInfoMgr.Instance().PlayerID)
            {
                AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
            }
            else
            {
                ServerMsgMgr.Instance().RequestViewRole(m_playerId);
            }
        }
    }
}
