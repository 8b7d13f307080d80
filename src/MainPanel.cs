/*
 * Drives the lobby's main screen. Awake looks up each widget under the panel once, caches most of
 * them in fields and wires each button to a handler, and most handlers just open another panel.
 * SetEnable(true) fills the screen from AccountInfoMgr and ProtoManager through InitData,
 * subscribes to attribute, money and seven-land events, and registers badge checks with FocusMgr,
 * keeping each returned id in a field. SetEnable(false) drops those subscriptions and
 * registrations. Room entry runs JoinRoom, which connects to the server picked in the dropdown,
 * and then OnConnect; the name field filters characters as they are typed and checks masked words
 * when editing ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using msg_class;

public class MainPanel : UIPanel
{
    /// <summary>
    /// Number of star slots under GradeStar/Progress. Awake expects the children Star0 through
    /// Star4, and SetGradeInfo indexes both star lists up to this count.
    /// </summary>
    private const int MaxStar = 5;
    /// <summary>
    /// Set in Awake, so Instance() returns null until this panel's object has awoken, and a second
    /// MainPanel would overwrite it.
    /// </summary>
    static MainPanel m_instance;

    Transform m_tfHeadIcon;
    Text m_textAccountName;
    Image m_imgGradeIcon;
    InputField m_inputCtrl;
    Dropdown m_dpCtrl;
    /// <summary>
    /// Index into ServerMsgMgr.ServerList chosen in the dropdown. It starts at 0, the first server,
    /// which is also the name InitData shows as the dropdown's text.
    /// </summary>
    int m_nCurSelect = 0;
    Text m_textLevelNum;
    Text m_textMoney;
    Text m_textGold;
    Text m_textToken;
    Transform m_tfGradeProgress;
    Transform m_tfFull;
    Text m_textGradeName;
    Text m_textFullStarNum;
    Button m_btnChest;
    Button m_btnShop;
    Button m_btnShengYi;
    Button m_btnE0;
    Button m_btnE1;
    Button m_btnE2;
    Button m_btnE3;
    Button m_btnE4;
    Button m_btnE5;
    Button m_btnE6;
    Button m_btnE7;
    Button m_btnEddayCharge;
    Button m_btnMysteryStore;
    Button m_btnTotalExDown;
    Button m_btnTotalExUp;
    Button m_btnSevenland;
    Button m_btnActivity;
    Button m_btnRelation;
    Button m_btnCharmActivity;
    Button m_btnNewGift;

    Button m_btnZD;
    Button m_btnSurvival;
    Button m_btnFireHall;
    Button m_btnGroup;
    Button m_btnZDFire;

    Button m_btnMonthCard;
    Button m_btnChat;

    //Mask
    uint m_uChestID = 0;
    /// <summary>
    /// Each of these ids, like m_uChestID above, holds a handle returned by a FocusMgr
    /// registration. A value of 0 means no handle is held, and SetEnable removes a nonzero handle
    /// before registering again.
    /// </summary>
    uint m_uShengYiID = 0;
    uint m_uExtendID = 0;
    uint m_uMailID = 0;
    uint m_uFireHallID = 0;
    uint m_uFireHallGuideID = 0;
    uint m_uSurvivalHallID = 0;
    uint m_uChargeID = 0;
    uint m_uTotalId = 0;
    uint m_uLimitBuyID = 0;
    uint m_uDiscountID = 0;
    uint m_uRelationID = 0;
    uint m_uSevenLandID = 0;
    uint m_uFeastActiveID = 0;
    uint m_uDayActiveID = 0;
    uint m_uZDCheckID = 0;
    uint m_uDDayChargeID = 0;
    uint m_uMysteryStoreID = 0;
    uint m_uVipID = 0;

    uint m_uChatID = 0;

    /// <summary>
    /// Whether the extra-button tray under ExCtrl/parent/bg is open. It starts false, which matches
    /// Awake hiding both the tray and the up arrow.
    /// </summary>
    bool m_bExtend = false;
    Transform m_tfExbg;
    /// <summary>
    /// Head icon widget under ButtonInfo/Icon. InitData and the head-icon attribute update refill
    /// it through SetData.
    /// </summary>
    HeadIconItem m_hItem;

    /// <summary>
    /// Container for broadcast notices. It is hidden at start, handed to NoticeMgr as its show
    /// parent and returned by GetBroadParent.
    /// </summary>
    Transform m_tfBroadParent;

    /// <summary>
    /// Star and Flag transforms in slot order. Awake fills each list with MaxStar entries, so index
    /// i in both lists refers to the same star slot.
    /// </summary>
    List<Transform> m_listStar = new List<Transform>();
    List<Transform> m_listFlag = new List<Transform>();
    List<Texture2D> m_listIconTexture = new List<Texture2D>();

    public static MainPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        //moneyinfo
        m_textMoney = base.transform.Find("MoneyInfo/Money/Text").GetComponent<Text>();
        m_textGold = base.transform.Find("MoneyInfo/Gold/Text").GetComponent<Text>();
        m_textToken = base.transform.Find("MoneyInfo/Token/Text").GetComponent<Text>();
        Button btnAdd = base.transform.Find("MoneyInfo/Money/AddButton").GetComponent<Button>();
        btnAdd.onClick.AddListener(delegate() { 
        });
        // The gold add button opens the buy-gold panel, which is the same target as the sixth
        // extend button in the tray.
        btnAdd = base.transform.Find("MoneyInfo/Gold/AddButton").GetComponent<Button>();
        btnAdd.onClick.AddListener(delegate() { 
               BuyGoldPanel.Instance().SetEnable(true); 
        });
        btnAdd = base.transform.Find("MoneyInfo/Token/AddButton").GetComponent<Button>();
        btnAdd.onClick.AddListener(delegate() { 
        });

        //ButtonCtrl
        m_btnTotalExDown = base.transform.Find("ExCtrl/ButtonDown").GetComponent<Button>();
        // Both arrows call OnExtend, which flips m_bExtend, and only one of the two arrows is
        // visible at a time.
        m_btnTotalExDown.onClick.AddListener(OnExtend);

        m_btnTotalExUp = base.transform.Find("ExCtrl/ButtonUp").GetComponent<Button>();
        m_btnTotalExUp.onClick.AddListener(OnExtend);
        // The up arrow starts hidden while the tray is closed, and OnExtend swaps the two arrows
        // on each click.
        m_btnTotalExUp.gameObject.SetActive(false);

        m_tfExbg = base.transform.Find("ExCtrl/parent/bg");
        m_tfExbg.gameObject.SetActive(false);

        var joinButton = base.transform.Find("one/JoinRoom").GetComponent<Button>();
        joinButton.onClick.AddListener(JoinRoom);

        //ButtonInfo
        m_btnChest = base.transform.Find("ButtonChest").GetComponent<Button>();
        m_btnChest.onClick.AddListener(OnClickChest);

        var infobutton = base.transform.Find("ButtonInfo").GetComponent<Button>();
        infobutton.onClick.AddListener(OnClickInfo);

        //ButtonZD
        m_btnSurvival = base.transform.Find("one/ButtonSurvivalMode").GetComponent<Button>();
        m_btnSurvival.onClick.AddListener(OnClickSurvival);
        m_btnSurvival.gameObject.SetActive(true);

        m_btnFireHall = base.transform.Find("one/ButtonFireHall").GetComponent<Button>();
        m_btnFireHall.onClick.AddListener(OnClickFireHall);
        m_btnFireHall.gameObject.SetActive(true);

        m_btnGroup = base.transform.Find("one/ButtonModel0").GetComponent<Button>();
        m_btnGroup.onClick.AddListener(OnClickModel0);

        //CharmButton
        var charmButton = base.transform.Find("ButtonCharm").GetComponent<Button>();
        charmButton.onClick.AddListener(OnClickCharm);

        //facescorebutton
        var facescoreButton = base.transform.Find("ButtonFaceScore").GetComponent<Button>();
        facescoreButton.onClick.AddListener(OnClickFaceScore);

        //RelationButton
        m_btnRelation = base.transform.Find("ButtonRelation").GetComponent<Button>();
        m_btnRelation.onClick.AddListener(OnClickRelation);

        //RankButton
        var rankButton = base.transform.Find("ButtonRank").GetComponent<Button>();
        rankButton.onClick.AddListener(OnClickRank);

        //ShopButton
        m_btnShop = base.transform.Find("ButtonShop").GetComponent<Button>();
        m_btnShop.onClick.AddListener(OnClickShop);

        //ShengYiButton
        m_btnShengYi = base.transform.Find("ButtonShengYi").GetComponent<Button>();
        m_btnShengYi.onClick.AddListener(OnClickShengYi);

        m_btnZD = base.transform.Find("ButtonZD").GetComponent<Button>();
        m_btnZD.onClick.AddListener(OnClickZD);

        m_btnZDFire = base.transform.Find("one/ButtonModel1").GetComponent<Button>();
        m_btnZDFire.onClick.AddListener(OnClickModel1);

        //Extend0
        m_btnE0 = base.transform.Find("ExCtrl/parent/bg/ButtonExtend0").GetComponent<Button>();
        m_btnE0.onClick.AddListener(OnClickExtend0);
        m_btnE0.gameObject.SetActive(false);

        //Extend1
        m_btnE1 = base.transform.Find("ExCtrl/parent/bg/ButtonExtend1").GetComponent<Button>();
        m_btnE1.onClick.AddListener(OnClickExtend1);

        //Extend2
        m_btnE2 = base.transform.Find("ButtonExtend2").GetComponent<Button>();
        m_btnE2.onClick.AddListener(OnClickExtend2);
        m_btnE2.gameObject.SetActive(false);

        m_btnEddayCharge = base.transform.Find("ButtonExtendDDayCharge").GetComponent<Button>();
        m_btnEddayCharge.onClick.AddListener(OnClickDDayCharge);

        //ButtonMysteryStore
        m_btnMysteryStore = base.transform.Find("ButtonMysteryStore").GetComponent<Button>();
        m_btnMysteryStore.onClick.AddListener(OnClickMysteryStore);

        //Extend3
        m_btnE3 = base.transform.Find("ExCtrl/parent/bg/ButtonExtend3").GetComponent<Button>();
        m_btnE3.onClick.AddListener(OnClickExtend3);

        //Extend4
        m_btnE4 = base.transform.Find("ExCtrl/parent/bg/ButtonExtend4").GetComponent<Button>();
        m_btnE4.onClick.AddListener(OnClickExtend4);

        //Extend5
        m_btnE5 = base.transform.Find("ExCtrl/parent/bg/ButtonExtend5").GetComponent<Button>();
        m_btnE5.onClick.AddListener(OnClickExtend5);

        //Extend6
        m_btnE6 = base.transform.Find("ExCtrl/parent/bg/ButtonExtend6").GetComponent<Button>();
        m_btnE6.onClick.AddListener(OnClickExtend6);

        //Extend7
        m_btnE7 = base.transform.Find("ButtonExtend3").GetComponent<Button>();
        m_btnE7.onClick.AddListener(OnClickExtend7);

        //SevenLandButton
        m_btnSevenland = base.transform.Find("ButtonSevenLand").GetComponent<Button>();
        m_btnSevenland.onClick.AddListener(OnClickSevenland);

        m_btnCharmActivity = base.transform.Find("ButtonCharmActivity").GetComponent<Button>();
        m_btnCharmActivity.onClick.AddListener(OnClickCharmActivity);

        m_btnNewGift = base.transform.Find("Buttonactivity").GetComponent<Button>();
        m_btnNewGift.onClick.AddListener(OnClickNewGift);
        // Hidden until NewGift is called, and clicking it hides it again.
        m_btnNewGift.gameObject.SetActive(false);

        m_btnMonthCard = base.transform.Find("MonthCard").GetComponent<Button>();
        m_btnMonthCard.onClick.AddListener(delegate ()
        {
                OpenMonthCardPanel(); 
        });

        m_btnChat = base.transform.Find("ButtonChat").GetComponent<Button>();
        m_btnChat.onClick.AddListener(OpenChatPanel);

        Transform tfSetUp = base.transform.Find("ExCtrl/parent/bg/SetUp");
        // This is the only optional lookup. Without a SetUp child no settings handler is attached,
        // and Awake carries on.
        if (tfSetUp != null)
        {
            Button btnSetUp = tfSetUp.GetComponent<Button>();
            btnSetUp.onClick.AddListener(OnClickSetUp);
        }

        var randomNameButton = base.transform.Find("one/InputField/Button").GetComponent<Button>();
        randomNameButton.onClick.AddListener(OnClickRandomName);
        
        m_tfHeadIcon = base.transform.FindChild("ButtonInfo/Icon").transform;
        m_textAccountName = base.transform.FindChild("ButtonInfo/Text").GetComponent<Text>();

        m_imgGradeIcon = base.transform.FindChild("ButtonInfo/GradeIcon").GetComponent<Image>();
        // The grade icon stays hidden until SetGradeInfo has loaded a grade texture for it.
        m_imgGradeIcon.gameObject.SetActive(false);
        m_textLevelNum = base.transform.Find("ButtonInfo/Icon/GradeImage/GradeNum").GetComponent<Text>();

        m_inputCtrl = base.transform.FindChild("one/InputField").GetComponent<InputField>();
        // Characters are filtered on every change by OnNameChange. The masked-word check runs only
        // once editing ends, in OnEndEditName.
        m_inputCtrl.onValueChanged.AddListener(OnNameChange);
        m_inputCtrl.onEndEdit.AddListener(OnEndEditName);

        m_dpCtrl = base.transform.FindChild("one/Dropdown").GetComponent<Dropdown>();

        m_dpCtrl.onValueChanged.AddListener(OnDropValueChanged);

        m_tfGradeProgress = base.transform.Find("ButtonInfo/GradeStar/Progress");
        m_tfFull = base.transform.Find("ButtonInfo/GradeStar/Full");
        m_textFullStarNum = m_tfFull.Find("Text").GetComponent<Text>();
        // Needs Star0..Star4 under Progress, each with a Flag child. A missing star makes the Find
        // on null throw.
        for (int i = 0; i < MaxStar; ++i)
        {
            Transform tfStar = m_tfGradeProgress.Find("Star" + i);
            Transform tfFlag = tfStar.Find("Flag");
            m_listStar.Add(tfStar);
            m_listFlag.Add(tfFlag);
        }

        m_tfFull.gameObject.SetActive(false);

        Transform tfNotice = base.transform.Find("ButtonNotice");
        // ButtonNotice gets no click handler here; it is handed to InternalPushMgr.BindShow
        // instead.
        InternalPushMgr.Instance().BindShow(tfNotice);

        m_tfBroadParent = base.transform.Find("BroadParent");
        m_tfBroadParent.gameObject.SetActive(false);
        NoticeMgr.Instance().SetShowParent(m_tfBroadParent);

        if (m_hItem == null)
        {
            // Created once here. InitData and UpdateAttr only call SetData on it, so it must exist
            // before SetEnable(true) runs.
            m_hItem = HeadIconMgr.Instance.NewHeadIconItem(m_tfHeadIcon.transform);
        }
    }

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    public Transform GetBroadParent()
    {
        return m_tfBroadParent;
    }

    /// <summary>
    /// Callback handed to ConnectServer by JoinRoom; bConnect tells whether the connection
    /// succeeded.
    /// </summary>
    void OnConnect(bool bConnect)
    {
        // On failure this undoes JoinRoom's screen switch: it returns to the hall state, turns the
        // loading panel off and this panel back on, then shows notice 5008.
        if (!bConnect)
        {
            GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Hall);
            GameLoadingPanel.Instance().SetEnable(false);
            MainPanel.Instance().SetEnable(true);
            Debug.LogError("JoinRoom connect but not ok");
            NoticeMgr.Instance().Notice(5008);
            return;
        }

        AccountInfoMgr.Instance().JoinRoomKey = string.Empty;


        if( AccountInfoMgr.Instance().JoinRoomKey == string.Empty)
        {
            ServerMsgMgr.Instance().JoinRoom(0);
            return;
        }

        GameStateMgr.Instance().ChangeGameState(eGameState.eGameState_Game);
        ServerMsgMgr.Instance().ReconnectRoom(true);
    }



    /// <summary>
    /// Starts a single-room entry. It sets the room type, drops any live connection with
    /// DisConnectActive(8), connects to the dropdown's server with OnConnect as the callback, and
    /// swaps this panel for the loading panel until OnConnect runs.
    /// </summary>
    void JoinRoom()
    {
        AccountInfoMgr.Instance().RoomType = GameDefine.ROOMTYPE_SINGLE;

        if(NetManager.Instance().OnLineState == EOnLineState.eOnLineState_OnLine)
        {
            ServerMsgMgr.Instance().DisConnectActive(8);
        }

        // An index past the end of ServerList, or any index when the list is empty, only logs. No
        // connection is tried and the screen stays as it is. Example: with 2 servers and
        // m_nCurSelect 2, the else branch runs.
        if (m_nCurSelect < ServerMsgMgr.Instance().ServerList.Count)

        {
            
            server serverInfo = ServerMsgMgr.Instance().ServerList[m_nCurSelect];
            
            ServerMsgMgr.Instance().ConnectServer(serverInfo.serverip, serverInfo.port, OnConnect);
            GameLoadingPanel.Instance().SetEnable(true);
            MainPanel.Instance().SetEnable(false);
            
        }
        else
        {
            Debug.LogError("m_nCurSelect > serverlist.cout" + m_nCurSelect + "and count is " + ServerMsgMgr.Instance().ServerList.Count);
        }
    }

    /// <summary>
    /// True when c is not a letter, digit or underscore, that is, when the character must be
    /// refused. char.IsLetter accepts letters of any script, so CJK characters pass as legal.
    /// </summary>
    bool CheckSingleChar(char c)
    {
        bool bRet = false;
        if (!char.IsLetter(c) && !char.IsNumber(c) && c != '_')
        {
            bRet =  true;
        }
        return bRet;
    }

    /// <summary>
    /// Strips a refused character as it is typed. Only the last character is examined, so typing
    /// "ab-" turns the field back into "ab".
    /// </summary>
    void OnNameChange(string strName)
    {
        // Empty input returns at once, which also keeps nLen - 1 below from being -1.
        if(strName == string.Empty || strName == string.Empty)
        {
            return;
        }

        int nLen = strName.Length;
        char c = strName[nLen - 1];
        if (CheckSingleChar(c))
        {
            strName = strName.Substring(0, nLen - 1);
            m_inputCtrl.text = strName;
        }
    }

    /// <summary>
    /// Reports whether any character in strCheck is refused by the same rule as CheckSingleChar.
    /// Empty input gives false, and the loop keeps scanning after a hit, so the result only says
    /// whether such a character exists.
    /// </summary>
    bool CheckOtherChar(string strCheck)
    {
        if (strCheck == string.Empty || strCheck == string.Empty)
        {
            return false;
        }

        bool bExistIllegal = false;
        foreach (char c in strCheck)
        {
            if (!char.IsLetter(c) && !char.IsNumber(c) && c != '_')
            {
                bExistIllegal = true;
            }
        }
        return bExistIllegal;
    }

    /// <summary>
    /// True when strName contains none of the masked words from ProtoMaskwordTable. Any single
    /// match anywhere in the name gives false, and an empty name counts as acceptable.
    /// string.Contains is an ordinal, case-sensitive test, so a table word "abc" does not match
    /// "ABC".
    /// </summary>
    bool CheckMaskingwordOK(string strName)
    {
        if (strName == string.Empty || strName == string.Empty)
        {
            return true;
        }

            
        Dictionary<int,Protomaskingword> dictMaskWord =  Singleton<ProtoManager>.instance.ProtoMaskwordTable.get();
        foreach( var kvWord in dictMaskWord)
        {
            if (strName.Contains(kvWord.Value.word))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Runs when editing ends. An empty result is ignored and leaves RoomName as it was. A name
    /// containing a masked word sets the field back to the stored RoomName after the notice, and
    /// any other name is stored.
    /// </summary>
    void OnEndEditName(string strname)
    {
        if (strname == string.Empty || strname == string.Empty)
        {
            return;
        }

        if (!CheckMaskingwordOK(strname))
        {
            NoticeMgr.Instance().Notice(6017);//非法名字
            m_inputCtrl.text = AccountInfoMgr.Instance().RoomName;
            return;
        }

        AccountInfoMgr.Instance().RoomName = strname;
    }

    /// <summary>
    /// Stores the new index, shows that server's name and drops a live connection with
    /// DisConnectActive(6). JoinRoom later connects to the server that is now selected.
    /// </summary>
    void OnDropValueChanged(int nCurSelect)
    {
        m_nCurSelect = nCurSelect;

        m_dpCtrl.itemText.text = ServerMsgMgr.Instance().ServerList[m_nCurSelect].servername;

        if (NetManager.Instance().OnLineState == EOnLineState.eOnLineState_OnLine)
        {
            ServerMsgMgr.Instance().DisConnectActive(6);
        }
    }

    /// <summary>
    /// Gate id of the selected server. An out-of-range selection falls back to server 0, and
    /// m_nCurSelect is updated to match. An empty list is logged and gives 0.
    /// </summary>
    public ushort GetServerGateId()
    {
        if (ServerMsgMgr.Instance().ServerList.Count <= 0)
        {
            Debugger.LogError("ServerList is empty");
            return 0;
        }

        if (ServerMsgMgr.Instance().ServerList.Count <= m_nCurSelect)
        {
            m_nCurSelect = 0;
        }

        return ServerMsgMgr.Instance().ServerList[m_nCurSelect].servergateid;
    }

    void OnClickSevenland()
    {
        SevenLandPanel.Instance().SetEnable(true);
    }

    void OnClickChest()
    {
        ChestPanel.Instance().SetEnable(true);
    }

    void OnClickBag()
    {
        if (BagPanel.Instance().gameObject.activeSelf)
        {
            BagPanel.Instance().SetEnable(false);
        }
        else
        {
            BagPanel.Instance().SetEnable(true);  
        }
    }

    void OnClickInfo()
    {
        AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
    }

    void OnClickZD()
    {
        ZDYulanPanel.Instance().SetEnable(true);
    }

    /// <summary>
    /// Going to the match hall needs a ZD id. If GetMyID returns 0, the player gets notice 13011
    /// and no request is sent.
    /// </summary>
    void OnClickModel1()
    {
        ulong uZDId = ZDMgr.Instance().GetMyID();
        if(uZDId == 0)
        {
            NoticeMgr.Instance().Notice(13011);
            return;
        }

        ServerMsgMgr.Instance().ZDGotoMatchHall();
    }

    /// <summary>
    /// The survival and fire-hall buttons open the same FireHallPanel, and only the argument 0 or 1
    /// tells the two apart.
    /// </summary>
    void OnClickSurvival()
    {
        FireHallPanel.Instance().RefreshData(0);
    }

    void OnClickFireHall()
    {
        FireHallPanel.Instance().RefreshData(1);
    }

    /// <summary>
    /// Each click flips the settings panel between shown and hidden.
    /// </summary>
    void OnClickSetUp()
    {
        SetUpPanel.Instance().SetEnable(!SetUpPanel.Instance().IsEnable());
    }

    void OnClickModel0()
    {
        OrganizePanel.Instance().SetEnable(true);
    }

    void OnClickActivity()
    {
        ServerMsgMgr.Instance().OpenBox(GameDefine.ACTIVITY_BOX_SLOT);
    }

    void OnClickCharm()
    {
        GiftRankingPanel.Instance().SetEnable(true);
    }

    void OnClickFaceScore()
    {
        //花颜评分
        FacescorePanel.Instance().SetEnable(true);
    }

    void OnClickRelation()
    {
        RelationPanel.Instance().SetEnable(true);
    }
    void OnClickRank()
    {
        RankPanel.Instance().SetEnable(true);
    }
    /// <summary>
    /// The shop button opens ExtendPanel, and its two badge tags, FocusTag and LimitBuyTag, are
    /// registered in SetEnable.
    /// </summary>
    void OnClickShop()
    {
        
        ExtendPanel.Instance().SetEnable(true);
    }

    void OnClickShengYi()
    {
        ShengYiPanel.Instance().SetEnable(true);
    }

    void OnClickExtend0()
    {
        SharePanel.Instance().InviteShare();
    }

    void OnClickExtend1()
    {
        MailPanel.Instance().SetEnable(true);
    }

    void OnClickExtend2()
    {
        FirstChargePanel.Instance().SetEnable(true);
    }

    void OnClickDDayCharge()
    {
        TTGoodGiftPanel.Instance().SetEnable(true);
    }

    void OnClickMysteryStore()
    {
        MysteryStorePanel.Instance().SetEnable(true);
    }

    void OnClickExtend3()
    {
        ExchangePanel.Instance().SetEnable(true);
    }

    void OnClickExtend4()
    {
        GuidePanel.Instance().SetEnable(true);
        GuidePanel.Instance().Restart();
    }

    /// <summary>
    /// When the login came through the platform, this logs out of the platform first; the server
    /// logout request is sent in either case.
    /// </summary>
    void OnClickExtend5()
    {
        if(AccountInfoMgr.Instance().LoginModel == GameDefine.LOGIN_TAG_PLATFORM)
        {
            ThirdInterFace.Instance().LoginOut();
        }                         
        ServerMsgMgr.Instance().RequestLogOut();
    }

    void OnClickExtend6()
    {
        BuyGoldPanel.Instance().SetEnable(true);
    }

    void OnClickExtend7()
    {
        DalyActivityPanel.Instance().SetEnable(true);
    }

    void OnClickCharmActivity()
    {
        FeastActivityPanel.Instance().SetEnable(true);
    }

    /// <summary>
    /// NewGift shows this button, and clicking it hides the button again and opens the account
    /// panel on its charm tab, so the button appears once per NewGift call.
    /// </summary>
    void OnClickNewGift()
    {
        m_btnNewGift.gameObject.SetActive(false);
        AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Charm);
    }

    public void NewGift()
    {
        m_btnNewGift.gameObject.SetActive(true);
    }
    void OpenMonthCardPanel()
    {
        MonthCardPanel.Instance().SetEnable(true);
    }

    void OpenChatPanel()
    {
        ChatPanel.Instance().SetEnable(true);
    }
   
    /// <summary>
    /// Builds a name as third + second + third part from the name tables, then writes it both to
    /// the input field and to RoomName. The drawn numbers are used as dictionary keys, and the two
    /// third-name draws are independent, so they may repeat.
    /// </summary>
    void OnClickRandomName()
    {
        Dictionary<int,Protothird_name> dictThirdName =    Singleton<ProtoManager>.instance.ProtoThirdNameTable.get();
        int nThirdMax = dictThirdName.Count - 1;
        // UnityEngine.Random.Range with int bounds excludes the upper bound. Example: with 10
        // entries in the third-name table, nThirdMax is 9 and nRand1 falls in 1..8.
        int nRand1 = UnityEngine.Random.Range(1, nThirdMax);
        int nRand2 = UnityEngine.Random.Range(1, nThirdMax);
        Dictionary<int, Protosecond_name> dictSecondName = Singleton<ProtoManager>.instance.ProtoSecondNameTable.get();
        int nSecondMax = dictSecondName.Count - 1;
        int nRand3 = UnityEngine.Random.Range(1, nSecondMax);
        string strRandName = dictThirdName[nRand1].name + dictSecondName[nRand3].name + dictThirdName[nRand2].name;
        m_inputCtrl.text = strRandName;
        AccountInfoMgr.Instance().RoomName = strRandName;
    }

    /// <summary>
    /// The chest badge is on when any chest can be opened or unlocked; the starting value true is
    /// always replaced.
    /// </summary>
    bool CheckChestNotice()
    {
        bool bRet = true;

        bool bOpen = ChestPanel.Instance().HasCanOpen();
        bool bUnLock = ChestPanel.Instance().HasCanUnLock();

        bRet = (bOpen || bUnLock);

        return bRet;
    }

    /// <summary>
    /// The shop badge is on when some item-type entry can be synthesized or evolved.
    /// CheckShengYiNotice below asks the same two questions for the icon type.
    /// </summary>
    bool CheckExtendNotice()
    {
        List<int> listItems = ItemsMgr.Instance().GetCanSynthesisWithType((int)ItemTypeMode.ItemTypeMode_Item);
        List<int> listEvolution = ItemsMgr.Instance().GetCanEvolutionWithType((int)ItemTypeMode.ItemTypeMode_Item);
        if (listItems.Count > 0 || listEvolution.Count > 0)
        {
            return true;
        }

        return false;
    }

    bool CheckShengYiNotice()
    {
        List<int> listShengYi = ItemsMgr.Instance().GetCanSynthesisWithType((int)ItemTypeMode.ItemTypeMode_Icon);
        List<int> listEvolution = ItemsMgr.Instance().GetCanEvolutionWithType((int)ItemTypeMode.ItemTypeMode_Icon);
        if (listShengYi.Count > 0 || listEvolution.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The badge on the collapsed tray arrow uses the same test as the mail badge inside the tray,
    /// so it shows exactly when there is new mail.
    /// </summary>
    bool CheckTotal()
    {
        return MailMgr.Instance().HasNewMail();
    }

    bool CheckMailNotice()
    {
        return MailMgr.Instance().HasNewMail();
    }

    bool CheckVipNotice()
    {
        return MonthCardMgr.Instance.HasRewardVip();
    }

    bool CheckLimitBuyActive()
    {
        return MallMgr.Instance().CheckLimitTimeNotice();
    }

    /// <summary>
    /// The limit-buy and discount badges share the LimitBuyTag transform. A live limit-time offer
    /// makes this check false, so the two are never true together. Example: with both limit and
    /// discount active, limit-buy gives true and discount gives false.
    /// </summary>
    bool CheckDiscountActive()
    {
        return !MallMgr.Instance().CheckLimitTimeNotice() && MallMgr.Instance().CheckDiscountTimeNotice();
    }

    /// <summary>
    /// Badge while the first-charge state is 1. State 2 is the value InitData and UpdateAttr test
    /// before hiding the button.
    /// </summary>
    bool CheckFirstChargeState()
    {
       return AccountInfoMgr.Instance().m_attr.sFirstChargeState == 1;
    }

    /// <summary>
    /// This check and CheckDayActive below are each on when any one of their three managers reports
    /// that it needs a notice.
    /// </summary>
    bool CheckFeastActive()
    {
        return FeastChargeMgr.Instance().NeedNotice() || FeastCostMgr.Instance().NeedNotice() || FeastLotteryMgr.Instance().NeedNotice();
    }

    bool CheckDayActive()
    {
        return DailySignMgr.Instance().NeedNotice() || DailyWishMgr.Instance().NeedNotice() || DailyMissonMgr.Instance().NeedNotice();
    }

    bool CheckChatNewMsg()
    {
        return ChatMgr.Instance.HasNewMessage();
    }

    bool CheckDDayChargeActive()
    {
        return TTGoodGiftMgr.Instance().HaveRewardCanGet();
    }

    bool CheckMysteryStoreActive()
    {
        return MysteryStoreMgr.Instance().MysteryPanelRefreshed();
    }

    void OnEnable()
    {
    }
    

    /// <summary>
    /// Showing the panel refreshes its data, subscribes handlers and registers badges; hiding it
    /// unsubscribes and removes every badge registered here. Handlers are added with += on each
    /// true call and removed with -= on false, so a true call is expected to be matched by a false
    /// one.
    /// </summary>
    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            // InitData runs before the subscriptions, so the first fill comes from current values.
            // Later changes arrive through UpdateAttr, RefreshMoney and RefreshSevenLand.
            InitData();
            AccountInfoMgr.Instance().m_eventAttrChange += UpdateAttr;
            AccountInfoMgr.Instance().m_eventAddActivity += OnAddActivityBox;
            AccountInfoMgr.Instance().m_eventDelActivity += OnDelActivityBox;
            AccountInfoMgr.Instance().m_eventMoneyChange += RefreshMoney;
            SevenLandMgr.Instance().m_eventGetActiveDate += RefreshSevenLand;

            RefreshMoney();
            ChestPanel.Instance().CheckNowOpening();

            //Mask
            if(m_uChestID != 0)
            {
                // Each badge follows this pattern: remove a registration still held, clear the id,
                // then register again with a child tag of the button and a check. The check is
                // passed as a delegate and is not evaluated here.
                FocusMgr.Instance().RemoveFocusNotice(m_uChestID);
                m_uChestID = 0;
            }
            m_uChestID = FocusMgr.Instance().RegisterFocusNotice(m_btnChest.transform.Find("FocusTag"), CheckChestNotice, FocusType.eFocusType_RedDot);

            if (m_uExtendID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uExtendID);
                m_uExtendID = 0;
            }
            m_uExtendID = FocusMgr.Instance().RegisterFocusNotice(m_btnShop.transform.Find("FocusTag"), CheckExtendNotice, FocusType.eFocusType_RedDot);


            if (m_uLimitBuyID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uLimitBuyID);
                m_uLimitBuyID = 0;
            }
            // Limit-buy and discount are registered on the same LimitBuyTag transform with
            // different focus types, and CheckDiscountActive yields whenever CheckLimitBuyActive
            // is true.
            m_uLimitBuyID = FocusMgr.Instance().RegisterFocusNotice(m_btnShop.transform.Find("LimitBuyTag"), CheckLimitBuyActive, FocusType.eFocusType_LimitBuy); ;

            if (m_uDiscountID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uDiscountID);
                m_uDiscountID = 0;
            }
            m_uDiscountID = FocusMgr.Instance().RegisterFocusNotice(m_btnShop.transform.Find("LimitBuyTag"), CheckDiscountActive, FocusType.eFocusType_Discount); ;

            if (m_uShengYiID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uShengYiID);
                m_uShengYiID = 0;
            }
            m_uShengYiID = FocusMgr.Instance().RegisterFocusNotice(m_btnShengYi.transform.Find("FocusTag"), CheckShengYiNotice, FocusType.eFocusType_RedDot);

            if (m_uMailID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uMailID);
                m_uMailID = 0;
            }
            // The mail badge sits on m_btnE1 inside the tray, and m_uTotalId repeats the same
            // check on the tray's down arrow, where it is visible while the tray is closed.
            m_uMailID = FocusMgr.Instance().RegisterFocusNotice(m_btnE1.transform.Find("FocusTag"), CheckMailNotice, FocusType.eFocusType_RedDot);

            //总的额外按钮提示红点
            if (m_uTotalId != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uTotalId);
                m_uTotalId = 0;
            }
            m_uTotalId = FocusMgr.Instance().RegisterFocusNotice(m_btnTotalExDown.transform.Find("FocusTag"), CheckTotal, FocusType.eFocusType_RedDot);

            if (m_uVipID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uVipID);
                m_uVipID = 0;
            }
            m_uVipID = FocusMgr.Instance().RegisterFocusNotice(m_btnMonthCard.transform.Find("FocusTag"), CheckVipNotice, FocusType.eFocusType_RedDot);

            // The timed modes' badges answer from their times, asked for on each entry to the hall.
            FireHallMgr.Instance().RequestFireData();
            if (m_uSurvivalHallID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uSurvivalHallID);
                m_uSurvivalHallID = 0;
            }
            m_uSurvivalHallID = FocusMgr.Instance().RegisterFocusSelectNotice(m_btnSurvival.transform.Find("FocusTag")
                , FireHallMgr.Instance().CheckSurvival);

            if (m_uFireHallID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uFireHallID);
                m_uFireHallID = 0;
            }
            m_uFireHallID = FocusMgr.Instance().RegisterFocusSelectNotice(m_btnFireHall.transform.Find("FocusTag")
                , FireHallMgr.Instance().CheckFireHall);


            if (m_uFireHallGuideID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uFireHallGuideID);
                m_uFireHallGuideID = 0;
            }
            // A second registration on the fire-hall button, this time on its GuideTag child with
            // the effect focus type, separate from its red-dot registration above.
            m_uFireHallGuideID = FocusMgr.Instance().RegisterFocusNotice(m_btnFireHall.transform.Find("GuideTag")
                , FireHallMgr.Instance().CheckActiveFire, FocusType.eFocusType_Effect);

            if (m_uChargeID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uChargeID);
                m_uChargeID = 0;
            }
            m_uChargeID = FocusMgr.Instance().RegisterFocusNotice(m_btnE2.transform.Find("FocusTag"), CheckFirstChargeState, FocusType.eFocusType_RedDot);

            if(m_uRelationID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uRelationID);
                m_uRelationID = 0;
            }
            // Manager methods such as RelationshipMgr.CheckNew are passed directly as the check,
            // bound to the instance returned at this moment.
            m_uRelationID = FocusMgr.Instance().RegisterFocusNotice(m_btnRelation.transform.Find("FocusTag"), RelationshipMgr.Instance().CheckNew, FocusType.eFocusType_RedDot);

            //SevenLand
            if (m_uSevenLandID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uSevenLandID);
                m_uSevenLandID = 0;
            }
            m_uSevenLandID = FocusMgr.Instance().RegisterFocusNotice(m_btnSevenland.transform.Find("FocusTag"), SevenLandMgr.Instance().HaveRewardCanGet, FocusType.eFocusType_RedDot);

            if (m_uFeastActiveID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uFeastActiveID);
                m_uFeastActiveID = 0;
            }
            m_uFeastActiveID = FocusMgr.Instance().RegisterFocusNotice(m_btnCharmActivity.transform.Find("FocusTag"), CheckFeastActive, FocusType.eFocusType_RedDot);

            if (m_uDayActiveID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uDayActiveID);
                m_uDayActiveID = 0;
            }
            m_uDayActiveID = FocusMgr.Instance().RegisterFocusNotice(m_btnE7.transform.Find("FocusTag"), CheckDayActive, FocusType.eFocusType_RedDot);

            if (m_uChatID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uChatID);
            }
            m_uChatID = FocusMgr.Instance().RegisterFocusNotice(m_btnChat.transform.Find("FocusTag"), CheckChatNewMsg, FocusType.eFocusType_RedDot);

            if(m_uDDayChargeID != 0 )
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uDDayChargeID);
            }
            m_uDDayChargeID = FocusMgr.Instance().RegisterFocusNotice(m_btnEddayCharge.transform.Find("FocusTag"), CheckDDayChargeActive, FocusType.eFocusType_RedDot);

            if (m_uMysteryStoreID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uMysteryStoreID);
            }
            m_uMysteryStoreID = FocusMgr.Instance().RegisterFocusNotice(m_btnMysteryStore.transform.Find("FocusTag"), CheckMysteryStoreActive, FocusType.eFocusType_RedDot);


            if (m_uZDCheckID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uZDCheckID);
            }
            m_uZDCheckID = FocusMgr.Instance().RegisterFocusNotice(m_btnZD.transform.Find("FocusTag"), ZDMgr.Instance().NeedNoticeCheckMember, FocusType.eFocusType_RedDot);

        }
        else
        {
            // Removes every one of the twenty registrations made in the true branch and zeroes the
            // ids, so a later enable finds nothing left to remove.
            AccountInfoMgr.Instance().m_eventAttrChange -= UpdateAttr;
            AccountInfoMgr.Instance().m_eventAddActivity -= OnAddActivityBox;
            AccountInfoMgr.Instance().m_eventDelActivity -= OnDelActivityBox;
            AccountInfoMgr.Instance().m_eventMoneyChange -= RefreshMoney;
            SevenLandMgr.Instance().m_eventGetActiveDate -= RefreshSevenLand;
            FocusMgr.Instance().RemoveFocusNotice(m_uChestID);
            FocusMgr.Instance().RemoveFocusNotice(m_uExtendID);
            FocusMgr.Instance().RemoveFocusNotice(m_uShengYiID);
            FocusMgr.Instance().RemoveFocusNotice(m_uMailID);
            FocusMgr.Instance().RemoveFocusNotice(m_uTotalId);
            FocusMgr.Instance().RemoveFocusNotice(m_uFireHallID);
            FocusMgr.Instance().RemoveFocusNotice(m_uFireHallGuideID);
            FocusMgr.Instance().RemoveFocusNotice(m_uLimitBuyID);
            FocusMgr.Instance().RemoveFocusNotice(m_uDiscountID);
            FocusMgr.Instance().RemoveFocusNotice(m_uChargeID);
            FocusMgr.Instance().RemoveFocusNotice(m_uRelationID);
            FocusMgr.Instance().RemoveFocusNotice(m_uSurvivalHallID);
            FocusMgr.Instance().RemoveFocusNotice(m_uVipID);
            FocusMgr.Instance().RemoveFocusNotice(m_uSevenLandID);
            FocusMgr.Instance().RemoveFocusNotice(m_uFeastActiveID);
            FocusMgr.Instance().RemoveFocusNotice(m_uDayActiveID);
            FocusMgr.Instance().RemoveFocusNotice(m_uChatID);
            FocusMgr.Instance().RemoveFocusNotice(m_uDDayChargeID);
            FocusMgr.Instance().RemoveFocusNotice(m_uZDCheckID);
            FocusMgr.Instance().RemoveFocusNotice(m_uMysteryStoreID);
            m_uChestID = 0;
            m_uExtendID = 0;
            m_uShengYiID = 0;
            m_uMailID = 0;
            m_uTotalId = 0;
            m_uFireHallID = 0;
            m_uFireHallGuideID = 0;
            m_uLimitBuyID = 0;
            m_uDiscountID = 0;
            m_uChargeID = 0;
            m_uRelationID = 0;
            m_uSurvivalHallID = 0;
            m_uVipID = 0;
            m_uSevenLandID = 0;
            m_uFeastActiveID = 0;
            m_uDayActiveID = 0;
            m_uChatID = 0;
            m_uDDayChargeID = 0;
            m_uZDCheckID = 0;
            m_uMysteryStoreID = 0;
        }
    }

    /// <summary>
    /// Fills the screen from stored state: the account name, room name, head icon, grade, server
    /// dropdown, feature-flagged buttons and the time-limited activity buttons.
    /// </summary>
    void InitData()
    {
        m_textAccountName.text = AccountInfoMgr.Instance().Name;

        // An empty stored room name gets a random one, which OnClickRandomName also stores in
        // RoomName.
        if (AccountInfoMgr.Instance().RoomName != string.Empty)
        {
            m_inputCtrl.text = AccountInfoMgr.Instance().RoomName;
        }
        else
        {
            OnClickRandomName();
        }

        m_hItem.SetData(AccountInfoMgr.Instance().PlayerID, AccountInfoMgr.Instance().m_attr.sHeadIconID);

        SetGradeInfo(AccountInfoMgr.Instance().m_attr.sGrade, AccountInfoMgr.Instance().m_attr.sStar);

        // The dropdown is rebuilt from ServerList on each enable, and its text is set to the first
        // server's name when the list is not empty.
        m_dpCtrl.ClearOptions();
        List<string> listServerName = new List<string>();
        var  listServer    = ServerMsgMgr.Instance().ServerList;
        // 默认加载第一个服务器
        for (int i = 0; i < listServer.Count; ++i)
        {
            listServerName.Add(listServer[i].servername);
        }
        
        m_dpCtrl.AddOptions(listServerName);
        if (listServer.Count>0)
        {
            m_dpCtrl.itemText.text = listServerName[0];
        }
        var activityBox = AccountInfoMgr.Instance().GetActivityBoxSlotList();
        if (AccountInfoMgr.Instance().m_attr.sFirstChargeState == 2 )
        {
            m_btnE2.gameObject.SetActive(false);
        }
        else
        {
            m_btnE2.gameObject.SetActive(false);
        }

        //ButtonExchange
        m_btnE3.gameObject.SetActive(Singleton<ProtoManager>.instance.ExchangeEnable);

        // The logout button in the tray is shown only when ThirdInterFace reports SelfPackage as
        // false.
        if(ThirdInterFace.Instance().SelfPackage == false)
        {
            //LoginOutButton
            m_btnE5.gameObject.SetActive(true);
        }
        else
        {
            m_btnE5.gameObject.SetActive(false);
        }

        // These buttons follow feature flags read from ProtoManager each time the panel is
        // enabled.
        m_btnE0.gameObject.SetActive(Singleton<ProtoManager>.instance.InviteSharePanel);
        m_btnFireHall.gameObject.SetActive(Singleton<ProtoManager>.instance.FireHall);
        m_btnGroup.gameObject.SetActive(Singleton<ProtoManager>.instance.GroupWar);
        m_btnChat.gameObject.SetActive(Singleton<ProtoManager>.instance.ChatPanel);
        m_btnMysteryStore.gameObject.SetActive(Singleton<ProtoManager>.instance.MysteryStorePanel);

        // The seven-land and feast buttons show only while their activities are in time. The
        // seven-land button is also redrawn on SevenLandMgr's active-date event.
        RefreshSevenLand();

        RefreshFeastActivity();
    }

    /// <summary>
    /// The feast button is shown while at least one of the charge, cost or lottery activities is
    /// within its active time.
    /// </summary>
    void RefreshFeastActivity()
    {
        if(FeastChargeMgr.Instance().IsActiveInTime() || FeastCostMgr.Instance().IsActiveInTime() || FeastLotteryMgr.Instance().IsActiveInTime())
        {
            m_btnCharmActivity.gameObject.SetActive(true);
        }
        else
        {
            m_btnCharmActivity.gameObject.SetActive(false);
        }

    }

    void RefreshSevenLand()
    {
        m_btnSevenland.gameObject.SetActive(SevenLandMgr.Instance().IsActiveTime());
    }

    void OnAddActivityBox(ushort uSlot)
    {
    }

    void OnDelActivityBox(ushort uSlot)
    {
    }

    /// <summary>
    /// Draws the level, grade icon and star row. A grade of 0 logs a warning and returns before any
    /// widget is touched, so the earlier display stays.
    /// </summary>
    void SetGradeInfo(short sGrade,int nStar)
    {
        if(sGrade == 0)
        {
            sGrade = 1;
            Debug.LogWarning("Get sGrade is 0 and modify to 1");
            return;
        }
        // The level text reads sLevel from the account attributes, not from the arguments.
        m_textLevelNum.text = AccountInfoMgr.Instance().m_attr.sLevel.ToString();
        Protograde protograde = Singleton<ProtoManager>.instance.ProtoGradeTable.get(sGrade);
        if (protograde != null)
        {
            // The grade icon loads asynchronously. The callback builds a sprite covering the whole
            // texture with a centred pivot and only then shows the image; a result that is not a
            // Texture2D leaves the image as it was.
            ResLoadMgr.Instance().LoadRes(protograde.icon, BundleResType.BundleResType_Icon, delegate(BundleRes br)
                {
                    Texture2D tex = br.m_resObj as Texture2D;
                    if (tex == null)
                    {
                        return;
                    }
                m_imgGradeIcon.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                m_imgGradeIcon.gameObject.SetActive(true);
            });
        }

        short sMaxGrade =  Singleton<ProtoManager>.instance.GetMaxGrade();
        
        // At or above the top grade, the star row gives way to the Full block, which shows the
        // star count as a number, so counts above MaxStar still display.
        if (sGrade >= sMaxGrade)
        {
            m_tfFull.gameObject.SetActive(true);
            m_tfGradeProgress.gameObject.SetActive(false);
            m_textFullStarNum.text =  nStar.ToString();
        }
        else
        {
            m_tfFull.gameObject.SetActive(false);
            m_tfGradeProgress.gameObject.SetActive(true);
            // Slot i shows its star while i is below the grade's starnum and its flag while i is
            // below nStar. Example: starnum 3 and nStar 2 show slots 0 to 2 with flags lit on 0
            // and 1, and hide slots 3 and 4.
            for (int i = 0; i < MaxStar; ++i)
            {
                m_listFlag[i].gameObject.SetActive(i < nStar);
                m_listStar[i].gameObject.SetActive(i < protograde.starnum);
            }
        }
    }

    /// <summary>
    /// Handles one attribute change from AccountInfoMgr's event. The name and head icon use the
    /// value carried in msgKV, while level and star redraw from m_attr and show whatever is stored
    /// there when the event fires.
    /// </summary>
    void UpdateAttr(kv msgKV)
    {
        switch (msgKV.key)
        {
            case (ushort)AccoutAttributeType.AccoutAttributeType_NickName:
                m_textAccountName.text = msgKV._value_string;
                break;
            case (ushort)AccoutAttributeType.AccoutAttributeType_HeadIconID:
                m_hItem.SetData(AccountInfoMgr.Instance().PlayerID, msgKV._value_short);
                break;
            case (ushort)AccoutAttributeType.AccoutAttributeType_Level:
                SetGradeInfo(AccountInfoMgr.Instance().m_attr.sGrade, AccountInfoMgr.Instance().m_attr.sStar);
                break;

            case (ushort)AccoutAttributeType.AccoutAttributeType_Star:
                SetGradeInfo(AccountInfoMgr.Instance().m_attr.sGrade, AccountInfoMgr.Instance().m_attr.sStar);
                break;
            case (ushort)AccoutAttributeType.AccoutAttributeType_FirstChargeState:
                // Only state 2 is acted on here; other values leave the button's visibility
                // unchanged.
                if( AccountInfoMgr.Instance().m_attr.sFirstChargeState == 2)
                {
                    m_btnE2.gameObject.SetActive(false);
                }
                break;

        }
    }

    /// <summary>
    /// Flips the tray. When open, the tray and the up arrow show and the down arrow hides, and a
    /// second click reverses this.
    /// </summary>
    void OnExtend()
    {
        m_bExtend = !m_bExtend;
        m_tfExbg.gameObject.SetActive(m_bExtend);
        m_btnTotalExDown.gameObject.SetActive(!m_bExtend);
        m_btnTotalExUp.gameObject.SetActive(m_bExtend);
    }

    /// <summary>
    /// Subscribed to the money-change event while the panel is enabled and also called once by
    /// SetEnable(true). It reads all three amounts each time.
    /// </summary>
    void RefreshMoney()
    {
        m_textMoney.text = AccountInfoMgr.Instance().Money.ToString();
        m_textGold.text = AccountInfoMgr.Instance().Gold.ToString(); 
        m_textToken.text = AccountInfoMgr.Instance().Token.ToString();
    }
}
