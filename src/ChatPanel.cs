/*
 * Runs a chat window with three kinds of channel: one-to-one conversations, a team ("corps")
 * channel that sends one copy to each member, and a paid trumpet broadcast. Awake wires the UI and
 * subscribes handlers to ChatMgr events. Requests go out as JSON dictionaries passed to
 * ChatMgr.CallChatJavaMethod with a numeric method code, and answers come back through those
 * events into InstantiateConv, GetHistoryMessage, ReceiveMsg and the other handlers. SendMsgType,
 * AppKey and Receiver hold the current send target; a row or channel click sets them and Init
 * empties them. Conversation rows are kept in m_dicConvObjects by user name, while drawn messages
 * sit in m_chatItemQueue and are laid out by hand in InstantiateMsg, which keeps at most ten.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.JSON;
using System.Runtime.InteropServices;
public class ChatPanel : UIPanel
{
    /// <summary>
    /// Set in Awake and handed out by Instance(), so it stays null until a panel has woken; a
    /// second panel would replace it.
    /// </summary>
    static ChatPanel m_instance;

    /// <summary>
    /// Received messages keyed by their Date string; ReceiveMsg is the only writer.
    /// </summary>
    private Dictionary<string, ChatRecMessage> m_dicMsgPool = new Dictionary<string, ChatRecMessage>();
    /// <summary>
    /// Conversation rows keyed by user name, in the "id_zone" form whose parts SplitString returns
    /// (element 0 is parsed as a numeric id, element 1 is used as a zone). InstantiateConv adds
    /// rows and ReqDeleteConversation removes them. Most handlers look rows up here to set
    /// OpenState, click marks and red dots.
    /// </summary>
    private Dictionary<string, GameObject> m_dicConvObjects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Team members from the last GetCorpsList event. SendCorpsMessage sends one copy per entry and
    /// OnBtnConvCorps asks for history per entry. ReqGetCorpsList empties it when the player has no
    /// team id.
    /// </summary>
    private List<Corps> m_listCorps = new List<Corps>();
    /// <summary>
    /// Team-channel messages kept for redrawing. AddCorpsMsgList appends live ones and trims the
    /// list to the newest ten. GetHistoryMessage appends history entries that this player did not
    /// send and whose Date is not already present.
    /// </summary>
    private List<ChatRecMessage> m_listGetCorpsMsgs = new List<ChatRecMessage>();
    /// <summary>
    /// Replaced from ChatMgr.GetTrumpetData each time the trumpet row is opened.
    /// </summary>
    private List<TrumpetData> m_listTrumpetMsgs = new List<TrumpetData>();
    /// <summary>
    /// Drawn message items in draw order, oldest at the front. InstantiateMsg shifts them and
    /// DestroyMsgItem trims them. ClearMsgQueue empties it whenever the message content is cleared,
    /// so it matches the children of m_tfPMsgItem.
    /// </summary>
    private Queue<GameObject> m_chatItemQueue = new Queue<GameObject>();

    private HeadIconItem m_hItem;
    private ChatMessage m_ChatMessage;
    private ChatTarget m_GroupTarget;

    /// <summary>
    /// Prefabs loaded once in Awake and cloned for each sent message, each received message and
    /// each conversation row.
    /// </summary>
    private UnityEngine.Object m_SendMsgItem;
    private UnityEngine.Object m_ReceiveMsgItem;
    private UnityEngine.Object m_ConversationItem;

    /// <summary>
    /// Hold the most recently cloned message item and conversation row; each InstantiateMsg or
    /// InstantiateConv call overwrites them.
    /// </summary>
    private UnityEngine.GameObject m_gMsgGO;
    private UnityEngine.GameObject m_gConversationGO;

    /// <summary>
    /// Back the Receiver, ReceiverGroupID, SendMsgType and AppKey properties.
    /// </summary>
    string m_Receiver;
    string m_ReceiverGroupId;
    string m_SendMsgType;
    string m_appKey;



    // 按钮


    Button m_btnTrumpetIcon;
    /// <summary>
    /// Shown for single and team chats and hidden for the trumpet channel, where m_btnTrumpetIcon
    /// appears instead.
    /// </summary>
    Button m_btnVoice;
    InputField m_inputField;
    Button m_btnSendMsg;


    Button m_btnEmojiPanel;
    Button[] m_emojiBtns;
    Image m_imgEmojiPanel;


    Button m_btnConvTrumpet;
    Button m_btnConvCorps;
    Button m_btnDisturb;
    Button m_btnNoDisturb;
    Button m_btnFollow;


    Button m_btnClose;

    Button m_btnFindFriend;

    Transform m_tfPMsgItem;
    Transform m_tfPConversationItem;
    Transform m_tfGroupMemberPanel;

    string m_strMsgText;
    string m_GroupId;
    string m_sRecLastConvId;

    bool m_bConvIsSingle = true;
    bool m_bConvIsActive;

    //记录聊天频道是否打开			
    bool m_bCorpsOpenState = false;
    /// <summary>
    /// The trumpet channel is open only while this is true, and InsTrumpetMsg draws incoming
    /// trumpet messages only then.
    /// </summary>
    bool m_bTrumpetOpenState = false;


    /// <summary>
    /// Title line of the message area. It is hidden for the trumpet channel, where
    /// m_tfTrumpetNotice is shown instead.
    /// </summary>
    Text m_textNotifyText;
    Button m_btnDelConv;
    Button m_btnExitGroup;
    Image m_imgTrumpet;
    Text m_textTrumpetCount;
    Transform m_tfTrumpetNotice;
    Image m_imgTrumpetMoneyIcon;
    Text m_textTrumpetMoney;
    /// <summary>
    /// Code of the emoji picked last, appended to the input text by OnClickEmoji.
    /// </summary>
    string m_EmojiStr;
    /// <summary>
    /// Returns the panel set by the latest Awake, or null before any Awake.
    /// </summary>
    public static ChatPanel Instance()
    {
        return m_instance;

    }
    /// <summary>
    /// Every child is found by a fixed path, so a renamed or moved child makes GetComponent throw
    /// NullReferenceException here. The seven ChatMgr subscriptions at the end are removed again in
    /// OnDestroy.
    /// </summary>
    void Awake()
    {
        m_instance = this;

        m_SendMsgItem = Resources.Load("UI/SendMsgItem", typeof(GameObject));
        m_ReceiveMsgItem = Resources.Load("UI/ReceiveMsgItem", typeof(GameObject));
        m_ConversationItem = Resources.Load("UI/ConversationItem", typeof(GameObject));

        m_tfPMsgItem = transform.Find("BackGround/MsgContent/ScrollView/Viewport/Content");
        m_tfPConversationItem = transform.Find("BackGround/ChatList/ScrollView/Viewport/Content");

        m_btnVoice = transform.Find("BackGround/InputMsg/ButtonVoice").GetComponent<Button>();
        // The voice button starts disabled and hidden; ResetTitleBar, FromSingleTitle and the row
        // and team handlers show it later.
        m_btnVoice.interactable = false;
        m_btnVoice.gameObject.SetActive(false);

        m_btnTrumpetIcon = transform.Find("BackGround/InputMsg/ButtonTrumpet").GetComponent<Button>();
        m_btnTrumpetIcon.gameObject.SetActive(false);

        m_inputField = transform.Find("BackGround/InputMsg/InputField").GetComponent<InputField>();
        m_inputField.onValueChanged.AddListener(OnTextChange);
        // The typing limit comes from ChatDefine.InputStrLength, while CheckInputField refuses
        // more than 30 characters on send. Text longer than 30 can therefore be typed only if that
        // limit is higher, and is then refused when sent.
        m_inputField.characterLimit = ChatDefine.InputStrLength;

        m_btnSendMsg = transform.Find("BackGround/InputMsg/ButtonSend").GetComponent<Button>();
        m_btnSendMsg.onClick.AddListener(SendTextMessage);


        // 表情包
        m_btnEmojiPanel = transform.Find("BackGround/InputMsg/ButtonEmoji").GetComponent<Button>();
        // Each click flips the emoji panel between shown and hidden through m_bEmojiIsHidden.
        m_btnEmojiPanel.onClick.AddListener(() => { OpenEmojiPanel(); });
        m_imgEmojiPanel = transform.Find("BackGround/Emoji").GetComponent<Image>();

        // Button i uses the child named "emoji_i", so the emoji panel needs one child per entry in
        // m_arrayEmojiStr. nIndex gives each lambda its own copy of i.
        for (int i = 0; i < m_arrayEmojiStr.Length; i++)
        {
            Transform tf = m_imgEmojiPanel.transform.Find("emoji_" + i).transform;
            int nIndex = i;
            Button tempBtn = tf.GetComponent<Button>();
            tempBtn.onClick.AddListener(() => { OnClickEmoji(nIndex); });
        }
        // Hidden at start, matching m_bEmojiIsHidden starting as true.
        m_imgEmojiPanel.gameObject.SetActive(false);




        m_tfGroupMemberPanel = transform.Find("BackGround/MsgContent/DisplayView/ScrollView/Viewport/Content");

        m_btnFindFriend = transform.Find("BackGround/Title/ButtonFindFriend").GetComponent<Button>();
        m_btnFindFriend.onClick.AddListener(FindFriend);

        m_btnClose = transform.Find("BackGround/Title/ButtonClose").GetComponent<Button>();
        // Close hides the panel and clears the click marks but keeps the drawn messages; Init
        // clears those on the next open.
        m_btnClose.onClick.AddListener(Close);


        m_tfTrumpetNotice = transform.Find("BackGround/MsgNotice/TrumpetNotice");
        m_imgTrumpetMoneyIcon = transform.Find("BackGround/MsgNotice/TrumpetNotice/Text/ImgMoney").GetComponent<Image>();
        m_textTrumpetMoney = transform.Find("BackGround/MsgNotice/TrumpetNotice/Text/ImgMoney/Text").GetComponent<Text>();


        m_textNotifyText = transform.Find("BackGround/MsgNotice/Notice").GetComponent<Text>();

        m_btnDelConv = transform.Find("BackGround/MsgNotice/BtnDelConversation").GetComponent<Button>();
        m_btnDelConv.onClick.AddListener(ReqDeleteConversation);
        m_btnDelConv.gameObject.SetActive(false);

        m_btnNoDisturb = transform.Find("BackGround/MsgNotice/BtnNoDistub").GetComponent<Button>();
        // Both lambdas read AppKey and Receiver when clicked, not when added, so they act on
        // whichever chat is open. RefreshTitleBar and FromSingleTitle show the one of the two
        // buttons that fits the blacklist state.
        m_btnNoDisturb.onClick.AddListener(() => { RemoveUsersFromBlackList(AppKey, Receiver); });
        m_btnNoDisturb.gameObject.SetActive(false);

        m_btnDisturb = transform.Find("BackGround/MsgNotice/BtnDistub").GetComponent<Button>();
        m_btnDisturb.onClick.AddListener(() => { AddUsersToBlackList(AppKey, Receiver); });
        m_btnDisturb.gameObject.SetActive(false);

        m_btnFollow = transform.Find("BackGround/MsgNotice/BtnFollow").GetComponent<Button>();
        m_btnFollow.onClick.AddListener(FollowFriend);
        m_btnFollow.gameObject.SetActive(false);

        m_imgTrumpet = transform.Find("BackGround/MsgNotice/ImgTrumpet").GetComponent<Image>();
        m_textTrumpetCount = transform.Find("BackGround/MsgNotice/ImgTrumpet/Text").GetComponent<Text>();
        m_imgTrumpet.gameObject.SetActive(false);

        m_btnExitGroup = transform.Find("BackGround/MsgNotice/BtnExitGroup").GetComponent<Button>();
        m_btnExitGroup.gameObject.SetActive(false);

        // The trumpet and team rows live under the same content as the conversation rows; their
        // click marks start hidden.
        m_btnConvTrumpet = transform.Find("BackGround/ChatList/ScrollView/Viewport/Content/ConvTrumpet").GetComponent<Button>();
        m_btnConvTrumpet.onClick.AddListener(OnBtnConvTrumpet);
        m_imgTrumpetBGMark = transform.Find("BackGround/ChatList/ScrollView/Viewport/Content/ConvTrumpet/ImgClickMark").GetComponent<Image>();
        m_imgTrumpetBGMark.gameObject.SetActive(false);

        m_btnConvCorps = transform.Find("BackGround/ChatList/ScrollView/Viewport/Content/ConvCorps").GetComponent<Button>();
        m_btnConvCorps.onClick.AddListener(OnBtnConvCorps);
        m_imgCorpsBGMark = transform.Find("BackGround/ChatList/ScrollView/Viewport/Content/ConvCorps/ImgClickMark").GetComponent<Image>();
        m_imgCorpsBGMark.gameObject.SetActive(false);

        // Red dot on the team row. AddCorpsMsgList shows it when a team message arrives while the
        // channel is closed, and OnBtnConvCorps hides it.
        m_tfCorpsRedDot = transform.Find("BackGround/ChatList/ScrollView/Viewport/Content/ConvCorps/focusnotice");
        m_tfCorpsRedDot.gameObject.SetActive(false);

        // Each handler here runs when ChatMgr raises the matching event; OnDestroy removes the
        // same set.
        ChatMgr.Instance.m_eventRefreshChatCorpsList += GetCorpsList;
        ChatMgr.Instance.m_eventRefreshChatPanelTitle += FromSingleTitle;
        ChatMgr.Instance.m_eventGetTrumpetMsg += InsTrumpetMsg;

        ChatMgr.Instance.m_eventGetConversation += InstantiateConv;
        ChatMgr.Instance.m_eventGetRecordMessage += GetHistoryMessage;
        ChatMgr.Instance.m_eventGetReceiveMessage += ReceiveMsg;

        ChatMgr.Instance.m_eventRefreshTrumpetNum += RefreshTrumpetNumber;
    }

    /// <summary>
    /// Builds three targets whose CreateConvType is "createConvType" followed by the index.
    /// InstantiateConv then adds a row for each but takes neither open branch unless
    /// m_bIsSingleChat is already set.
    /// </summary>
    private void Test()
    {
        for (int i = 0; i < 3; i++)
        {
            ChatTarget target = new ChatTarget();
            target.ConvID = "getConvId" + i;
            target.ConvType = "getType" + i;
            target.UserName = mUserName + i;
            target.GroupID = "groupId" + i;
            target.GroupName = "groupName" + i;
            target.CreateConvType = "createConvType" + i;

            Dictionary<string, string> msgDic = new Dictionary<string, string>();
            msgDic.Add("IconID", AccountInfoMgr.Instance().m_attr.sHeadIconID.ToString());
            msgDic.Add("NickName", AccountInfoMgr.Instance().Name);
            msgDic.Add("Text", m_inputText);
            msgDic.Add("MsgMark", "000000");
            string strMsg = ChatMgr.Instance.DicToJsonString(msgDic);


            InstantiateConv(target);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Fits the panel to the screen once, after Awake.
        GameDefine.UIScreenReset(transform);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Opening refreshes mUserName, shows the money panel, asks for the team list (answered through
    /// GetCorpsList) and runs Init. Closing only hides the money panel and clears m_bIsOpen, which
    /// makes ReceiveMsg show red dots instead of drawing messages.
    /// </summary>
    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            mUserName = ChatMgr.Instance.UserName();
            MoneyInfoPanel.Instance().SetEnable(true);
            ReqGetCorpsList();
            m_bIsOpen = true;
            Init();
        }
        else
        {
            MoneyInfoPanel.Instance().SetEnable(false);
            m_bIsOpen = false;
        }
    }

    /// <summary>
    /// 关闭聊天界面
    /// </summary>
    void Close()
    {
        // SetEnable(false) runs first; the marks and open states below are then reset so that no
        // row looks selected on the next open.
        SetEnable(false);

        // 关闭界面时，按钮组图片背景状态恢复关闭
        ShowCorpsBGMark(false);
        ShowTrumpetBGMark(false);
        m_bCorpsOpenState = false;
        m_bTrumpetOpenState = false;
        // Starts at index 2 to skip the first two children of the list. InstantiateConv inserts
        // every new row at sibling index 2, so rows with a ConversationItem sit from there on.
        for (int i = 2; i < m_tfPConversationItem.childCount; i++)
        {
            ConversationItem convItemCs = m_tfPConversationItem.GetChild(i).transform.GetComponent<ConversationItem>();
            convItemCs.ShowConvBGMark(false);
            convItemCs.OpenState = false;
        }
    }

    /// <summary>
    /// Leaving these in place would keep ChatMgr calling handlers on a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        ChatMgr.Instance.m_eventRefreshChatCorpsList -= GetCorpsList;
        ChatMgr.Instance.m_eventRefreshChatPanelTitle -= FromSingleTitle;
        ChatMgr.Instance.m_eventGetTrumpetMsg -= InsTrumpetMsg;

        ChatMgr.Instance.m_eventGetConversation -= InstantiateConv;
        ChatMgr.Instance.m_eventGetRecordMessage -= GetHistoryMessage;
        ChatMgr.Instance.m_eventGetReceiveMessage -= ReceiveMsg;

        ChatMgr.Instance.m_eventRefreshTrumpetNum -= RefreshTrumpetNumber;
    }

    public Transform GroupMemberPanel
    {
        get
        {
            return this.m_tfGroupMemberPanel;
        }
    }

    /// <summary>
    /// User name of the open single chat. SendSingleMessage sends to it, RefreshTitleBar and the
    /// blacklist buttons parse its id, and ReqDeleteConversation deletes its row.
    /// </summary>
    public string Receiver
    {
        get
        {
            return m_Receiver;
        }
        set
        {
            m_Receiver = value;
        }
    }

    public string ReceiverGroupID
    {
        get
        {
            return m_ReceiverGroupId;
        }
        set
        {
            m_ReceiverGroupId = value;
        }
    }

    /// <summary>
    /// "single", "corps" or "trumpet" picks the branch in SendTextMessage; empty or null makes it
    /// refuse with notice 14003.
    /// </summary>
    public string SendMsgType
    {
        get
        {
            return m_SendMsgType;
        }
        set
        {
            m_SendMsgType = value;
        }
    }

    /// <summary>
    /// App key of the chosen zone, taken from ChannelAppKey.GetAppKey or passed in by a row click.
    /// </summary>
    public string AppKey
    {
        get
        {
            return m_appKey;
        }
        set
        {
            m_appKey = value;
        }
    }


    /// <summary>
    /// Resets the panel to a state where nothing is chosen: no drawn messages, no selected row or
    /// channel, the default title and an empty send target.
    /// </summary>
    public void Init()
    {
        ClearInsMsgItem();

        // 界面重启时，按钮组图片背景状态恢复关闭
        ShowCorpsBGMark(false);
        ShowTrumpetBGMark(false);
        m_bCorpsOpenState = false;
        m_bTrumpetOpenState = false;
        // Skips the first two children for the same reason as in Close.
        for (int i = 2; i < m_tfPConversationItem.childCount; i++)
        {
            ConversationItem convItemCs = m_tfPConversationItem.GetChild(i).transform.GetComponent<ConversationItem>();
            convItemCs.ShowConvBGMark(false);
            convItemCs.OpenState = false;
        }


        ResetTitleBar();
        m_textNotifyText.gameObject.SetActive(true);
        // With SendMsgType empty, SendTextMessage refuses until a row or channel button sets it
        // again.
        Receiver = string.Empty;
        SendMsgType = string.Empty;
        AppKey = string.Empty;
    }

    /// <summary>
    /// Drops references only; the item objects are destroyed by ClearInsMsgItem or DestroyMsgItem.
    /// </summary>
    void ClearMsgQueue()
    {
        while (m_chatItemQueue.Count > 0)
        {
            m_chatItemQueue.Dequeue();
        }
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the frame, so childCount stays fixed while this
    /// loop walks it and every child is reached.
    /// </summary>
    void ClearInsMsgItem()
    {
        for (int i = 0; i < m_tfPMsgItem.childCount; i++)
        {
            UnityEngine.Object.Destroy(m_tfPMsgItem.GetChild(i).gameObject);
        }
        ClearMsgQueue();
    }

    /// <summary>
    /// Destroys every row after the first two children but leaves m_dicConvObjects as it is.
    /// </summary>
    void ClearInsConvItem()
    {
        for (int i = 2; i < m_tfPConversationItem.childCount; i++)
        {
            UnityEngine.Object.Destroy(m_tfPConversationItem.GetChild(i).gameObject);
        }


    }

    /// <summary>
    /// Setting the field's text raises onValueChanged, so OnTextChange also sees the empty string.
    /// </summary>
    void ClearInputField()
    {

        m_inputText = string.Empty;
        m_strSendMsg = string.Empty;
        m_inputField.text = string.Empty;
    }

    /// <summary>
    /// Called after each enqueue in InstantiateMsg, so after it returns the queue holds at most ten
    /// items.
    /// </summary>
    void DestroyMsgItem()
    {
        // item个数大于10时，删掉队列里的item
        if (m_chatItemQueue.Count > 10)
        {
            GameObject firstItem = m_chatItemQueue.Peek();
            float x0 = m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta.x;
            // Each queued item carries either a SendMsgItem or a ReceiveMsgItem, and its height is
            // read from whichever one it has.
            float delHeight = firstItem.transform.GetComponent<SendMsgItem>() != null
                ? firstItem.transform.GetComponent<SendMsgItem>().TextHeight
                : firstItem.transform.GetComponent<ReceiveMsgItem>().TextHeight;

            // The content shrinks by the removed item's slot. Example: content 700 high, oldest
            // item 80 high, spacing s gives 620 − s.
            float y1 = m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta.y
                - (delHeight + ChatDefine.MsgItemSpacingY);
            m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta = new Vector2(x0, y1);

            UnityEngine.Object.Destroy(firstItem);
            m_chatItemQueue.Dequeue();
        }
    }

    /// <summary>
    /// Checks run in order: a target must be chosen, then the input must pass CheckInputField, and
    /// only then is the branch for SendMsgType taken.
    /// </summary>
    void SendTextMessage()
    {
        // 还没选择其他人聊天等频道的时候发送默认提示不为空的文字
        if (SendMsgType == string.Empty || SendMsgType == null)
        {
            NoticeMgr.Instance().Notice(14003);
            return;
        }

        if (CheckInputField())
        {
            return;
        }

        // These are the three SendMsgType values; any other value sends nothing.
        if (SendMsgType == "single")
        {
            SendSingleMessage();

        }
        else if (SendMsgType == "corps")
        {
            SendCorpsMessage();

        }
        else if (SendMsgType == "trumpet")
        {

            SendTrumpetMessage();
        }

        // Runs after every branch, including a trumpet send stopped for lack of tickets and money,
        // and a SendMsgType matching none of them.
        ClearInputField();
    }

    void SendSingleMessage()
    {

        // The packed JSON carries mUserName as MsgMark, which is how InstantiateMsg recognises the
        // message as this player's own.
        string sendText = PackSendMsgText();
        m_strSendMsg = ChatMessage.CreateMsgTextJsonStr(AppKey, Receiver, string.Empty, sendText, SendMsgType);
        // Code 21 is the same send call that SendCorpsMessage uses for each team member.
        ChatMgr.Instance.CallChatJavaMethod(21, m_strSendMsg);
    }

    /// <summary>
    /// Sends one copy per team member, addressed to "RoleId_Channel" under that member's app key;
    /// m_strSendMsg is left holding the last copy. An empty member list sends nothing.
    /// </summary>
    void SendCorpsMessage()
    {
        string sendText = PackSendMsgText();
        for (int i = 0; i < m_listCorps.Count; i++)
        {
            string userName = m_listCorps[i].RoleId + "_" + m_listCorps[i].Channel;

            m_strSendMsg = ChatMessage.CreateMsgTextJsonStr(
                m_listCorps[i].appKey, userName, string.Empty, sendText, SendMsgType);

            ChatMgr.Instance.CallChatJavaMethod(21, m_strSendMsg);
        }
    }

    /// <summary>
    /// Handler for m_eventRefreshTrumpetNum; uses the same text format as SetTrumpet.
    /// </summary>
    void RefreshTrumpetNumber(uint uTrumpetNum)
    {
        m_textTrumpetCount.text = uTrumpetNum.ToString() + "个<color=#0F72AEFF>)</color>";
    }

    /// <summary>
    /// A send is allowed when the player has a ticket or a balance of at least 50. Example: 0
    /// tickets and 49 gold shows notice 102 and returns; 0 tickets and 50 gold goes on. On success
    /// the server is asked to broadcast and the message is drawn locally right away.
    /// </summary>
    void SendTrumpetMessage()
    {


        // Fixed to gold, as in SetTrumpetMoneyIcon, so the balance check and the shown price icon
        // agree.
        m_costtype = (int)PriceType.PriceType_Gold; //暂时先固定起来
        uint uTicketNum = ChatMgr.Instance.GetTrumpetTicketNum();
        // 是否有喇叭 

        if (m_costtype == (int)PriceType.PriceType_Money)
        {
            // While m_costtype is fixed to gold, only the gold branch is taken.
            m_tempCost = AccountInfoMgr.Instance().Money;
        }
        else if (m_costtype == (int)PriceType.PriceType_Gold)
        {
            m_tempCost = AccountInfoMgr.Instance().Gold;
        }
        else
        {
            m_tempCost = AccountInfoMgr.Instance().Token;
        }

        if (uTicketNum > 0 || m_tempCost >= 50)
        {
            m_textTrumpetCount.text = (ChatMgr.Instance.GetTrumpetTicketNum()).ToString( ) + "个<color=#0F72AEFF>)</color>";
        }
        else
        {

            if (m_costtype == (int)PriceType.PriceType_Money)
            {
                NoticeMgr.Instance().Notice(103);
            }
            else if (m_costtype == (int)PriceType.PriceType_Gold)
            {
                NoticeMgr.Instance().Notice(102);
            }
            else if (m_costtype == (int)PriceType.PriceType_Token)
            {
                NoticeMgr.Instance().Notice(104);

            }
            return;
        }

        // The server request and the local copy below both use RepMaskChar on the same input, so
        // the two show the same text.
        ServerMsgMgr.Instance().ReqChatTrumpet(GameDefine.RepMaskChar(m_inputText));

        // 发送端
        Dictionary<string, string> msgDic = new Dictionary<string, string>();
        msgDic.Add("IconID", AccountInfoMgr.Instance().m_attr.sHeadIconID.ToString());
        msgDic.Add("NickName", AccountInfoMgr.Instance().Name);
        msgDic.Add("Text", GameDefine.RepMaskChar(m_inputText));
        msgDic.Add("MsgMark", AccountInfoMgr.Instance().PlayerID + "_0000");
        string strMsg = ChatMgr.Instance.DicToJsonString(msgDic);

        // Drawn with the current time stamp. InsTrumpetMsg skips messages whose RoleId is this
        // player, and those are the ones already drawn here.
        InstantiateMsg(AccountInfoMgr.Instance().PlayerID + "_0000", strMsg, "123", ChatUtils.GetTimeStamp());
    }

    public void ReceiveMsg(ChatRecMessage chatRecMsg)
    {
        // Both the pool key and the row lookup below rely on these fields.
        string msgKey = chatRecMsg.Date;
        string userName = chatRecMsg.FromUserName;
        // Two messages may carry the same Date; the later one takes the key.
        m_dicMsgPool[msgKey] = chatRecMsg;

        // 军团频道消息 
        if (chatRecMsg.ExtraValue == "corps")
        {
            // Team messages are handled before the blacklist check, so a blacklisted member still
            // appears in the team channel.
            AddCorpsMsgList(chatRecMsg);
            return;
        }



        // 拉黑列表里的人发消息不会被收到
        ulong fromId = ulong.Parse(ChatMgr.Instance.SplitString(chatRecMsg.FromUserName)[0]);
        if (ChatMgr.Instance.CheckBlackList(fromId))
        {
            return;
        }



        // With the panel open, this player's own messages are drawn at once, and others are drawn
        // only when their row is the open one.
        if (m_bIsOpen)
        {
            //聊天框界面已打开
            // 是自己发送的消息
            if (chatRecMsg.FromUserName == mUserName)
            {
                //初始化在聊天框中实例化发送方的消息框
                InstantiateMsg(chatRecMsg.FromUserName, chatRecMsg.Text, "0", chatRecMsg.Date);
            }
            else
            {
                // A known sender whose row is not open gets a red dot instead of a drawn message.
                if (m_dicConvObjects.ContainsKey(userName))
                {
                    // 如果当前会话处于打开状态
                    if (m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().OpenState)
                    {
                        //初始化在聊天框中实例化接收方的消息框
                        InstantiateMsg(userName, chatRecMsg.Text, chatRecMsg.ConvID, chatRecMsg.Date);
                    }
                    else
                    {
                        // 会话处于关闭状态
                        m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().ShowRedDot(true);
                    }

                }
                else
                {
                    // An unknown sender triggers a request for a single conversation. The answer
                    // reaches InstantiateConv, whose getMsg branch creates the row and shows its
                    // red dot.
                    string strZone = ChatMgr.Instance.SplitString(chatRecMsg.FromUserName)[1];
                    string appKey = ChannelAppKey.GetAppKey(strZone);
                    ReqCreateGetMsgConv(appKey, chatRecMsg.FromUserName);
                }
            }

        }
        else
        {
            //处于不打开状态但是会话列表中存在 userName 的会话
            if (m_dicConvObjects.ContainsKey(userName))
            {
                // While the panel is closed, nothing is drawn; a known row only gets its red dot.
                m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().ShowRedDot(true);
            }
            else
            {
                string strZone = ChatMgr.Instance.SplitString(chatRecMsg.FromUserName)[1];
                string appKey = ChannelAppKey.GetAppKey(strZone);
                ReqCreateGetMsgConv(appKey, chatRecMsg.FromUserName);

            }

        }


    }

    /// <summary>
    /// Same packet as ReqCreateConversation but with CreateConvType "getMsg" and without touching
    /// the send target, so the new row appears unread instead of opened.
    /// </summary>
    public void ReqCreateGetMsgConv(string appKey, string userName)
    {
        // 通过CreateConvType为getMsg来创建一个Conversation，其类型是single
        Dictionary<string, string> convPacket = ChatMgr.Instance.NewDictionary();
        convPacket.Add("AppKey", appKey);
        convPacket.Add("UserName", userName);
        convPacket.Add("GroupName", string.Empty);
        convPacket.Add("GroupId", string.Empty);
        convPacket.Add("ConvType", "single");
        convPacket.Add("CreateConvType", "getMsg");
        string strPacket = ChatMgr.Instance.DicToJsonString(convPacket);
        ChatMgr.Instance.CallChatJavaMethod(52, strPacket);

    }

    /// <summary>
    /// Sets m_bIsSingleChat before the request, so the row that comes back through InstantiateConv
    /// is made the open one. The send target is set here too, so typing can start before the row
    /// appears.
    /// </summary>
    public void ReqCreateConversation(string channelId, string userName, string convType)
    {
        m_bIsSingleChat = true;
        AppKey = ChannelAppKey.GetAppKey(channelId);
        SendMsgType = convType;
        Receiver = userName;

        Dictionary<string, string> convPacket = ChatMgr.Instance.NewDictionary();
        convPacket.Add("AppKey", AppKey);
        convPacket.Add("UserName", userName);
        convPacket.Add("GroupName", string.Empty);
        convPacket.Add("GroupId", string.Empty);
        convPacket.Add("ConvType", convType);
        convPacket.Add("CreateConvType", "sendMsg");
        string strPacket = ChatMgr.Instance.DicToJsonString(convPacket);
        ChatMgr.Instance.CallChatJavaMethod(52, strPacket);

        // Clears the old messages before the history request, so the history replies land in an
        // empty area.
        ClearInsMsgItem();
        //一个人聊天，本机信使使用
        ReqGetMessage(AppKey,userName, convType);

    }

    //删除会话中所有人的聊天
    public void ReqDeleteAllConversation()
    {
        // Only sends a delete request per known user name; the rows and m_dicConvObjects stay as
        // they are.
        foreach (KeyValuePair<string, GameObject> entry in m_dicConvObjects)
        {
            Dictionary<string, string> convDelPacket = ChatMgr.Instance.NewDictionary();
            convDelPacket.Add("UserName", entry.Key);
            convDelPacket.Add("GroupId", string.Empty);
            string strPacket = ChatMgr.Instance.DicToJsonString(convDelPacket);
            ChatMgr.Instance.CallChatJavaMethod(25, strPacket);
        }
    }

    //删除会话中的某玩家聊天
    public void ReqDeleteConversation()
    {
        // Deletes the conversation with Receiver, destroys its row, then runs Init, which also
        // empties Receiver and the send target.
        Dictionary<string, string> convDelPacket = ChatMgr.Instance.NewDictionary();
        convDelPacket.Add("AppKey", AppKey);
        convDelPacket.Add("UserName", Receiver);
        convDelPacket.Add("GroupId", string.Empty);
        string strPacket = ChatMgr.Instance.DicToJsonString(convDelPacket);
        ChatMgr.Instance.CallChatJavaMethod(25, strPacket);

        if (m_dicConvObjects.ContainsKey(Receiver))
        {
            UnityEngine.Object.Destroy(m_dicConvObjects[Receiver].gameObject);
            m_dicConvObjects.Remove(Receiver);
        }

        //清空聊天框
        Init();
    }

    /// <summary>
    /// User name from the last InstantiateConv call. GetUserInfoFromServer and FollowFriend act on
    /// this name, not on Receiver.
    /// </summary>
    string m_tempUserName;
    /// <summary>
    /// Friend state and nickname from the last server info entry; RefreshTitleBar reads the friend
    /// state and both channel buttons pass the nickname as the title name.
    /// </summary>
    ushort m_uTempIsFriend;
    string m_tempUserNickName;

    /// <summary>
    /// Every entry in the list refreshes the same row, the one for m_tempUserName, so the last
    /// entry's data is what that row and the temp fields keep. The row must exist, or the
    /// dictionary lookup throws.
    /// </summary>
    public void GetUserInfoFromServer(List<ChatUserData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {

            ulong roleId = list[i].RoleId;
            ushort iconId = list[i].IconId;
            //从服务器返回的数据中拿到是否是好友的数据
            ushort isFriend = list[i].IsFriend;
            //从服务器返回的数据中拿到昵称信息
            string nickName = list[i].NickName;

            m_uTempIsFriend = list[i].IsFriend;
            m_tempUserNickName = list[i].NickName;

            m_dicConvObjects[m_tempUserName].transform.GetComponent<ConversationItem>().RefreshInfo(
                roleId, iconId, nickName, isFriend);
        }
    }
    // 接收消息后实例化会话
    void InstantiateConv(ChatTarget chatTarget)
    {


        // Creates the row if it is new, then decides whether the row becomes the open one or only
        // gets a red dot.
        string userName = chatTarget.UserName;
        m_tempUserName = chatTarget.UserName;
        ServerMsgMgr.Instance().RequestRoleIcons(new List<ulong> { ulong.Parse(ChatMgr.Instance.SplitString(userName)[0]) });



        if (!m_dicConvObjects.ContainsKey(userName))
        {
            m_gConversationGO = UnityEngine.Object.Instantiate(m_ConversationItem) as GameObject;
            m_gConversationGO.transform.SetParent(m_tfPConversationItem);
            m_gConversationGO.transform.localScale = new Vector3(1f, 1f, 1f);
            m_gConversationGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            m_gConversationGO.transform.localPosition = new Vector3(0f, 0f, 0f);
            // Index 2 puts the new row right after the first two children, so the newest
            // conversation is listed first.
            m_gConversationGO.transform.SetSiblingIndex(2);

            m_dicConvObjects.Add(userName, m_gConversationGO);
            m_gConversationGO.transform.GetComponent<ConversationItem>().Refresh(chatTarget);

            //有新会话时改变content大小
            float x0 = m_tfPConversationItem.transform.GetComponent<RectTransform>().sizeDelta.x;
            // The height counts every row plus 2 for the first two children. Example: 3 rows, cell
            // height 100, spacing s gives 5 × (100 + s).
            float y0 = ((m_dicConvObjects.Count + 2)
                * (m_tfPConversationItem.transform.GetComponent<GridLayoutGroup>().cellSize.y + ChatDefine.ConvItemSpacingY));
            m_tfPConversationItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(x0, y0);

        }

        // A pending ReqCreateConversation or a "sendMsg" create makes this row the only open one;
        // the flag is then cleared so later rows do not steal the selection.
        if (m_bIsSingleChat || chatTarget.CreateConvType == "sendMsg")
        {
            m_bCorpsOpenState = false;
            m_bTrumpetOpenState = false;
            ShowCorpsBGMark(false);
            ShowTrumpetBGMark(false);

            foreach (KeyValuePair<string, GameObject> entry in m_dicConvObjects)
            {
                entry.Value.transform.GetComponent<ConversationItem>().OpenState = false;
                entry.Value.transform.GetComponent<ConversationItem>().ShowConvBGMark(false);
            }
            // The row exists here, because it was created above when missing.
            m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().OpenState = true;
            m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().ShowConvBGMark(true);
            m_bIsSingleChat = false;
        }
        else if (chatTarget.CreateConvType == "getMsg")
        {

            // A row created for an incoming message is marked unread and left unselected.
            m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().ShowRedDot(true);
            m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().ShowConvBGMark(false);
        }

    }

    // 实例化信息
    void InstantiateMsg(string fromUserName, string message, string convId, string msgTime)
    {
        // The message must be a JSON object with IconID, NickName, MsgMark and Text; a missing key
        // throws KeyNotFoundException before anything is drawn.
        Dictionary<string, object> msgTemp = (Dictionary<string, object>)Json.Decode(message);

        string iconIdStr = msgTemp["IconID"].ToString();
        string nickName = msgTemp["NickName"].ToString();
        string msgMark = msgTemp["MsgMark"].ToString();
        string text = msgTemp["Text"].ToString();

        // 自己发的消息
        if (msgMark == mUserName)
        {
            // Own messages go to the right (x 550) with the send prefab, others to the left (x
            // −550) with the receive prefab; itemPosX keeps the side for the overflow branch.
            itemPosX = 550f;

            m_gMsgGO = UnityEngine.Object.Instantiate(m_SendMsgItem) as GameObject;
            m_gMsgGO.transform.SetParent(m_tfPMsgItem);

            // 发送消息的时候实现本地输出消息的本功能
            m_gMsgGO.transform.localScale = new Vector3(1f, 1f, 1f);

            m_gMsgGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            // The first item starts at y 390. When the queue is empty the non-overflow branch
            // leaves it there.
            m_gMsgGO.transform.localPosition = new Vector3(550f, 390f, 0f);
            m_gMsgGO.GetComponent<SendMsgItem>().Refresh(iconIdStr, text, nickName, msgTime);

            m_textHeight = m_gMsgGO.GetComponent<SendMsgItem>().TextHeight;
        }
        else
        {
            itemPosX = -550f;
            m_gMsgGO = UnityEngine.Object.Instantiate(m_ReceiveMsgItem) as GameObject;
            m_gMsgGO.transform.SetParent(m_tfPMsgItem);
            m_gMsgGO.transform.localScale = new Vector3(1f, 1f, 1f);
            m_gMsgGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            m_gMsgGO.transform.localPosition = new Vector3(-550f, 390f, 0f);
            m_gMsgGO.GetComponent<ReceiveMsgItem>().Refresh(fromUserName, iconIdStr, text, nickName, msgTime);

            m_textHeight = m_gMsgGO.GetComponent<ReceiveMsgItem>().TextHeight;
        }

        // The content's height is the summed items plus the bottom padding of 10 set below, which
        // is taken off here so that it is counted once.
        float y0 = Mathf.Max(0f, m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta.y - 10);
        float tempHeight = m_gMsgGO.GetComponent<RectTransform>().sizeDelta.y;
        // Example: empty content (height 0), item height 60, spacing s gives a new height of 60 +
        // s and a content height of 70 + s. Overflow starts once the running total passes 550.
        float newHeight = y0 + m_textHeight + ChatDefine.MsgItemSpacingY;
        // On overflow the stack scrolls up by one slot: every queued item moves up by h + s and
        // the new item is placed h + s above m_lastMsgItemPos. m_lastMsgItemPos recomputed below
        // therefore keeps its value.
        if (newHeight > 550f)
        {

            m_gMsgGO.transform.localPosition =
                new Vector3(itemPosX, m_lastMsgItemPos + m_textHeight + ChatDefine.MsgItemSpacingY, 0f);

            if (m_chatItemQueue.Count >= 1)
            {
                foreach (GameObject item in m_chatItemQueue.ToArray())
                {
                    float x = item.transform.localPosition.x;
                    float y = item.transform.localPosition.y + m_textHeight + ChatDefine.MsgItemSpacingY;
                    item.transform.localPosition = new Vector3(x, y, 0f);
                }
            }
        }
        else
        {
            // Below the limit, each item after the first takes the slot saved in m_lastMsgItemPos,
            // so the messages stack downward from 390.
            if (m_chatItemQueue.Count >= 1)
            {
                float x = m_gMsgGO.transform.localPosition.x;
                float y = m_gMsgGO.transform.localPosition.y + m_textHeight + ChatDefine.MsgItemSpacingY;
                m_gMsgGO.transform.localPosition = new Vector3(x, m_lastMsgItemPos, 0f);
            }
        }

        // Next free slot is directly below this item. Example: item at 390 with height 60 leaves
        // 330 − s.
        m_lastMsgItemPos = m_gMsgGO.transform.localPosition.y - m_textHeight - ChatDefine.MsgItemSpacingY;
        m_chatItemQueue.Enqueue(m_gMsgGO);

        float x1 = m_tfPMsgItem.transform.GetComponent<RectTransform>().sizeDelta.x;
        // Adds back the bottom padding of 10 that was taken off above.
        m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta = new Vector2(x1, newHeight + 10);

        // Trimming runs after the enqueue so the content height already includes the new item
        // before the oldest one's slot is taken off.
        DestroyMsgItem();


    }

    /// <summary>
    /// Handler for m_eventGetTrumpetMsg. Messages are drawn only while the trumpet channel is open,
    /// since OnBtnConvTrumpet redraws the stored ones on each open.
    /// </summary>
    void InsTrumpetMsg(TrumpetData data)
    {
        if (m_bTrumpetOpenState)
        {
            if (data.RoleId != (long)AccountInfoMgr.Instance().PlayerID)
            {
                // 发送端
                Dictionary<string, string> msgDic = new Dictionary<string, string>();
                msgDic.Add("IconID", data.RoleIconId.ToString());
                msgDic.Add("NickName", data.RoleName);
                msgDic.Add("Text", data.Message);
                msgDic.Add("MsgMark", data.RoleId+ "_0000");
                string strMsg = ChatMgr.Instance.DicToJsonString(msgDic);

                // ChatTime is multiplied by 1000 before it becomes the time string, as in
                // OnBtnConvTrumpet.
                InstantiateMsg(data.RoleId.ToString() + "_0000", strMsg, "123", (data.ChatTime * 1000).ToString());
            }
        }
    }

    //获取历史消息
    public void ReqGetMessage(string appKey, string userName, string reqType)
    {

        // reqType is echoed back as ReqType on each reply, and GetHistoryMessage uses it to keep
        // team history apart from single-chat history.
        Dictionary<string, string> getRecPacket = ChatMgr.Instance.NewDictionary();
        getRecPacket.Add("AppKey", appKey);
        getRecPacket.Add("UserName", userName);
        getRecPacket.Add("ReqType", reqType);
        getRecPacket.Add("GroupId", string.Empty);
        string strPacket = ChatMgr.Instance.DicToJsonString(getRecPacket);
        ChatMgr.Instance.CallChatJavaMethod(34, strPacket);
    }

    // 获取历史消息
    void GetHistoryMessage(ChatRecMessage chatRecMsg)
    {
        // Handler for m_eventGetRecordMessage; called once per history message.
        string convId = chatRecMsg.ConvID;
        string text = chatRecMsg.Text;
        string convType = chatRecMsg.ConvType;
        string fromUserName = chatRecMsg.FromUserName;
        string groupName = chatRecMsg.GroupName;
        string groupOwner = chatRecMsg.GroupOwner;
        string groupID = chatRecMsg.GroupID;
        string msgTime = chatRecMsg.Date;

        //军团频道信息获取 
        if (chatRecMsg.ReqType == "corps")
        {
            // Replies to a team request are only stored, never drawn here; the delayed redraw in
            // OnBtnConvCorps draws them. Entries stored after that redraw wait until the channel
            // is opened again.
            if (chatRecMsg.ExtraValue == "corps")
            {
                // 是自己发送消息和已经在临时池中包含了该消息
                if ((chatRecMsg.FromUserName == mUserName)
                   || m_listGetCorpsMsgs.Exists(a => a.Date == chatRecMsg.Date))
                {
                    return;
                }
                m_listGetCorpsMsgs.Add(chatRecMsg);
            }

            return;
        }

        // 拉黑列表里的人发消息不会被收到
        ulong fromId = ulong.Parse(ChatMgr.Instance.SplitString(chatRecMsg.FromUserName)[0]);
        // History from a blacklisted sender is dropped, as in ReceiveMsg; the same numeric-id
        // parse applies.
        if (ChatMgr.Instance.CheckBlackList(fromId))
        {
            return;
        }

        // 本地保存的军团频道消息--防止玩家离开军团频道页面，导致发送不了--后面清除 
        if (chatRecMsg.ExtraValue == "corps")
        {
            // Team messages that come back through a non-team request are skipped, as the team
            // channel gets them from its own requests.
            return;
        }

        InstantiateMsg(fromUserName, text, convId, msgTime);


    }

    /// <summary>
    /// Code 49 takes AppKey, UserName and an empty GroupId; ReqEnterConversation sends it right
    /// after entering.
    /// </summary>
    public void ResetUnReadMsg(string appKey, string userName)
    {

        Dictionary<string, string> enterPacket = ChatMgr.Instance.NewDictionary();
        enterPacket.Add("AppKey", appKey);
        enterPacket.Add("UserName", userName);
        enterPacket.Add("GroupId", string.Empty);
        string strPacket = ChatMgr.Instance.DicToJsonString(enterPacket);
        ChatMgr.Instance.CallChatJavaMethod(49, strPacket);
    }

    /// <summary>
    /// Sends the enter request (code 28) and then the unread reset, in that order.
    /// </summary>
    public void ReqEnterConversation(string appKey, string userName)
    {

        Dictionary<string, string> enterPacket = ChatMgr.Instance.NewDictionary();
        enterPacket.Add("AppKey", appKey);
        enterPacket.Add("UserName", userName);
        string strPacket = ChatMgr.Instance.DicToJsonString(enterPacket);
        ChatMgr.Instance.CallChatJavaMethod(28, strPacket);

        ResetUnReadMsg(appKey, userName);
    }

    /// <summary>
    /// The group id is sent under the "UserName" key.
    /// </summary>
    public void ReqEnterGroupConversation(string groupId)
    {

        Dictionary<string, string> enterPacket = ChatMgr.Instance.NewDictionary();
        enterPacket.Add("UserName", groupId);
        string strPacket = ChatMgr.Instance.DicToJsonString(enterPacket);
        ChatMgr.Instance.CallChatJavaMethod(29, strPacket);
    }

    /// <summary>
    /// Code 30 is sent with no payload.
    /// </summary>
    public void ReqExitConversation()
    {
        ChatMgr.Instance.CallChatJavaMethod(30, null);
    }

    /// <summary>
    /// Called when a row is clicked. It enters the conversation, clears the selection of every
    /// channel and row, marks this row open, sets the send target, clears drawn messages, asks for
    /// history and sets the title.
    /// </summary>
    public void SetConvItemActiveState(string appKey, string convId, string convType, string userName )
    {
        ReqEnterConversation(appKey, userName);
        ResetMsgContentSizeDelta();


        m_bCorpsOpenState = false;
        m_bTrumpetOpenState = false;

        // 显示文字输入框
        m_btnVoice.gameObject.SetActive(true);
        m_btnTrumpetIcon.gameObject.SetActive(false);
        // 关闭信息按钮背景显示
        ShowCorpsBGMark(false);
        ShowTrumpetBGMark(false);
        // 打开的窗口置否
        foreach (KeyValuePair<string, GameObject> entry in m_dicConvObjects)
        {
            entry.Value.transform.GetComponent<ConversationItem>().OpenState = false;
            entry.Value.transform.GetComponent<ConversationItem>().ShowConvBGMark(false);
        }
        // 检索点击的窗口并置当前窗口
        if (m_dicConvObjects.ContainsKey(userName))
        {
            m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().OpenState = true;
            m_dicConvObjects[userName].transform.GetComponent<ConversationItem>().ShowConvBGMark(true);
        }
        // Receiver must be set before RefreshTitleBar below, because its single branch parses
        // Receiver's id.
        SendMsgType = convType;
        AppKey = appKey;
        Receiver = userName;

        ClearInsMsgItem();
        //一个人聊天，本机信使使用
        ReqGetMessage(appKey, userName, convType);

        // The title names the player of the opened row, as the server last told of him.
        ConversationItem item = m_dicConvObjects[userName].GetComponent<ConversationItem>();
        m_uTempIsFriend = item.IsFriend;
        RefreshTitleBar("single", item.NickName);

    }	

    /// <summary>
    /// Returns the one-member text when the list has exactly one entry, and the default chatting
    /// text otherwise.
    /// </summary>
    string SelfCorpTitleName()
    {
        string name = string.Empty;

        name = "正在与战队成员聊天";

        if (m_listCorps.Count < 0)
        {
            name = "还没有其他成员，邀请好友加入战队吧！";
        }
        else if (m_listCorps.Count == 1)
        {
            name = "你还没有战队成员";
        }
        return name;
    }

    /// <summary>
    /// Sets the title and shows or hides the trumpet counter, delete, follow and blacklist buttons
    /// for convType. For "trumpet" or an unknown type the title text is set empty.
    /// </summary>
    public void RefreshTitleBar(string convType, string nickName)
    {
        string strTitle = string.Empty;
        if (convType == "trumpet")
        {
            // The price icon passed here is gold; SetTrumpetMoneyIcon also forces gold.
            SetTrumpetMoneyIcon((int)PriceType.PriceType_Gold, m_imgTrumpetMoneyIcon);
            SetTrumpet(true);
            SetBtnExitGroupState(false);
            SetBtnDelConvState(false);
            // 没有默认状态				
            m_textNotifyText.gameObject.SetActive(false);
            m_tfTrumpetNotice.gameObject.SetActive(true);

            // 发送喇叭行内容时，关闭关注好友的按钮不显示
            m_btnFollow.gameObject.SetActive(false);
            m_btnDisturb.gameObject.SetActive(false);
            m_btnNoDisturb.gameObject.SetActive(false);

        }
        else if (convType == "single")
        {
            // Both branches hide the follow button; only the title text differs.
            if (m_uTempIsFriend == (ushort)FriendType.FRIEND_TYPE_FRIEND)
            {
                strTitle = "正在与" + nickName + "聊天中";
                //聊天框已经是好友，所以不需要加好友
                m_btnFollow.gameObject.SetActive(false);
            }
            else
            {
                strTitle = "正在与" + nickName + "聊天中(对方还不是你的好友)";
                m_btnFollow.gameObject.SetActive(false);
            }

            SetTrumpet(false);
            SetBtnExitGroupState(false);
            SetBtnDelConvState(true);

            // 如果是与好友的聊天
            m_textNotifyText.gameObject.SetActive(true);
            m_tfTrumpetNotice.gameObject.SetActive(false);


            //显示与他人聊天时添加拉黑按钮
            string strId = ChatMgr.Instance.SplitString(Receiver)[0];
            // Throws FormatException if Receiver does not start with a numeric id.
            ulong targetId = ulong.Parse(strId);
            bool isInBlackList = ChatMgr.Instance.CheckBlackList(targetId);
            m_btnNoDisturb.gameObject.SetActive(isInBlackList);
            m_btnDisturb.gameObject.SetActive(!isInBlackList);

        }
        else if (convType == "corps")
        {

            // For the team channel the title depends only on the member count.
            strTitle = SelfCorpTitleName();

            SetTrumpet(false);
            SetBtnExitGroupState(false);
            SetBtnDelConvState(false);

            // 如果是在发送军团频道消息
            m_textNotifyText.gameObject.SetActive(true);
            m_tfTrumpetNotice.gameObject.SetActive(false);

            // 军团频道不显示关注，拉黑按钮
            m_btnFollow.gameObject.SetActive(false);
            m_btnDisturb.gameObject.SetActive(false);
            m_btnNoDisturb.gameObject.SetActive(false);
        }
        SetTitleShowText(strTitle);
    }

    /// <summary>
    /// Handler for m_eventRefreshChatPanelTitle. It sets the title from the event data, then, if a
    /// row for userName exists, SetSingleConvState opens it and RefreshTitleBar replaces the title
    /// with that row's nickname.
    /// </summary>
    public void FromSingleTitle(string nickName, ushort isFriend, string userName)
    {
        string strTitle = string.Empty;
        if (isFriend == (ushort)FriendType.FRIEND_TYPE_FRIEND)
        {
            strTitle = "正在与" + nickName + "聊天中";
            //聊天框已经是好友，所以不需要加好友
            m_btnFollow.gameObject.SetActive(false);
        }
        else
        {
            strTitle = "正在与" + nickName + "聊天中(对方还不是你的好友)";
            m_btnFollow.gameObject.SetActive(false);
        }

        // 如果是在发送私人频道消息
        m_btnVoice.gameObject.SetActive(true);
        m_btnTrumpetIcon.gameObject.SetActive(false);

        SetTrumpet(false);
        SetBtnExitGroupState(false);
        SetBtnDelConvState(true);

        // 如果是与好友的聊天
        m_textNotifyText.gameObject.SetActive(true);
        m_tfTrumpetNotice.gameObject.SetActive(false);
        SetTitleShowText(strTitle);

        string strId = ChatMgr.Instance.SplitString(userName)[0];
        // Element 1 is the zone that ChannelAppKey turns into an app key.
        string strZone = ChatMgr.Instance.SplitString(userName)[1];
        ulong targetId = ulong.Parse(strId);
        string appKey = ChannelAppKey.GetAppKey(strZone);
        bool isInBlackList = ChatMgr.Instance.CheckBlackList(targetId);

        // The blacklist buttons are set after this call, so the event's blacklist state is what
        // stays on screen.
        SetSingleConvState(appKey, userName);
        //显示与他人聊天时添加拉黑按钮
        m_btnNoDisturb.gameObject.SetActive(isInBlackList);
        m_btnDisturb.gameObject.SetActive(!isInBlackList);
    }

    /// <summary>
    /// Only opens a conversation that already has a row; otherwise nothing happens.
    /// </summary>
    void SetSingleConvState(string appKey, string targetUserName)
    {
        if (m_dicConvObjects.ContainsKey(targetUserName))
        {
            SetConvItemActiveState(appKey, "123", "single", targetUserName);
        }
    }


    /// <summary>
    /// Title state with nothing chosen: default title, no trumpet counter and no conversation
    /// buttons.
    /// </summary>
    void ResetTitleBar()
    {
        SetTitleShowText(ChatDefine.StrNotifyDefaultTitle);
        SetTrumpet(false);
        SetBtnDelConvState(false);
        SetBtnExitGroupState(false);
        m_tfTrumpetNotice.gameObject.SetActive(false);

        m_btnVoice.gameObject.SetActive(true);
        m_btnTrumpetIcon.gameObject.SetActive(false);

        m_btnFollow.gameObject.SetActive(false);
        m_btnDisturb.gameObject.SetActive(false);
        m_btnNoDisturb.gameObject.SetActive(false);

    }

    void SetTitleShowText(string showText)
    {
        m_textNotifyText.text = showText;
    }

    /// <summary>
    /// Refreshes the ticket count text even when hiding, so it is current on the next show.
    /// </summary>
    void SetTrumpet(bool bShow)
    {
		m_textTrumpetCount.text = ChatMgr.Instance.GetTrumpetTicketNum().ToString() + "个<color=#0F72AEFF>)</color>";
        m_imgTrumpet.gameObject.SetActive(bShow);
        m_textTrumpetCount.gameObject.SetActive(bShow);
    }

    void SetBtnExitGroupState(bool bShow)
    {
        m_btnExitGroup.gameObject.SetActive(bShow);
    }

    void SetBtnDelConvState(bool bShow)
    {
        m_btnDelConv.gameObject.SetActive(bShow);
    }

    // 输入不合法时返回true
    bool CheckInputField()
    {
        // Empty input gives notice 14001 and more than 30 characters gives notice 14002; in both
        // cases the caller does not send.
        if (m_inputText == null || m_inputText == string.Empty)
        {
            NoticeMgr.Instance().Notice(14001);
            return true;
        }
        if (m_inputText.Length > 30)
        {
            NoticeMgr.Instance().Notice(14002);
            return true;
        }

        return false;
    }

    /// <summary>
    /// m_inputText is the copy every send path reads. Setting m_inputField.text from code also
    /// raises this handler.
    /// </summary>
    void OnTextChange(string text)
    {
        m_inputText = text;
        if (text.Length > ChatDefine.InputStrLength)
        {
            // Only warns; the text is still stored and is refused later by CheckInputField if it
            // is too long.
            NoticeMgr.Instance().Notice(14002);
        }
    }

    /// <summary>
    /// Same four keys InstantiateMsg reads back, with masked text and mUserName as the mark.
    /// </summary>
    string PackSendMsgText()
    {
        Dictionary<string, string> msgDic = new Dictionary<string, string>();
        msgDic.Add("IconID", AccountInfoMgr.Instance().m_attr.sHeadIconID.ToString());
        msgDic.Add("NickName", AccountInfoMgr.Instance().Name);
        msgDic.Add("Text", GameDefine.RepMaskChar(m_inputText));
        msgDic.Add("MsgMark", mUserName);
        return ChatMgr.Instance.DicToJsonString(msgDic);
    }

    /// <summary>
    /// Height 0 makes the next InstantiateMsg start counting from an empty area, because max(0, 0 −
    /// 10) is 0.
    /// </summary>
    void ResetMsgContentSizeDelta()
    {
        float x0 = m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta.x;
        m_tfPMsgItem.GetComponent<RectTransform>().sizeDelta = new Vector2(x0, 0);
    }

    public void FindFriend()
    {
        // LastOpenName records this panel by name, and the money panel is hidden while the
        // relation panel is open.
        RelationPanel.Instance().SetEnable(true);
        MoneyInfoPanel.Instance().SetEnable(false);
        RelationPanel.Instance().LastOpenName = "ChatPanel";
    }

    // 添加表情包(暂时显示一组表情)
    void OpenEmojiPanel()
    {

        // The panel starts hidden, so the first click shows it.
        if (m_bEmojiIsHidden == true)
        {
            m_imgEmojiPanel.gameObject.SetActive(true);
            m_bEmojiIsHidden = false;
        }
        else
        {
            m_imgEmojiPanel.gameObject.SetActive(false);
            m_bEmojiIsHidden = true;
        }


    }

    /// <summary>
    /// True when the team red dot is set or any row has HasNewMsg. The result is also kept in
    /// m_bShowMainRedDot.
    /// </summary>
    public bool ShowMainPanelChatRedDot()
    {
        bool hasRed = false;
        foreach (KeyValuePair<string, GameObject> entry in m_dicConvObjects)
        {
            if (entry.Value.transform.GetComponent<ConversationItem>().HasNewMsg)
            {
                hasRed = true;
            }
        }

        m_bShowMainRedDot = m_bShowCorpsRedDot || hasRed;

        return m_bShowMainRedDot;

    }


    bool m_bContainKey = true;
    /// <summary>
    /// Icon names indexed by costType − 1 in SetTrumpetMoneyIcon, so costType must be 1 to 4.
    /// </summary>
    string[] m_arrayImg = { "image_17", "image_18", "image_13", "image_89", };
    private bool m_bMsgIsNewConv = true;
    /// <summary>
    /// Starts true until SetEnable sets it, so ReceiveMsg treats a never-opened panel as open.
    /// </summary>
    private bool m_bIsOpen = true;
    private bool m_bEmojiIsHidden = true;

    /// <summary>
    /// The team row's red dot, found in Awake.
    /// </summary>
    private Transform m_tfCorpsRedDot;

    /// <summary>
    /// Shows exactly one of the team and trumpet marks: true marks the team row, false marks the
    /// trumpet row.
    /// </summary>
    public void ShowCorpsTrumpetBGMark(bool bShow)
    {
        ShowCorpsBGMark(bShow);
        ShowTrumpetBGMark(!bShow);
    }
    void ShowCorpsBGMark(bool bShow)
    {
        m_imgCorpsBGMark.gameObject.SetActive(bShow);
    }
    void ShowTrumpetBGMark(bool bShow)
    {
        m_imgTrumpetBGMark.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// The icon arrives asynchronously. The sprite is set in the load callback and only when the
    /// loaded resource is a Texture2D.
    /// </summary>
    void SetTrumpetMoneyIcon(int costType, Image icon)
    {
        // The cost type and cost are forced to gold and 50 no matter which argument is passed.
        m_costtype = (int)PriceType.PriceType_Gold;  // 临时处理

        m_cost = 50;

        ResLoadMgr.Instance().LoadRes(m_arrayImg[costType - 1], BundleResType.BundleResType_Icon,
                    delegate (BundleRes br)
                    {
                        Texture2D tex = br.m_resObj as Texture2D;
                        if (tex != null)
                        {
                            // The sprite covers the whole texture with a centred pivot.
                            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                            icon.sprite = sprite;
                        }

                    }
           );

    }


    /// <summary>
    /// Appending to the field raises onValueChanged, so m_inputText gets the code too. The panel
    /// closes after each pick.
    /// </summary>
    public void OnClickEmoji(int index)
    {
        m_EmojiStr = m_arrayEmojiStr[index];

        m_inputField.text += m_EmojiStr;
        m_imgEmojiPanel.gameObject.SetActive(false);
        m_bEmojiIsHidden = true;
    }

    /// <summary>
    /// Follows the player named in m_tempUserName, then hides the button.
    /// </summary>
    void FollowFriend()
    {
        ulong id = ulong.Parse(ChatMgr.Instance.SplitString(m_tempUserName)[0]);
        ServerMsgMgr.Instance().AttentionPlayer(id);
        m_btnFollow.gameObject.SetActive(false);
    }

    /// <summary>
    /// The buttons are swapped at once, without waiting for the server; appKey is not used.
    /// </summary>
    void AddUsersToBlackList(string appKey, string userName)
    {
        string strId = ChatMgr.Instance.SplitString(userName)[0];
        ulong targetId = ulong.Parse(strId);

        ServerMsgMgr.Instance().AddBlackList(targetId);
        m_btnDisturb.gameObject.SetActive(false);
        m_btnNoDisturb.gameObject.SetActive(true);
    }
    /// <summary>
    /// Mirror of AddUsersToBlackList: asks the server to remove the id and swaps the buttons back.
    /// </summary>
    void RemoveUsersFromBlackList(string appKey, string userName)
    {
        string strId = ChatMgr.Instance.SplitString(userName)[0];
        ulong targetId = ulong.Parse(strId);

        ServerMsgMgr.Instance().DelBlackList(targetId);
        m_btnNoDisturb.gameObject.SetActive(false);
        m_btnDisturb.gameObject.SetActive(true);
    }



    /// <summary>
    /// Throws FormatException if userName does not start with a numeric id.
    /// </summary>
    public bool IsInBlackList(string userName)
    {

        string strId = ChatMgr.Instance.SplitString(userName)[0];
        ulong targetId = ulong.Parse(strId);

        return ChatMgr.Instance.CheckBlackList(targetId);
    }

    /// <summary>
    /// Opens the trumpet channel. It clears drawn messages and row selection, sets SendMsgType to
    /// "trumpet", redraws every stored trumpet message from ChatMgr and switches the title area to
    /// the trumpet notice.
    /// </summary>
    public void OnBtnConvTrumpet()
    {
        ResetMsgContentSizeDelta();

        m_bCorpsOpenState = false;
        m_bTrumpetOpenState = true;

        //显示喇叭喇叭按钮

        m_btnVoice.gameObject.SetActive(false);
        m_btnTrumpetIcon.gameObject.SetActive(true);

        m_btnDisturb.gameObject.SetActive(false);
        m_btnNoDisturb.gameObject.SetActive(false);

        ClearInsMsgItem();

        foreach (KeyValuePair<string, GameObject> entry in m_dicConvObjects)
        {
            entry.Value.transform.GetComponent<ConversationItem>().OpenState = false;
            entry.Value.transform.GetComponent<ConversationItem>().ShowConvBGMark(false);
        }

        // False marks the trumpet row and hides the team mark.
        ShowCorpsTrumpetBGMark(false);
        SendMsgType = "trumpet";

        // Drawn oldest first in list order; InstantiateMsg keeps only the last ten items.
        m_listTrumpetMsgs = ChatMgr.Instance.GetTrumpetData();
        string channelID = ThirdInterFace.Instance().GetChannelID();
        for (int i = 0; i < m_listTrumpetMsgs.Count; i++)
        {

            // 发送端
            Dictionary<string, string> msgDic = new Dictionary<string, string>();
            msgDic.Add("IconID", m_listTrumpetMsgs[i].RoleIconId.ToString());
            msgDic.Add("NickName", m_listTrumpetMsgs[i].RoleName);
            msgDic.Add("Text", m_listTrumpetMsgs[i].Message);
            msgDic.Add("MsgMark", m_listTrumpetMsgs[i].RoleId + "_0000");
            string strMsg = ChatMgr.Instance.DicToJsonString(msgDic);

            // Every stored trumpet message, this player's included, is drawn with the RoleId_0000
            // mark.
            InstantiateMsg(m_listTrumpetMsgs[i].RoleId.ToString() + "_0000", strMsg, "123", (m_listTrumpetMsgs[i].ChatTime * 1000).ToString());
        }

        // The nickname is not used by the trumpet branch of RefreshTitleBar.
        RefreshTitleBar("trumpet", m_tempUserNickName);




    }

    /// <summary>
    /// Cost type, price and balance for trumpet sends; SetTrumpetMoneyIcon and SendTrumpetMessage
    /// fix the type to gold.
    /// </summary>
    private int m_costtype;
    private int m_cost;
    private int m_tempCost;

    Image m_imgTrumpetBGMark;
    Image m_imgCorpsBGMark;

    /// <summary>
    /// This player's chat user name from ChatMgr, set on each open. InstantiateMsg compares MsgMark
    /// with it to tell own messages apart.
    /// </summary>
    string mUserName;
    string mChannelId;

    /// <summary>
    /// Height of the item drawn last; InstantiateMsg uses it for the overflow shift and
    /// m_lastMsgItemPos.
    /// </summary>
    float m_textHeight;




    /// <summary>
    /// Payload of the latest single or team send.
    /// </summary>
    string m_strSendMsg;

    // 因为战队频道解散等原因，出现军团频道入口会频繁出现与消失
    public void OnBtnConvCorps()
    {
        // 应该不存在有战队频道入口却表示不是军团成员的情况了
        if (m_listCorps.Count < 1)
        {
            // With no members the channel is not opened, and SendMsgType and the selection keep
            // their old values.
            NoticeMgr.Instance().Notice(14004);
            return;
        }


        // Opens the team channel. It clears its red dot, deselects every row, sets SendMsgType to
        // "corps", asks each member for history and redraws the stored team messages 0.2 seconds
        // later.
        ResetMsgContentSizeDelta();


        m_bShowCorpsRedDot = false;
        m_tfCorpsRedDot.gameObject.SetActive(false);

        // 显示文字输入框
        m_btnVoice.gameObject.SetActive(true);
        m_btnTrumpetIcon.gameObject.SetActive(false);

        m_bTrumpetOpenState = false;
        // 打开的窗口置否
        foreach (KeyValuePair<string, GameObject> entry in m_dicConvObjects)
        {
            entry.Value.transform.GetComponent<ConversationItem>().OpenState = false;
            entry.Value.transform.GetComponent<ConversationItem>().ShowConvBGMark(false);
        }


        //显示军团频道按钮背景
        ShowCorpsTrumpetBGMark(true);
        SendMsgType = "corps";

        ClearInsMsgItem();
        // 获取历史消息
        for (int i = 0; i < m_listCorps.Count; i++)
        {
            // Each member's NickName is sent as the user name with ReqType "corps";
            // GetHistoryMessage stores the replies in m_listGetCorpsMsgs.
            ReqGetMessage(m_listCorps[i].appKey, m_listCorps[i].NickName, "corps");
        }

        // This is set before the delayed draw, so corps messages that arrive in between are drawn
        // live by AddCorpsMsgList; they are in the list too, so the delayed draw starts afresh.
        m_bCorpsOpenState = true;
        //军团频道信息过滤--为区分其他频道的消息做筛选项目
        ChatMgr.Instance.DelayDo(0.2f, () =>
        {
            // The redraw clears whatever was drawn in the meantime and then draws the whole stored
            // list, so no message appears twice.
            ResetMsgContentSizeDelta();
            ClearInsMsgItem();
            InsCorpsHistoryMsg();
        });



        // The title comes from SelfCorpTitleName, not from the nickname passed here.
        RefreshTitleBar("corps", m_tempUserNickName);


    }

    /// <summary>
    /// A team id of 0 empties the member list at once; otherwise the members arrive later through
    /// GetCorpsList.
    /// </summary>
    void ReqGetCorpsList()
    {
        ulong id = ZDMgr.Instance().GetMyID();
        if (id == 0)
        {
            m_listCorps.Clear();
            return;
        }
        ServerMsgMgr.Instance().RequestZhanduiMembers(id);
    }

    /// <summary>
    /// Clears the old list object, then holds the caller's list itself.
    /// </summary>
    void GetCorpsList(List<Corps> corpList)
    {
        m_listCorps.Clear();
        m_listCorps = corpList;
    }

    /// <summary>
    /// Stores a live team message, then either draws it (channel open) or shows the team red dot.
    /// </summary>
    void AddCorpsMsgList(ChatRecMessage chatRecMsg)
    {
        m_listGetCorpsMsgs.Add(chatRecMsg);

        // Keeps the newest ten: with 11 entries one is removed from the front, with exactly 10
        // none is.
        if (m_listGetCorpsMsgs.Count >= 10)
        {
            int rmNum = m_listGetCorpsMsgs.Count - 10;
            m_listGetCorpsMsgs.RemoveRange(0, rmNum);
        }

        if (m_bCorpsOpenState)
        {
            InstantiateMsg(chatRecMsg.FromUserName, chatRecMsg.Text, chatRecMsg.ConvID, chatRecMsg.Date);
        }
        else
        {
            m_bShowCorpsRedDot = true;
            m_tfCorpsRedDot.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Draws the stored team messages in order; InstantiateMsg keeps only the last ten items on
    /// screen.
    /// </summary>
    public void InsCorpsHistoryMsg()
    {
        for (int index = 0; index < m_listGetCorpsMsgs.Count; index++)
        {
            InstantiateMsg(m_listGetCorpsMsgs[index].FromUserName, m_listGetCorpsMsgs[index].Text, m_listGetCorpsMsgs[index].ConvID, m_listGetCorpsMsgs[index].Date);
        }
    }
    /// <summary>
    /// m_bShowCorpsRedDot is set by AddCorpsMsgList and cleared by OnBtnConvCorps;
    /// ShowMainPanelChatRedDot combines it with the rows' unread state.
    /// </summary>
    bool m_bShowMainRedDot;
    bool m_bShowCorpsRedDot;
    /// <summary>
    /// Matches against member NickName, the same value OnBtnConvCorps sends as the user name for
    /// team history.
    /// </summary>
    public bool IsCorpsMember(string userName)
    {
        return m_listCorps.Exists(c => c.NickName == userName);
    }

    /// <summary>
    /// Set by ReqCreateConversation and cleared by the next InstantiateConv, which opens the row it
    /// receives.
    /// </summary>
    bool m_bIsSingleChat;




    /// <summary>
    /// Copy of the input text kept by OnTextChange; CheckInputField, PackSendMsgText and
    /// SendTrumpetMessage read it.
    /// </summary>
    string m_inputText;



    /// <summary>
    /// Thirty-two codes. Awake binds button i of the emoji panel to code i, so the panel needs a
    /// child for each.
    /// </summary>
    string[] m_arrayEmojiStr = { "[1]", "[2]", "[3]", "[4]", "[5]", "[6]", "[7]", "[8]",
    "[9]","[10]", "[11]", "[12]", "[13]", "[14]", "[15]", "[16]", "[17]", "[18]",
    "[19]", "[20]", "[21]", "[22]", "[23]", "[24]", "[25]", "[26]", "[27]", "[28]",
    "[29]", "[30]", "[31]","[32]"
    };
    /// <summary>
    /// Slot for the next message item, updated after each draw; itemPosX holds the x side of the
    /// item drawn last.
    /// </summary>
    float m_lastMsgItemPos;
    float itemPosX;

}
