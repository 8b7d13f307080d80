using System;
using System.Collections.Generic;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ChatSDK = com.mivenix.XXqqkp.ChatMgr;

// The chat, the guestbook and the profiles as the player reaches them: the scene of the Stage, a
// guest login to the hall, clicks, the server stand-in and the chat SDK stand-in.
public class ChatTests : IDisposable
{
    /// <summary>
    /// CHAT holds the message rows of the open conversation, CONVS the conversation rows, and BOOK
    /// is the guestbook clone below AccountInfoPanel.
    /// </summary>
    const string CHAT = "BackGround/MsgContent/ScrollView/Viewport/Content";
    const string CONVS = "BackGround/ChatList/ScrollView/Viewport/Content";
    const string BOOK = "one/LeaveMessagePanel(Clone)";

    /// <summary>
    /// xUnit builds a new instance for each fact, so each test gets its own server, started in the
    /// constructor and stopped in Dispose.
    /// </summary>
    HallServer m_server = new HallServer();

    public ChatTests()
    {
        Fresh.Start();
        ChatSDK.Reset();
        // A new file name per test keeps stored prefs from carrying over between tests; Dispose
        // deletes it.
        StandIn.PrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        m_server.Start();
        AppConst.HttpUrl = m_server.Url;
        Stage.Build();
        // Three frames pass before the first click, and the login and guide clicks follow, so each
        // test begins past the guide.
        StandIn.RunFrames(3);
        Click("LoginPanel", "ButtonGuest");
        Click("GuidePanel", "ButtonClose");
    }

    public void Dispose()
    {
        m_server.Stop();
        System.IO.File.Delete(StandIn.PrefsPath);
        StandIn.Reset();
    }

    /// <summary>
    /// The tests pass an empty path to reach the panel object itself.
    /// </summary>
    static Transform Find(string panel, string path)
    {
        return GameObject.Find(panel).transform.Find(path);
    }

    static void Click(string panel, string path)
    {
        // The assertion fails the test when StandIn.Click reports that the click did not land,
        // rather than letting later checks fail obscurely.
        Assert.True(StandIn.Click(Find(panel, path)));
        StandIn.RunFrames(10);
    }

    static string Text(string panel, string path)
    {
        return Find(panel, path).GetComponent<Text>().text;
    }

    static void Type(string panel, string path, string text)
    {
        StandIn.Type(Find(panel, path).GetComponent<InputField>(), text);
    }

    static void Send(string text)
    {
        Type("ChatPanel", "BackGround/InputMsg/InputField", text);
        Click("ChatPanel", "BackGround/InputMsg/ButtonSend");
    }

    /// <summary>
    /// Compares only the text currently on the NoticeTip panel with NoticeMgr's string for the id.
    /// </summary>
    static bool Noticed(int id)
    {
        return Text("NoticeTip", "") == NoticeMgr.Instance().GetNoticeString(id);
    }

    static int Shown<T>(string panel, string path) where T : Component
    {
        // Counts T on the object at the path and below it.
        return Find(panel, path).GetComponentsInChildren<T>().Length;
    }

    static void OpenGuestbook()
    {
        // Opens the own profile, then switches it to the message tab.
        Click("MainPanel", "ButtonInfo");
        Click("AccountInfoPanel", "one/Select/ToggleMessage");
    }

    // A new start on the same server, with a guest id that it does not know: a new guest.
    static void StartAsNewGuest()
    {
        // Stores a guest login with an id the server has not seen; saving and restoring
        // StandIn.PrefsPath around Fresh.Start keeps the same prefs file, so the new start reads
        // this stored login.
        AccountInfoMgr.Instance().SetLogin(GameDefine.LOGIN_TAG_GUEST, "G555", "", "");
        string prefs = StandIn.PrefsPath;
        Fresh.Start();
        StandIn.PrefsPath = prefs;
        Stage.Build();
        StandIn.RunFrames(10);
    }

    static void Write(string text)
    {
        Type("AccountInfoPanel", BOOK + "/InputField", text);
        Click("AccountInfoPanel", BOOK + "/ButtonSend");
    }

    [Fact]
    public void AFollowedPlayerChosenWithTheFriendButtonGetsAConversationAndYourLines()
    {
        Click("MainPanel", "ButtonChat");
        // Sent before any conversation is chosen, so the test expects notice 14003.
        Send("hi");
        Assert.True(Noticed(14003));
        Click("ChatPanel", "BackGround/Title/ButtonFindFriend");
        Assert.Equal("小红", Text("RelationPanel", "List/Item(Clone)/Name"));

        Click("RelationPanel", "List/Item(Clone)");

        Assert.Equal("小红", Text("ChatPanel", CONVS + "/ConversationItem(Clone)/Name"));
        Assert.Equal("正在与小红聊天中", Text("ChatPanel", "BackGround/MsgNotice/Notice"));
        // A 31-character line must bring notice 14002.
        Send(new string('a', 31));
        Assert.True(Noticed(14002));
        Send("你好");
        Assert.Contains(ChatSDK.Calls, c => c.Key == 21 && c.Value.Contains("20002_1001"));
        Assert.Equal("你好", Text("ChatPanel", CHAT + "/SendMsgItem(Clone)/Icon/TextBack/Text"));
    }

    [Fact]
    public void TheMessageWaitingAtLoginShowsOnceOpenedBlockingHidesItAndDeletingDropsTheRow()
    {
        // A message is already waiting right after login, and opening its conversation must clear
        // HasNewMessage.
        Assert.True(ChatMgr.Instance.HasNewMessage());
        Click("MainPanel", "ButtonChat");
        Click("ChatPanel", CONVS + "/ConversationItem(Clone)");
        Assert.Equal("晚上一起开黑吗", Text("ChatPanel", CHAT + "/ReceiveMsgItem(Clone)/Icon/TextBack/Text"));
        Assert.Equal("正在与小明聊天中(对方还不是你的好友)", Text("ChatPanel", "BackGround/MsgNotice/Notice"));
        Assert.False(ChatMgr.Instance.HasNewMessage());

        // After blocking, the sender is on the black list and reopening the row shows no received
        // rows.
        Click("ChatPanel", "BackGround/MsgNotice/BtnDistub");
        Assert.True(ChatMgr.Instance.CheckBlackList(20003));
        Click("ChatPanel", CONVS + "/ConversationItem(Clone)");
        Assert.Equal(0, Shown<ReceiveMsgItem>("ChatPanel", CHAT));

        Click("ChatPanel", "BackGround/MsgNotice/BtnDelConversation");
        // A deleted conversation leaves no row, so Find returns null.
        Assert.Null(Find("ChatPanel", CONVS + "/ConversationItem(Clone)"));
    }

    [Fact]
    public void AnotherPlayersTrumpetLineComesInANoticeAndYourTicketSendsOneThenGoldIsShort()
    {
        // Runs one heartbeat interval of frames plus ten: CONFIG_HEART_BEAT divided by FrameDelta,
        // both in one unit, truncated; a heartbeat of 5 at 0.02 gives 250 + 10 = 260 frames.
        StandIn.RunFrames((int)(GameDefine.CONFIG_HEART_BEAT / StandIn.FrameDelta) + 10);
        Assert.Equal("小红", Text("MainPanel", "TrumpetNotice(Clone)/HallPanel/BG/Name"));
        Assert.Equal("今晚八点开黑，来吗？", Text("MainPanel", "TrumpetNotice(Clone)/HallPanel/Text"));

        // Clicking the trumpet icon opens the chat with the trumpet line as a received row.
        Click("MainPanel", "TrumpetNotice(Clone)/HallPanel/BG/BtnTrumpetIcon");
        Assert.Equal("今晚八点开黑，来吗？", Text("ChatPanel", CHAT + "/ReceiveMsgItem(Clone)/Icon/TextBack/Text"));
        Send("大家好");
        // The sent line is entry 1, after the other player's, and carries the player's name; with
        // the ticket count then 0, the next send must give notice 102 and leave two entries.
        Assert.Equal("大家好", ChatMgr.Instance.GetTrumpetData()[1].Message);
        Assert.Equal(AccountInfoMgr.Instance().Name, ChatMgr.Instance.GetTrumpetData()[1].RoleName);
        Assert.Equal(0u, ChatMgr.Instance.GetTrumpetTicketNum());
        Send("再来");
        Assert.True(Noticed(102));
        Assert.Equal(2, ChatMgr.Instance.GetTrumpetData().Count);
    }

    [Fact]
    public void ATeamLineGoesToEachMemberAndShowsOnce()
    {
        Click("MainPanel", "ButtonChat");
        // Before joining a team, opening the team row must bring notice 14004.
        Click("ChatPanel", CONVS + "/ConvCorps");
        Assert.True(Noticed(14004));
        Click("ChatPanel", "BackGround/Title/ButtonClose");
        Click("MainPanel", "ButtonZD");
        Click("ZDYulanPanel", "bg/page/ZDRecruitPanel(Clone)/Scroll View/Viewport/Content/RecruitItem(Clone)");
        Click("ZDViewRecuitInfoPanel", "bg/ButtonApply"); // 星辰战队, of three, joins at once

        Click("MainPanel", "ButtonChat");
        Click("ChatPanel", CONVS + "/ConvCorps");
        Assert.Equal("正在与战队成员聊天", Text("ChatPanel", "BackGround/MsgNotice/Notice"));
        Send("队友们好");
        // The test expects four SDK calls with key 21 and corps in the value, and only one shown
        // row for the line.
        Assert.Equal(4, ChatSDK.Calls.FindAll(c => c.Key == 21 && c.Value.Contains("corps")).Count);
        Assert.Equal(1, Shown<SendMsgItem>("ChatPanel", CHAT));
    }

    [Fact]
    public void AnOpenedRowIsTitledWithItsPlayer()
    {
        Click("MainPanel", "ButtonChat");
        Click("ChatPanel", "BackGround/Title/ButtonFindFriend");
        Click("RelationPanel", "List/Item(Clone)");
        Assert.Equal("正在与小红聊天中", Text("ChatPanel", "BackGround/MsgNotice/Notice"));

        // Picks the fourth conversation row by position, so the test depends on the list's order.
        Assert.True(StandIn.Click(Find("ChatPanel", CONVS).GetChild(3))); // 小明's, from the login
        StandIn.RunFrames(10);

        Assert.Equal("正在与小明聊天中(对方还不是你的好友)", Text("ChatPanel", "BackGround/MsgNotice/Notice"));
    }

    [Fact]
    public void ElevenLinesLeaveTenAndTheListIsTheirHeight()
    {
        Click("MainPanel", "ButtonChat");
        Click("ChatPanel", "BackGround/Title/ButtonFindFriend");
        Click("RelationPanel", "List/Item(Clone)");
        for (int i = 0; i < 11; i++)
            Send("hi");

        // Every row holds the same line, so one row's TextHeight stands for all ten.
        float line = Find("ChatPanel", CHAT + "/SendMsgItem(Clone)").GetComponent<SendMsgItem>().TextHeight;
        Assert.Equal(10, Shown<SendMsgItem>("ChatPanel", CHAT));
        // Ten rows each of line height plus MsgItemSpacingY, plus 10; a line of 40 with spacing 20
        // gives 610. The comparison is to three decimal places.
        Assert.Equal(10 * (line + ChatDefine.MsgItemSpacingY) + 10, Find("ChatPanel", CHAT).GetComponent<RectTransform>().sizeDelta.y, 3);
    }

    // Two lines of 小明's, the chat service's answers, with the same time; the second is 50 wide
    // characters, 700 wide, over the 600 of a line.
    [Fact]
    public void TwoLinesOfOneTimeBothShowAndALongOneTakesTwoLines()
    {
        Click("MainPanel", "ButtonChat");
        Click("ChatPanel", CONVS + "/ConversationItem(Clone)");
        foreach (string text in new[] { "好", new string('好', 50) })
        {
            Dictionary<string, string> m = new Dictionary<string, string>();
            // Both answers carry the same Date, so a row lost or merged on equal times would fail
            // the count below.
            m["Date"] = "1700000000000";
            m["FromUserName"] = "20003_1001";
            m["ExtraValue"] = "";
            // Text holds a nested JSON object as a string, with the icon id, nickname, text and a
            // MsgMark equal to FromUserName.
            m["Text"] = "{\"IconID\":\"3\",\"NickName\":\"小明\",\"Text\":\"" + text + "\",\"MsgMark\":\"20003_1001\"}";
            Dictionary<string, object> answer = new Dictionary<string, object> { { "CallBack", "Receive" }, { "Data", m } };
            // Delivered through StandIn.UnitySendMessage to ReceiveChatCallBack on the
            // AndroidInterface object, as JSON from System.Text.Json.
            StandIn.UnitySendMessage("AndroidInterface", "ReceiveChatCallBack", System.Text.Json.JsonSerializer.Serialize(answer));
        }
        StandIn.RunFrames(2);

        ReceiveMsgItem[] items = Find("ChatPanel", CHAT).GetComponentsInChildren<ReceiveMsgItem>();
        // Three rows: the message waiting since login plus the two sent here.
        Assert.Equal(3, items.Length);
        // The test treats a row's TextHeight as 90 plus its text height, so two lines double only
        // the text part; a one-line row of 130 gives 2 × 40 + 90 = 170.
        Assert.Equal(2 * (items[1].TextHeight - 90) + 90, items[2].TextHeight, 3);
    }

    [Fact]
    public void AMessageAndAReplyLeftInYourGuestbookAreListedAfterReopening()
    {
        OpenGuestbook();
        Type("AccountInfoPanel", BOOK + "/InputField", "欢迎");
        Click("AccountInfoPanel", BOOK + "/ButtonSend");
        // Clicking a row before sending makes the next line a reply to it, which the Ctrl2 and
        // BgReturn checks on row 4 rely on.
        Click("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)");
        Type("AccountInfoPanel", BOOK + "/InputField", "好呀");
        Click("AccountInfoPanel", BOOK + "/ButtonSend");
        Click("AccountInfoPanel", "ButtonReturn");

        OpenGuestbook();

        Transform rows = Find("AccountInfoPanel", BOOK + "/SV/Viewport/Content");
        // Five rows after reopening: the three already listed plus the two written here, in order
        // of writing.
        Assert.Equal(5, rows.childCount);
        Assert.Equal("欢迎", rows.GetChild(3).Find("Ctrl1/Text").GetComponent<Text>().text);
        Assert.Equal("好呀", rows.GetChild(4).Find("Ctrl2/Text").GetComponent<Text>().text);
        Assert.EndsWith("小红:</B></Color>你好呀\"", rows.GetChild(4).Find("Ctrl2/BgReturn/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void AfterVisitingAnotherBoardYourPageListsTakesAndDeletesYourOwn()
    {
        OpenGuestbook();
        Click("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)/HeadIcon");
        Click("RankInfoPanel", "one/Select/ToggleMessage");
        Assert.Equal("加油", Text("RankInfoPanel", "one/RankLeaveMessagePanel(Clone)/SV/Viewport/Content/MessageItem(Clone)/Ctrl1/Text"));
        Click("RankInfoPanel", "ButtonReturn");

        Write("回来了");

        Transform rows = Find("AccountInfoPanel", BOOK + "/SV/Viewport/Content");
        Assert.Equal(4, rows.childCount);
        Assert.Equal("你好呀", rows.GetChild(0).Find("Ctrl1/Text").GetComponent<Text>().text);
        Assert.Equal("回来了", rows.GetChild(3).Find("Ctrl1/Text").GetComponent<Text>().text);

        // A second visit and return before the deletions, so they run on the list shown after it.
        Click("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)/HeadIcon");
        Click("RankInfoPanel", "one/Select/ToggleMessage");
        Click("RankInfoPanel", "ButtonReturn");
        // Setting the dropdown's value stands for choosing that option; ten frames let the
        // deletion finish.
        rows.GetChild(0).Find("MoreOper").GetComponent<Dropdown>().value = 1; // 删除: 小红's 你好呀
        StandIn.RunFrames(10);
        // Indices refer to the list after the previous deletion: dropping row 0 moved 回来了 from
        // index 3 to 2.
        rows.GetChild(2).Find("MoreOper").GetComponent<Dropdown>().value = 1; // 删除: your 回来了
        StandIn.RunFrames(10);
        rows.GetChild(0).Find("MoreOper").GetComponent<Dropdown>().value = 3; // 删除此人全部: 小明
        StandIn.RunFrames(10);

        // Only the row of a player not deleted remains.
        Assert.Equal(1, rows.childCount);
        Assert.Equal("在吗", rows.GetChild(0).Find("Ctrl1/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void ANewGuestsMessageIsListedUnderHisAccountsName()
    {
        StartAsNewGuest();
        OpenGuestbook();

        Write("新人报到");

        Transform row = Find("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)");
        Assert.Equal("新人报到", row.Find("Ctrl1/Text").GetComponent<Text>().text);
        // The row must carry the new account's name from AccountInfoMgr.
        Assert.Equal(AccountInfoMgr.Instance().Name, row.Find("PlayerName").GetComponent<Text>().text);
    }

    [Fact]
    public void ANewGuestHasNoRepliesUntilAnotherAccountRepliesToHisMessage()
    {
        StartAsNewGuest();
        OpenGuestbook();
        Click("AccountInfoPanel", BOOK + "/ButtonReply");
        // No replies are shown before anyone has answered the new guest.
        Assert.Equal(0, Shown<MessageReply>("MessageReplyPanel", "one/SV"));
        Click("MessageReplyPanel", "ButtonClose");
        Write("新人报到");
        string strID = Find("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)").GetComponent<MessageItem>().GetDataID();

        // The seed's account, 10001, replies through the server's request.
        ulong uGuest = NetworkManager.Instance().m_uAuthRoleID;
        NetworkManager.Instance().m_uAuthRoleID = 10001;
        ServerMsgMgr.Instance().SendLeaveMessage(uGuest, strID, "欢迎");
        StandIn.RunFrames(10);
        NetworkManager.Instance().m_uAuthRoleID = uGuest;
        Click("AccountInfoPanel", BOOK + "/ButtonReply");

        Assert.Equal(1, Shown<MessageReply>("MessageReplyPanel", "one/SV"));
        // The reply is listed under 10001's guest name.
        Assert.Equal("游客10001", Text("MessageReplyPanel", "one/SV/Viewport/Content/MessageReply(Clone)/PlayerName"));
    }

    [Fact]
    public void YourGuestbookOpensTheRepliesToYouThatPageInMoreAtTheBottom()
    {
        OpenGuestbook();

        Click("AccountInfoPanel", BOOK + "/ButtonReply");

        // Five of the seven replies named in the title show on the first page.
        Assert.Equal(5, Shown<MessageReply>("MessageReplyPanel", "one/SV"));
        Assert.Equal("留言回复(<size=50>7</size>)", Text("MessageReplyPanel", "one/Titile"));
        // Dragging the list by 2000 in y reaches its bottom and asks for more.
        Assert.True(StandIn.Drag(Find("MessageReplyPanel", "one/SV").gameObject, new Vector2(0f, 2000f)));
        Assert.Equal(5, Shown<MessageReply>("MessageReplyPanel", "one/SV")); // inside the 3 s cooldown
        // The 100 frames are expected to outlast the cooldown, so the second drag loads the rest.
        StandIn.RunFrames(100);
        Assert.True(StandIn.Drag(Find("MessageReplyPanel", "one/SV").gameObject, new Vector2(0f, 2000f)));
        // Waits until all seven replies show, passing 10 as the limit to RunUntil.
        Assert.True(StandIn.RunUntil(() => Shown<MessageReply>("MessageReplyPanel", "one/SV") == 7, 10));
    }

    [Fact]
    public void OneProfileTabIsOnAtATime()
    {
        Click("MainPanel", "ButtonInfo");
        // The money text must read 500 on opening.
        Assert.Equal("500", Text("AccountInfoPanel", "MoneyInfo/Money/Text"));

        Click("AccountInfoPanel", "one/Select/ToggleGame");
        Click("AccountInfoPanel", "one/Select/ToggleMessage");

        Assert.True(LeaveMessagePanel.Instance().gameObject.activeSelf);
        Assert.False(GameInfoPanel.Instance().gameObject.activeSelf || PersonInfoPanel.Instance().gameObject.activeSelf);
        // Exactly one toggle of the tab bar is on after switching tabs twice.
        Assert.Single(Array.FindAll(Find("AccountInfoPanel", "one/Select").GetComponentsInChildren<Toggle>(), t => t.isOn));
    }

    [Fact]
    public void AProfileFromAGuestbookRowListsItsCharmAndAProfileFromACharmRowRefreshesIt()
    {
        OpenGuestbook();
        Click("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)/HeadIcon");
        // Clicking a guestbook row's head opens that player's profile.
        Assert.Equal(20002ul, RankPersonInfoMgr.Instance().PlayerID);
        Assert.Equal("一起来吃球吧", Text("RankInfoPanel", "one/RankPersonPanel(Clone)/Signature"));

        Click("RankInfoPanel", "one/Select/ToggleCharm");
        Assert.Equal("70", Text("RankInfoPanel", "one/RankCharmPanel(Clone)/TitleBK/CharmValue"));
        Assert.Equal("小明", Text("RankInfoPanel", "one/RankCharmPanel(Clone)/DataGrid/CharmSingleData1/Name"));
        Assert.Equal("50", Text("RankInfoPanel", "one/RankCharmPanel(Clone)/Bottom/SelfCharmInfo"));
        // Switching to the charm tab must still leave one tab toggle on.
        Assert.Single(Array.FindAll(Find("RankInfoPanel", "one/Select").GetComponentsInChildren<Toggle>(), t => t.isOn));

        // Clicking a charm row's head reloads the profile for that player, whose charm is 0 and
        // whose list hides its first row.
        Click("RankInfoPanel", "one/RankCharmPanel(Clone)/DataGrid/CharmSingleData1/HeadIcon");

        Assert.Equal(20003ul, RankPersonInfoMgr.Instance().PlayerID);
        Assert.Equal("0", Text("RankInfoPanel", "one/RankCharmPanel(Clone)/TitleBK/CharmValue"));
        Assert.False(Find("RankInfoPanel", "one/RankCharmPanel(Clone)/DataGrid/CharmSingleData0").gameObject.activeSelf);
    }

    [Fact]
    public void AProfileKeepsItsDepthOnReopeningAndTheMatchLogItsOrder()
    {
        Click("MainPanel", "ButtonInfo");
        // Remembers the panel's depth to compare after closing and reopening.
        float z = Find("AccountInfoPanel", "").localPosition.z;
        Click("AccountInfoPanel", "ButtonReturn");
        OpenGuestbook();
        Assert.Equal(z, Find("AccountInfoPanel", "").localPosition.z);

        List<LogResult> log = RankPersonInfoMgr.Instance().ListGameLog;
        // Two empty entries are added straight to the list the manager keeps.
        log.AddRange(new[] { new LogResult(), new LogResult() });
        LogResult first = log[0];
        Click("AccountInfoPanel", BOOK + "/SV/Viewport/Content/MessageItem(Clone)/HeadIcon");
        Click("RankInfoPanel", "one/Select/ToggleGame");
        Click("RankInfoPanel", "one/RankGameInfoPanel(Clone)/Label/Toggle1");
        Assert.Equal(2, Shown<LogContainer>("RankInfoPanel", "one/RankGameInfoPanel(Clone)/SV1"));
        // Showing the log must not reorder or replace the entries in that list.
        Assert.Same(first, log[0]);
    }

    [Fact]
    public void LikingAMessageAddsOneAndDeletingAllOfAPlayerDropsHisRows()
    {
        OpenGuestbook();
        Transform rows = Find("AccountInfoPanel", BOOK + "/SV/Viewport/Content");
        Transform m2 = rows.GetChild(1);
        // Likes the second row, with id m2, whose count must then read 1.
        StandIn.Click(m2.Find("ToggleFabulous"));
        StandIn.RunFrames(10);
        Assert.Equal("1", m2.Find("Text").GetComponent<Text>().text);
        Assert.True(LeaveMessageMgr.Instance().IsMyFabulousItem("m2"));

        Dropdown more = rows.GetChild(0).Find("MoreOper").GetComponent<Dropdown>();
        // Option 3 deletes every message of the row's player.
        Assert.Equal("删除此人全部", more.options[3].text);
        more.value = 3;
        StandIn.RunFrames(10);

        Assert.Equal(1, rows.childCount);
        // Only m2, the liked row, remains.
        Assert.Equal("m2", rows.GetChild(0).GetComponent<MessageItem>().GetDataID());
    }
}
