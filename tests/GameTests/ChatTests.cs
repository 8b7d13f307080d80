using System;
using System.Collections.Generic;
using System.Reflection;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ChatSDK = com.mivenix.XXqqkp.ChatMgr;

public class ChatTests : IDisposable
{
    const ulong ME = 10001;
    const string CHAT_CONTENT = "BackGround/MsgContent/ScrollView/Viewport/Content";
    const string CONV_CONTENT = "BackGround/ChatList/ScrollView/Viewport/Content";

    HallServer m_server = new HallServer();
    GameObject m_chat;

    public ChatTests()
    {
        Fresh.Start();
        ChatSDK.Reset();
        m_server.Start();
        AppConst.HttpUrl = m_server.Url;
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<ProtoManager>();
        scene.AddComponent<NetworkManager>();
        scene.AddComponent<Timer>();
        scene.AddComponent<ResLoadMgr>();
        new GameObject("AndroidInterface").AddComponent<AndroidInterface>();
        NetworkManager.Instance().m_uAuthRoleID = ME;
        AccountInfoMgr.Instance().PlayerID = ME;
        AccountInfoMgr.Instance().m_attr = new ATTR { strName = "我", nMoney = 5, nGold = 0, nTokey = 7 };
        foreach (string panel in new[] { "MoneyInfoPanel", "RelationPanel", "AccountInfoPanel", "RankInfoPanel", "MessageReplyPanel", "ChatPanel" })
            StandIn.AddToScene(StandIn.BuildPanel(panel));
        m_chat = ChatPanel.Instance().gameObject;
        StandIn.RunFrame();
    }

    public void Dispose()
    {
        m_server.Stop();
        StandIn.Reset();
    }

    static T Find<T>(GameObject root, string path) where T : Component
    {
        return root.transform.Find(path).GetComponent<T>();
    }

    string NoticeText()
    {
        return GameObject.Find("NoticeTip").GetComponent<Text>().text;
    }

    static string Notice(int id)
    {
        return NoticeMgr.Instance().GetNoticeString(id);
    }

    // The bubbles of the chat view.
    List<T> Bubbles<T>() where T : Component
    {
        var list = new List<T>();
        foreach (Transform t in m_chat.transform.Find(CHAT_CONTENT))
            if (t.GetComponent<T>() != null) list.Add(t.GetComponent<T>());
        return list;
    }

    static string Payload(string nick, string text, string mark)
    {
        var dic = new Dictionary<string, string> { { "IconID", "2" }, { "NickName", nick }, { "Text", text }, { "MsgMark", mark } };
        return ChatMgr.Instance.DicToJsonString(dic);
    }

    void Send(string text)
    {
        StandIn.Type(Find<InputField>(m_chat, "BackGround/InputMsg/InputField"), text);
        StandIn.Click(m_chat.transform.Find("BackGround/InputMsg/ButtonSend").gameObject);
    }

    // Opens the chat screen on a conversation with that player, as the friends screen does.
    void OpenConversation(string userName)
    {
        ChatPanel.Instance().SetEnable(true);
        ChatPanel.Instance().ReqCreateConversation("1001", userName, "single");
        StandIn.RunFrames(2);
    }

    GameObject Row(int index)
    {
        return m_chat.transform.Find(CONV_CONTENT).GetChild(index).gameObject;
    }

    [Fact]
    public void LineToAPlayerReachesTheChatSdkAndComesBackAsYourOwnBubble()
    {
        OpenConversation("20002_1001");

        Send("你好");

        Assert.Contains(ChatSDK.Calls, c => c.Key == 21 && c.Value.Contains("20002_1001"));
        Assert.True(StandIn.RunUntil(() => Bubbles<SendMsgItem>().Count == 1, 5));
        Assert.Equal("你好", Bubbles<SendMsgItem>()[0].transform.Find("Icon/TextBack/Text").GetComponent<EmojiText>().text);
        Assert.Equal("我", Bubbles<SendMsgItem>()[0].transform.Find("Icon/Name").GetComponent<Text>().text);
    }

    [Fact]
    public void NoReceiverEmptyAndTooLongLinesGiveTheirNotices()
    {
        ChatPanel.Instance().SetEnable(true);
        Send("hi");
        Assert.Equal(Notice(14003), NoticeText());

        OpenConversation("20002_1001");
        Send("");
        Assert.Equal(Notice(14001), NoticeText());
        Send(new string('a', 31));
        Assert.Equal(Notice(14002), NoticeText());

        Assert.DoesNotContain(ChatSDK.Calls, c => c.Key == 21);
    }

    [Fact]
    public void TrumpetLineNeedsATicketOrFiftyGoldThenGoesThroughTheServer()
    {
        ChatPanel.Instance().SetEnable(true);
        StandIn.Click(m_chat.transform.Find(CONV_CONTENT + "/ConvTrumpet").gameObject);
        AccountInfoMgr.Instance().m_attr.nGold = 49;

        Send("大家好");
        StandIn.RunFrames(3);
        Assert.Equal(Notice(102), NoticeText());
        Assert.Empty(ChatMgr.Instance.GetTrumpetData());

        AccountInfoMgr.Instance().m_attr.nGold = 50;
        Send("大家好");
        // Your own line is drawn at once, on the left, as trumpets are.
        Assert.Single(Bubbles<ReceiveMsgItem>());
        Assert.True(StandIn.RunUntil(() => ChatMgr.Instance.GetTrumpetData().Count == 1, 10));
        Assert.Equal("大家好", ChatMgr.Instance.GetTrumpetData()[0].Message);
        Assert.Equal((long)ME, ChatMgr.Instance.GetTrumpetData()[0].RoleId);
        Assert.Single(Bubbles<ReceiveMsgItem>());
    }

    [Fact]
    public void MessageFromAPlayerShowsARedDotThenItsBubbleWithTimeOnceOpened()
    {
        ChatPanel.Instance().SetEnable(true);

        ChatSDK.Receive("20002_1001", Payload("小红", "在吗", "20002_1001"), "");
        Assert.True(StandIn.RunUntil(() => m_chat.transform.Find(CONV_CONTENT).childCount == 3, 5));
        Assert.True(Row(2).transform.Find("focusnotice").gameObject.activeSelf);
        Assert.True(ChatMgr.Instance.HasNewMessage());
        Assert.Empty(Bubbles<ReceiveMsgItem>());

        StandIn.Click(Row(2));
        Assert.True(StandIn.RunUntil(() => Bubbles<ReceiveMsgItem>().Count == 1, 5));
        ReceiveMsgItem bubble = Bubbles<ReceiveMsgItem>()[0];
        Assert.Equal("在吗", bubble.transform.Find("Icon/TextBack/Text").GetComponent<EmojiText>().text);
        Assert.Equal("小红", bubble.transform.Find("Icon/Name").GetComponent<Text>().text);
        Assert.NotEqual("", bubble.transform.Find("Icon/Name/Time").GetComponent<Text>().text);
        Assert.False(Row(2).transform.Find("focusnotice").gameObject.activeSelf);
        Assert.False(ChatMgr.Instance.HasNewMessage());
    }

    [Fact]
    public void BlockingAPlayerSendsTheRequestAndHidesHisMessages()
    {
        OpenConversation("20003_1001");
        StandIn.Click(Row(2));
        StandIn.RunFrames(2);

        StandIn.Click(m_chat.transform.Find("BackGround/MsgNotice/BtnDistub").gameObject);
        Assert.True(m_chat.transform.Find("BackGround/MsgNotice/BtnNoDistub").gameObject.activeSelf);
        Assert.True(StandIn.RunUntil(() => ChatMgr.Instance.CheckBlackList(20003), 10));

        ChatSDK.Receive("20003_1001", Payload("小明", "看我", "20003_1001"), "");
        StandIn.RunFrames(3);
        Assert.Empty(Bubbles<ReceiveMsgItem>());
    }

    [Fact]
    public void DeletingAConversationRemovesItsRow()
    {
        OpenConversation("20002_1001");
        Assert.Equal(3, m_chat.transform.Find(CONV_CONTENT).childCount);
        StandIn.Click(Row(2));

        StandIn.Click(m_chat.transform.Find("BackGround/MsgNotice/BtnDelConversation").gameObject);
        StandIn.RunFrame();

        Assert.Equal(2, m_chat.transform.Find(CONV_CONTENT).childCount);
        Assert.Contains(ChatSDK.Calls, c => c.Key == 25 && c.Value.Contains("20002_1001"));
    }

    // Your guestbook's rows, once the server has sent them.
    List<MessageItem> OpenGuestbook(int rows)
    {
        AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Message);
        Transform content = LeaveMessagePanel.Instance().transform.Find("SV/Viewport/Content");
        Assert.True(StandIn.RunUntil(() => content.childCount == rows, 10));
        var list = new List<MessageItem>();
        foreach (Transform t in content) list.Add(t.GetComponent<MessageItem>());
        return list;
    }

    [Fact]
    public void LikingAGuestbookMessageSendsTheRequestAndAddsOneToItsCount()
    {
        MessageItem m2 = OpenGuestbook(3).Find(i => i.GetDataID() == "m2");
        Text count = m2.transform.Find("Text").GetComponent<Text>();
        Assert.Equal("0", count.text);

        StandIn.Click(m2.transform.Find("ToggleFabulous").gameObject);

        Assert.True(StandIn.RunUntil(() => count.text == "1", 10));
        Assert.True(LeaveMessageMgr.Instance().IsMyFabalousItem("m2"));
        Assert.True(m2.transform.Find("ToggleFabulous").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void DeletingAllMessagesOfAPlayerRemovesThemFromTheList()
    {
        MessageItem m1 = OpenGuestbook(3).Find(i => i.GetDataID() == "m1");
        Dropdown more = m1.transform.Find("MoreOper").GetComponent<Dropdown>();
        Assert.Equal("删除此人全部", more.options[3].text);

        more.value = 3;

        Transform content = LeaveMessagePanel.Instance().transform.Find("SV/Viewport/Content");
        Assert.True(StandIn.RunUntil(() => content.childCount == 1, 10));
        Assert.Equal("m2", content.GetChild(0).GetComponent<MessageItem>().GetDataID());
    }

    [Fact]
    public void ReplyListPagesInMoreWhenScrolledToTheBottom()
    {
        MessageReplyPanel.Instance().SetEnable(true);
        Transform content = MessageReplyPanel.Instance().transform.Find("one/SV/Viewport/Content");
        Func<int> shown = () => content.GetComponentsInChildren<MessageReply>().Length;
        Assert.True(StandIn.RunUntil(() => shown() == 5, 10));
        Assert.Equal("留言回复(<size=50>7</size>)", Find<Text>(MessageReplyPanel.Instance().gameObject, "one/Titile").text);

        StandIn.RunFrames(100); // the 3 s cooldown
        Find<ScrollRect>(MessageReplyPanel.Instance().gameObject, "one/SV").verticalNormalizedPosition = 0f;

        Assert.True(StandIn.RunUntil(() => shown() == 7, 10));
    }

    [Fact]
    public void ProfileOfAnotherPlayerOpensOnThePersonTabAndItsCharmTabListsTheRanking()
    {
        MessageItem m1 = OpenGuestbook(3).Find(i => i.GetDataID() == "m1");

        StandIn.Click(m1.transform.Find("HeadIcon").gameObject);

        GameObject rank = RankInfoPanel.Instance().gameObject;
        Assert.True(rank.activeSelf);
        Assert.True(StandIn.RunUntil(() => RankPersonInfoMgr.Instance().PlayerID == 20002, 10));
        Assert.True(RankPersonPanel.Instance().gameObject.activeSelf);
        Assert.Equal("小红", Find<Text>(RankPersonPanel.Instance().gameObject, "Name").text);
        Assert.Equal("一起来吃球吧", Find<Text>(RankPersonPanel.Instance().gameObject, "Signature").text);

        StandIn.Click(rank.transform.Find("one/Select/ToggleCharm").gameObject);

        GameObject charm = RankCharmPanel.Instance().gameObject;
        Assert.True(StandIn.RunUntil(() => Find<Text>(charm, "TitleBK/CharmValue").text == "70", 10));
        Assert.Equal("我", Find<Text>(charm, "DataGrid/CharmSingleData0/Name").text);
        Assert.Equal("小明", Find<Text>(charm, "DataGrid/CharmSingleData1/Name").text);
        Assert.Equal("20", Find<Text>(charm, "DataGrid/CharmSingleData1/CharmN").text);
        Assert.False(charm.transform.Find("DataGrid/CharmSingleData2").gameObject.activeSelf);
        Assert.Equal("50", Find<Text>(charm, "Bottom/SelfCharmInfo").text);
    }

    [Fact]
    public void AccountInfoPanelSwitchesItsTabsAndShowsTheMoney()
    {
        GameObject account = AccountInfoPanel.Instance().gameObject;
        AccountInfoMgr.Instance().m_attr.nGold = 60;

        AccountInfoPanel.Instance().SetEnable(true);
        Assert.True(PersonInfoPanel.Instance().gameObject.activeSelf);
        Assert.Equal("5", Find<Text>(account, "MoneyInfo/Money/Text").text);
        Assert.Equal("60", Find<Text>(account, "MoneyInfo/Gold/Text").text);
        Assert.Equal("7", Find<Text>(account, "MoneyInfo/Token/Text").text);

        AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Game);
        Assert.True(GameInfoPanel.Instance().gameObject.activeSelf);
        Assert.False(PersonInfoPanel.Instance().gameObject.activeSelf);
    }
}
