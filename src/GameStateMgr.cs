/*
 * Unity component that drives the client's top-level state machine and configures the app at
 * startup. Awake sets the singleton, frame rate, screen sleep and Bugly crash reporting; Start
 * initializes SDKs and enters the Load state. Every change goes through the GameState setter,
 * which runs StateEnd for the old state to hide panels and clear room managers and timers, then
 * StateBegin for the new one. StateBegin can itself change state again. Restart tears down the
 * current state before reloading, and OnApplicationFocus decides on return whether to reconnect in
 * a room or send a heartbeat.
 */
using UnityEngine;
using System.Collections;
using LuaFramework;


public class GameStateMgr : MonoBehaviour
{
    /// <summary>
    /// Set when the Guide state begins, from the KEY_FIRSTGUIDE preference.
    /// </summary>
    public static bool NeedGuide = false;
    /// <summary>
    /// When true, entering the hall shows ReLinkPanel instead of bulletins and the main panel.
    /// </summary>
    public static bool NeedReLink = false;
    public static bool Connected;
    public static bool NeedUpdateVersions = false;

    private eGameState m_gameState;

    /// <summary>
    /// Real time at which focus was last lost, used to measure the time away. It starts at 0, so a
    /// focus gain before any loss measures from app startup.
    /// </summary>
    private float      m_fStartHang = 0;

    private static GameStateMgr m_instance = null;
    /// <summary>
    /// Returns the instance assigned in Awake, or null before any GameStateMgr has woken.
    /// </summary>
    public static GameStateMgr Instance()
    {
        return m_instance;
    }

    public eGameState GameState
    {
        get { return m_gameState; }
        // Setting the same state again still runs both StateEnd and StateBegin for it. m_gameState
        // is assigned before StateBegin, so a nested ChangeGameState ends the new state: Guide
        // with no guide needed ends Guide and begins Hall.
        set 
        {
            StateEnd(m_gameState);
            m_gameState = value;
            StateBegin(m_gameState);
        }
    }

    public eGameState CurrentGameState
    {
        get
        {
            return m_gameState;
        }
    }

    void Awake()
    {
        m_instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        Application.targetFrameRate = AppConst.GameFrameRate;//要求保证游戏为30帧运行。
        Screen.sleepTimeout = SleepTimeout.NeverSleep;        //禁止屏幕休眠
        BuglyAgent.ConfigDebugMode(false);
        // Bugly is configured with debug mode off, the app id, its exception handler, and
        // LogCallback for Unity log messages.
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
        BuglyAgent.RegisterLogCallback(LogCallback);
        // A ProtoManager is added to this object only when none has registered itself yet.
        if (ProtoManager.instance == null)
            gameObject.AddComponent<ProtoManager>();
    }

    void LogCallback(string condition, string stackTrace, LogType type)
    {
        // Sends the message, stack trace and log type name to Bugly as an exception report.
        BuglyAgent.ReportException(condition, stackTrace, type.ToString());
    }

    // Use this for initialization
    void Start()
    {
        ThirdInterFace.Instance().Init();
        UmengStatistics.Instance().Init();
        ChatMgr.Instance.ChatSDKInit();
        // SDKs are initialized first, then Load begins, which starts ResDownMgr.
        ChangeGameState(eGameState.eGameState_Load);
    }

    public void ChangeGameState(eGameState state)
    {
        GameState = state;
    }

    void StateEnd(eGameState state)
    {
        if ( state == eGameState.eGameState_Load )
        {
            // do nothing
        }
        else if ( state == eGameState.eGameState_FastLogin )
        {
            LoginPanel.Instance().SetEnable(false);
        }
        else if (state == eGameState.eGameState_Login )
        {
            LoginPanel.Instance().SetEnable(false);
        }
        else if (state == eGameState.eGameState_Guide )
        {
            // do nothing
        }
        else if (state == eGameState.eGameState_Hall )
        {
            // Undoes the subscription made on entering the hall, so repeated hall visits never
            // attach CheckGuestNotice more than once.
            BulletinMgr.Instance().m_eventBulletinEnd -= CheckGuestNotice;

            AccountInfoPanel.Instance().SetEnable(false);           //帐号信息
            AllLogResultPanel.Instance().SetEnable(false);          //登录处理界面
            BoxConfirmPanel.Instance().SetEnable(false);            //消息确认界面
            BoxNoticePanel.Instance().SetEnable(false);             //消息提示界面
            BulletinPanel.Instance().SetEnable(false);              //公告界面
            BuyGoldPanel.Instance().SetEnable(false);               //钻石界面
            ChargeSelectPanel.Instance().SetEnable(false);          //提现进度选择界面
            ChestPanel.Instance().SetEnable(false);                 //随机宝箱界面
            ChildPifuPanel.Instance().SetEnable(false);             //皮肤界面
            ChildShengYiPanel.Instance().SetEnable(false);          //圣衣界面
            DiscontinuedPanel.Instance().SetEnable(false);          //续局界面
            EndPanel.Instance().SetEnable(false);                   //结算界面
            ExchangeCodePanel.Instance().SetEnable(false);          //领奖码输入界面
            ExtendPanel.Instance().SetEnable(false);                //推广说明
            FireChangeRecordPanel.Instance().SetEnable(false);      //流火兑换记录
            FireEndPanel.Instance().SetEnable(false);               //流火排行榜界面
            FireHallPanel.Instance().SetEnable(false);              //流火活动界面
            FirstChargePanel.Instance().SetEnable(false);           //首冲礼包
            GradeChangePanel.Instance().SetEnable(false);           //房间散场提示界面
            GuestNoticePanel.Instance().SetEnable(false);           //游客提示界面
            GuidePanel.Instance().SetEnable(false);                 //操作引导界面
            MainPanel.Instance().SetEnable(false);                  //大厅界面
            ImageShowPanel.Instance().SetEnable(false);             //图片展示
            MailItemPanel.Instance().SetEnable(false);              //邮箱详细
            MailPanel.Instance().SetEnable(false);                  //邮箱界面
            MessageReplyPanel.Instance().SetEnable(false);          //信息回复界面
            ModifyPanel.Instance().SetEnable(false);                //修改子球界面
            MyHongBaoPanel.Instance().SetEnable(false);             //我的红包
            OrganizePanel.Instance().SetEnable(false);              //房间队伍展示
            PersonChildInfoPanel.Instance().SetEnable(false);       //子球属性信息框
            QueuePanel.Instance().SetEnable(false);                 //排队界面
            QueryWaitPanel.Instance().SetEnable(false);             //查询界面
            QuitPanel.Instance().SetEnable(false);                  //退出登录
            RankPanel.Instance().SetEnable(false);                  //排行榜
            FacescorePanel.Instance().SetEnable(false);             //异次元排行
            RankInfoPanel.Instance().SetEnable(false);              //排行详细
            RegisterPanel.Instance().SetEnable(false);              //注册界面
            RegisterPasswordPanel.Instance().SetEnable(false);      //注册-密码
            RegisterPhonePanel.Instance().SetEnable(false);         //注册-手机验证
            RelationPanel.Instance().SetEnable(false);              //邀请码界面
            ReLinkPanel.Instance().SetEnable(false);                //重设ID
            SelectHeadIconPanel.Instance().SetEnable(false);        //选择头像
            SetPersonInfoPanel.Instance().SetEnable(false);         //设置个性签名
            SetUpPanel.Instance().SetEnable(false);                 //设置界面
            SharePanel.Instance().SetEnable(false);                 //分享界面
            ShengYiPanel.Instance().SetEnable(false);               //圣衣界面
            ShowGetitemPanel.Instance().SetEnable(false);           //获得新球展示
            ShowRecordPanel.Instance().SetEnable(false);            //战绩详情界面
            SurePanel.Instance().SetEnable(false);                  //确认框界面
            TipPanel.Instance().SetEnable(false);                   //提示框界面
            WaitPanel.Instance().SetEnable(false);                  //触屏界面

            InviteNotice.Instance().SetEnable(false);              //推广提示
            VestmentShowPanel.Instance().SetEnable(false);           //皮肤预览界面
            GiftRecordPanel.Instance().SetEnable(false);            //礼物记录
            GiftActivityPanel.Instance().SetEnable(false);          //礼物活动
            GiftRankingPanel.Instance().SetEnable(false);           //礼物排行
            MonthCardPanel.Instance().SetEnable(false);               //月卡
            TTGoodGiftPanel.Instance().SetEnable(false);
            ChatPanel.Instance().SetEnable(false);
            MysteryStorePanel.Instance().SetEnable(false);

            // Room players, balls, pools, elements and hall timers are cleared, so the next state
            // starts with empty room data.
            RoomPlayerMgr.Instance().ClearAllPlayer();
            RoomBallMgr.Instance().ClearRoomBalls();
            SkinPoolMgr.Instance().ClearPool();
            SkinNeedlingMgr.Instance().ClearAll();
            SurpriseMgr.Instance().ClearAll();
            ElementMgr.Instance().ClearAll();
            SporeMgr.Instance().ClearAll();

            Timer.Instance().Clear(eTimerType.eTimerType_InHall);
        }
        else if (state == eGameState.eGameState_Game)
        {
            // Leaving a game clears in-room timers and teams, hides the in-game panels, stops
            // camera tracking and observer mode, destroys music and unloads all loaded assets.
            Timer.Instance().Clear(eTimerType.eTimerType_InRoom);
            TeamMgr.Instance().ClearRoomTeam();
            TeamMgr.Instance().Reset();

            GameLoadingPanel.Instance().SetEnable(false);   //游戏载入界面
            RelivePanel.Instance().SetEnable(false);        //复活界面
            ReconnectPanel.Instance().SetEnable(false);     //重联界面
            RoomBallMgr.Instance().ClearRoomBalls();
            SkinPoolMgr.Instance().ClearPool();
            SkinNeedlingMgr.Instance().ClearAll();
            SurpriseMgr.Instance().ClearAll();
            ElementMgr.Instance().ClearAll();
            SporeMgr.Instance().ClearAll();
            RoomPlayerMgr.Instance().ClearAllPlayer();
            CameraMgr.Instance().SetTrackMainPlayer(false);
            ObserverMgr.Instance().InObserver = false;
            GamePanel.Instance().SetEnable(false);
            ObserverPanel.Instance().SetEnable(false);
            AudioMgr.Instance().DestroyMusic();
            CameraMgr.Instance().Reset();
            ResLoadMgr.Instance().ClearAllLoadedAsset();
            InnerSetPanel.Instance().SetEnable(false);
        }
        else if (state == eGameState.eGameState_End )
        {
            ServerMsgMgr.Instance().DisConnectActive(7);                        //用户主动从结算界面回大厅

            // CurHongBao is also zeroed when a game begins, so each game starts and ends with it
            // at 0.
            AccountInfoMgr.Instance().CurHongBao = 0;

            EndPanel.Instance().SetEnable(false);       //关掉结算界面
            FireEndPanel.Instance().SetEnable(false);
            ShowRecordPanel.Instance().SetEnable(false);        //关掉战绩详单界面
        }
    }

    /// <summary>
    /// Returns true when a login request was sent; false makes StateBegin fall back to Login. Guest
    /// login needs a stored guest id, and account login needs both member id and password. Platform
    /// login resets PlayerID to 0 and always hands over to ThirdInterFace.
    /// </summary>
    bool FastLogin()
    {
        if ( ! GameDefine.USE_FAST_LOGIN )
        {
            return false;
        }
        if ( AccountInfoMgr.Instance().LoginModel == GameDefine.LOGIN_TAG_GUEST )
        {
            string guestid = AccountInfoMgr.Instance().GuestID;
            if (guestid != string.Empty && guestid != string.Empty )
            {
                ServerMsgMgr.Instance().RoleLogin(guestid, GameDefine.LOGIN_TAG_GUEST, string.Empty, string.Empty, string.Empty);
                return true;
            }
        }
        else if (AccountInfoMgr.Instance().LoginModel == GameDefine.LOGIN_TAG_PLATFORM)
        {
            AccountInfoMgr.Instance().PlayerID = 0;
            ThirdInterFace.Instance().Login();
            return true;
        }
        else
        {
            string id = AccountInfoMgr.Instance().MemberID;
            string mpwd = AccountInfoMgr.Instance().MemberPwd;

            if (id != string.Empty && id != string.Empty && mpwd != string.Empty && mpwd != string.Empty )
            {
                ServerMsgMgr.Instance().RoleLogin(string.Empty, GameDefine.LOGIN_TAG_ACCOUNT, id, mpwd, string.Empty);
                return true;
            }
        }
        return false;
    }

    void CheckGuestNotice()
    {
        // Season data is refreshed for every login type. The notice after it is reached only for
        // guest logins where SelfPackage is true.
        if(SeasonMatchMgr.Instance().isLoginOpen)
        {
            SeasonMatchMgr.Instance().RefreshSeasonData();
        }
        if (AccountInfoMgr.Instance().LoginModel != GameDefine.LOGIN_TAG_GUEST)
        {
            return;
        }

        if (!ThirdInterFace.Instance().SelfPackage)
        {
            return;
        }

        DoGuestNotice();
    }

    void DoGuestNotice()
    { 
        System.DateTime dt = System.DateTime.Today;
        string strDate = dt.ToLongDateString();

        // The date is saved before the panel opens, so the notice shows at most once per local day
        // as formatted by ToLongDateString.
        if (strDate != AccountInfoMgr.Instance().LastNoticeDate)
        {
            AccountInfoMgr.Instance().LastNoticeDate = strDate;
            GuestNoticePanel.Instance().SetEnable(true);
        }
    }

    void StateBegin(eGameState state)
    {
        if ( state == eGameState.eGameState_Load )
        {
            ResDownMgr.Instance().Init();
        }
        else if (state == eGameState.eGameState_Login )
        {
            // Clears chest boxes when the panel exists, then swaps the loading panel for the login
            // panel.
            if (ChestPanel.Instance() != null )
            {
                ChestPanel.Instance().ClearBox();
            }
            LoadingPanel.Instance().SetEnable(false);

            LoginPanel.Instance().SetEnable(true);
        }
        else if (state == eGameState.eGameState_FastLogin )
        {
            if (ChestPanel.Instance() != null)
            {
                ChestPanel.Instance().ClearBox();
            }
            LoginPanel.Instance().SetEnable(true);
            // Without usable stored credentials, control drops into the manual Login state within
            // this same call.
            if (!FastLogin())
            {
                ChangeGameState(eGameState.eGameState_Login);
            }
        }
        else if (state == eGameState.eGameState_Guide)
        {
            FocusMgr.Instance().CheckStart();
            // A stored 0, which is also the default when the key is missing, starts the guide; any
            // other value moves straight on to Hall.
            NeedGuide = (PlayerPrefs.GetInt(GameDefine.KEY_FIRSTGUIDE, 0) == 0);
            if ( NeedGuide )
            {
                GuidePanel.Instance().SetEnable(true);
                GuidePanel.Instance().StartGuide();
            }
            else
            {
                ChangeGameState(eGameState.eGameState_Hall);
            }
        }
        else if (state == eGameState.eGameState_Hall )
        {
            // Subscribed here and removed in StateEnd, so CheckGuestNotice runs when bulletins
            // finish during a hall visit.
            BulletinMgr.Instance().m_eventBulletinEnd += CheckGuestNotice;
            LoadingPanel.Instance().SetEnable(false);

            OSInterface.CheckOrder();
            // Observer state is reset on every hall entry.
            ObserverMgr.Instance().InObserver = false;
            ObserverMgr.Instance().ObservedID = 0;
            ObserverMgr.Instance().ObserversNum = 0;
            // With NeedReLink set, bulletins, the main panel and the push-notice check are
            // skipped.
            if (NeedReLink)
            {
                ReLinkPanel.Instance().SetEnable(true);
            }
            else
            {
                BulletinMgr.Instance().StartBulletin();
                MainPanel.Instance().SetEnable(true);
                InternalPushMgr.Instance().CheckNotice();
            }
        }
        else if (state == eGameState.eGameState_Game )
        {
            AccountInfoMgr.Instance().CurHongBao = 0;
            // InObserver chooses between the observer view and the normal game panel.
            if (ObserverMgr.Instance().InObserver)
            {
                ObserverPanel.Instance().SetEnable(true);
            }
            else
            {
                GamePanel.Instance().SetEnable(true);
            }
            
            MainRoomPlayer mainPlayer = RoomPlayerMgr.Instance().GetMainRoomPlayer();
            // The main player is tracked by id when one exists; otherwise tracking is turned on
            // without an id.
            if (null != mainPlayer)
            {
                CameraMgr.Instance().SetTrackMainPlayer(true, mainPlayer.PlayerID);
            }
            else
            {
                CameraMgr.Instance().SetTrackMainPlayer(true);
            }

            AudioMgr.Instance().PlayAudio(1);
        }
        else if (state == eGameState.eGameState_End )
        {
            ProceduresSettlementMgr.Instance().StartProcedures();
        }
    }
    IEnumerator DoRestart()
    {
        yield return new WaitForEndOfFrame();
        ChangeGameState(eGameState.eGameState_Load);
    }

    public void Restart()
    {
        // Teardown runs here directly instead of through the setter, because the coroutine later
        // changes the state from None to Load.
        StateEnd(m_gameState);
        // With None stored, the later ChangeGameState runs StateEnd(None), which matches no
        // branch, so this cleanup is not repeated.
        m_gameState = eGameState.eGameState_None;
        AccountInfoMgr.Instance().LogOut();
        ResLoadMgr.Instance().ClearAllLoadedAsset();
        ResDownMgr.Instance().Reset();
        StartCoroutine(DoRestart());
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Computed on every focus change but only used on a gain, as the seconds spent away.
        float fDelay = Time.realtimeSinceStartup - m_fStartHang;
        if (focusStatus)
        {
            // A long absence matters only in a game whose HTTP link has timed out, which triggers
            // a room reconnect; after a long absence in the hall, nothing is sent.
            if (fDelay > GameDefine.ROOMDELAYTIME)
            {
                if (GameState == eGameState.eGameState_Game && NetworkManager.Instance().HttpTimeOut())
                {
                    ServerMsgMgr.Instance().ReconnectInRoom();
                }
            }
            else
            {
                // After a short absence, any state past loading and login sends a heartbeat.
                if (GameState != eGameState.eGameState_Load && GameState != eGameState.eGameState_Login
                && GameState != eGameState.eGameState_FastLogin && GameState != eGameState.eGameState_None)
                {
                    NetworkManager.Instance().SendHttpHeartBeat();
                }
            }
        }
        else
        {
            // Losing focus stamps the start of the absence.
            m_fStartHang = Time.realtimeSinceStartup;
        }
    }
}
