/*
 * Fills one chat row for a message the local player sent, sizing the bubble the same way as
 * incoming rows. Refresh sets the text and bubble size, takes the nickname and head icon from the
 * local account in AccountInfoMgr, and formats the send time with TimeFormat. Awake must run
 * first, since it caches the child widgets by path and creates the row's single head icon item.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SendMsgItem : MonoBehaviour
{
    
    //收到聊天文本
    private EmojiText m_textMsg = null;
    //聊天头像
    private Image m_imgIcon = null;

    //昵称
    private Text m_nickName = null;

    //消息发送的时间
    private Text m_textMsgTime = null;

    // 聊天内容背景
    private Image m_imgMsgBG = null;

    //消息框的高度
    private float m_fMsgTextHeight = 0;
    private float m_fSigTextHeight = 0;
    
    //名称
    private Text m_Name = null;
    
    private HeadIconItem m_hItem = null;

    void Awake()
    {
        m_imgIcon = transform.Find("Icon").GetComponent<Image>();
        m_imgMsgBG = transform.Find("Icon/TextBack").GetComponent<Image>();
        m_textMsg = transform.Find("Icon/TextBack/Text").GetComponent<EmojiText>();
        m_textMsgTime = transform.Find("Icon/Name/Time").GetComponent<Text>();
        m_Name = transform.Find("Icon/Name").GetComponent<Text>();
        if (m_hItem == null)
        {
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

    public void Refresh(string iconId, string sendMsg, string nickName, string msgTime)
    {
        SetText(sendMsg);
        SetNickName(AccountInfoMgr.Instance().Name);
        SetIcon();
        TimeFormat timeFormat = new TimeFormat(msgTime);
        m_textMsgTime.text = timeFormat.getDetailTime();
    }

    public void SetNickName(string nickName)
    {
        m_Name.text = nickName;
    }

    //显示聊天消息内容
    public void SetText(string sendMsg)
    {
        m_textMsg.text = string.Empty;
        // The empty text is measured first, so the stored height serves as the per-line unit in
        // SetMsgBGSize.
        m_fSigTextHeight = m_textMsg.preferredHeight;
        m_textMsg.text = sendMsg;
        SetMsgBGSize();
    }
    //设定icon图标
    public void SetIcon()
    {
        // The player ID and icon both come from the signed-in account.
        ulong playerId = AccountInfoMgr.Instance().PlayerID;
        Int16 nIcon = AccountInfoMgr.Instance().m_attr.sHeadIconID;
        m_hItem.SetData(playerId, nIcon);
    }

    //调整聊天背景框的size
    private void SetMsgBGSize()
    {
        float sizeX = 0;
        float sizeY = 0;
        float textLength = m_textMsg.GetStringLength();

        // Same sizing rule as received items: width capped at the max plus 50, line count from
        // length over max, rounded up.
        if (textLength < ChatDefine.MsgTextMaxWidth)
        {
            sizeX = m_textMsg.preferredWidth+50;
            sizeY = 1;
        }
        else
        {
            sizeX = ChatDefine.MsgTextMaxWidth+50;
            sizeY = Mathf.Ceil(textLength / ChatDefine.MsgTextMaxWidth);
        }

        // One line of 30 units gives 1 * 30 + 90 = 120 for TextHeight.
        m_fMsgTextHeight = sizeY * m_fSigTextHeight + 90;
        
        // The bubble's height follows the rendered text's preferred height plus 30.
        float specSizeY = m_textMsg.preferredHeight+30;
        m_imgMsgBG.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeX, specSizeY);
    }
}
