/*
 * Drives the client's start-up flow end to end. Each test starts a RoomServer and then a
 * HallServer on the local machine, and points AppConst.HttpUrl at the hall. It then builds the
 * Stage scene and works through it with StandIn clicks, typing and frames, asserting on
 * GameStateMgr's state and on panel widgets. The constructor's order matters: the room must be
 * running before its Port is handed to the hall. Dispose takes the setup down again, and a log
 * hook counts failed hall posts for the heartbeat test.
 */
using System;
using System.Threading;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start as the player runs it: the servers on 127.0.0.1, the scene of the Stage, typed clicks.
public class FlowTests : IDisposable
{
    HallServer m_hall = new HallServer();
    RoomServer m_room = new RoomServer();
    int m_failedPosts;

    public FlowTests()
    {
        Fresh.Start();
        // Each test gets its own prefs file under the temp folder, named by a new GUID, so a saved
        // login or guide flag never reaches another test; Dispose deletes it.
        StandIn.PrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        m_room.Start();
        m_hall.RoomPort = m_room.Port;
        m_room.Hall = m_hall;
        m_hall.Start();
        AppConst.HttpUrl = m_hall.Url;
        StandIn.LogMessage += CountFailedPost;
        Stage.Build();
        // Three frames carry the fresh start as far as the login state, which LogInToTheHall
        // asserts first.
        StandIn.RunFrames(3);
    }

    public void Dispose()
    {
        StandIn.LogMessage -= CountFailedPost;
        NetworkManager.Instance().DisConnectRoom();
        m_hall.Stop();
        m_room.Stop();
        System.IO.File.Delete(StandIn.PrefsPath);
        StandIn.Reset();
    }

    void CountFailedPost(string message, string stack, LogType type)
    {
        if (message.StartsWith("best http post"))
            m_failedPosts++;
    }

    static eGameState State
    {
        get { return GameStateMgr.Instance().CurrentGameState; }
    }

    /// <summary>
    /// Finds the panel root by name, then the widget by path under it. A missing panel leaves
    /// GameObject.Find with null, so the call throws instead of returning false. The five frames
    /// let the click's handlers and state changes land before the caller asserts.
    /// </summary>
    static bool Click(string panel, string path)
    {
        bool clicked = StandIn.Click(GameObject.Find(panel).transform.Find(path));
        StandIn.RunFrames(5);
        return clicked;
    }

    static T Find<T>(string path) where T : Component
    {
        return MainPanel.Instance().transform.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// Works only on a start with no saved guide flag, since the guest click is expected to pass
    /// through the Guide state before the hall.
    /// </summary>
    void LogInToTheHall()
    {
        Assert.Equal(eGameState.eGameState_Login, State);
        Click("LoginPanel", "ButtonGuest");
        Assert.Equal(eGameState.eGameState_Guide, State);
        Click("GuidePanel", "ButtonClose");
        Assert.Equal(eGameState.eGameState_Hall, State);
    }

    [Fact]
    public void LoadGoesToLoginAndTheGuestLoginToTheHall()
    {
        LogInToTheHall();

        Assert.True(MainPanel.Instance().gameObject.activeSelf);
        Assert.False(LoginPanel.Instance().gameObject.activeSelf);
        Assert.Equal("游客10001", Find<Text>("ButtonInfo/Text").text);
        Assert.Equal("500", Find<Text>("MoneyInfo/Money/Text").text);
        Assert.Equal("127.0.0.1", Find<Dropdown>("one/Dropdown").options[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt(GameDefine.KEY_FIRSTGUIDE, 0));
    }

    // A new start of the player against the same servers, with the prefs that the last one left.
    void Restart()
    {
        // Fresh.Start resets StandIn, so the prefs path is saved and restored to keep the stored
        // login. The servers are not restarted and keep their state from the first start.
        string prefs = StandIn.PrefsPath;
        Fresh.Start();
        StandIn.PrefsPath = prefs;
        Stage.Build();
        StandIn.RunFrames(5);
    }

    [Fact]
    public void AStartLogsInItsGuestIdAndIsRefusedAnUnknownMember()
    {
        // A stored guest login makes the next start log in by itself, with no click on the login
        // panel, and land on the guide.
        AccountInfoMgr.Instance().SetLogin(GameDefine.LOGIN_TAG_GUEST, "G555", "", "");
        Restart();
        Assert.Equal(eGameState.eGameState_Guide, State);
        Click("GuidePanel", "ButtonClose");
        Assert.Equal("游客10002", Find<Text>("ButtonInfo/Text").text);
        Assert.Equal("G555", AccountInfoMgr.Instance().GuestID);

        // The hall does not know this account, so the start falls back to the login panel and
        // shows the notice for HallServer.LOGIN_REFUSED.
        AccountInfoMgr.Instance().SetLogin(GameDefine.LOGIN_TAG_ACCOUNT, "", "nobody", "secret");
        Restart();
        Assert.Equal(eGameState.eGameState_Login, State);
        Assert.True(LoginPanel.Instance().gameObject.activeSelf);
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(HallServer.LOGIN_REFUSED), GameObject.Find("NoticeTip").GetComponent<Text>().text);
    }

    [Fact]
    public void JoinRoomEntersTheMatchAndQuittingItReturnsToTheHall()
    {
        LogInToTheHall();

        Click("MainPanel", "one/JoinRoom");
        // Each check sleeps 1 ms so the servers' threads have time to reply between frames.
        Assert.True(StandIn.RunUntil(() => { Thread.Sleep(1); return State == eGameState.eGameState_Game; }, 3000));
        Assert.True(GamePanel.Instance().gameObject.activeSelf);
        Assert.NotNull(RoomPlayerMgr.Instance().GetMainRoomPlayer());

        Click("GamePanel", "ButtonQuit");
        Click("QuitPanel", "ButtonOK");
        Assert.True(StandIn.RunUntil(() => { Thread.Sleep(1); return State == eGameState.eGameState_Hall; }, 3000));
        Assert.True(MainPanel.Instance().gameObject.activeSelf);
        Assert.Empty(RoomPlayerMgr.Instance().GetAllRoomPlayer());
    }

    [Fact]
    public void RoomNameKeepsLettersAndDigitsAndRefusesAMaskedWord()
    {
        LogInToTheHall();
        InputField field = Find<InputField>("one/InputField");

        StandIn.Type(field, "ball_1");
        Assert.Equal("ball_1", AccountInfoMgr.Instance().RoomName);
        // The '!' is stripped from the field, leaving "ball".
        StandIn.Type(field, "ball!");
        Assert.Equal("ball", field.text);

        // The masked word raises notice 6017, and both the field and the room name go back to the
        // last accepted text.
        StandIn.Type(field, "管理员");
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(6017), GameObject.Find("NoticeTip").GetComponent<Text>().text);
        Assert.Equal("ball", field.text);
        Assert.Equal("ball", AccountInfoMgr.Instance().RoomName);
    }

    [Fact]
    public void LogoutReturnsToLoginAndTheNextStartShowsIt()
    {
        LogInToTheHall();
        Click("MainPanel", "ExCtrl/ButtonDown");
        Assert.True(MainPanel.Instance().transform.Find("ExCtrl/parent/bg").gameObject.activeSelf);

        Click("MainPanel", "ExCtrl/parent/bg/ButtonExtend5");

        Assert.Equal(eGameState.eGameState_Login, State);
        Assert.True(LoginPanel.Instance().gameObject.activeSelf);
        Assert.Equal(0, AccountInfoMgr.Instance().LoginModel);
    }

    [Fact]
    public void WithoutHeartBeatRepliesTheHeartBeatStopsAndDiscontinuedPanelOpens()
    {
        LogInToTheHall();
        m_hall.Stop();

        // Covers MAX_HEART_BEAT plus one CONFIG_HEART_BEAT period, turned into frames by
        // FrameDelta, with 2 frames to spare. For example, a FrameDelta of 1/30 turns 1 second
        // into 30 frames.
        StandIn.RunFrames((int)((GameDefine.MAX_HEART_BEAT + GameDefine.CONFIG_HEART_BEAT) / StandIn.FrameDelta) + 2);

        Assert.True(DiscontinuedPanel.Instance().gameObject.activeSelf);
        // Once the panel is up, two more heartbeat periods must add no failed hall posts, which
        // shows the heartbeat has stopped.
        int failedPosts = m_failedPosts;
        StandIn.RunFrames((int)(GameDefine.CONFIG_HEART_BEAT * 2 / StandIn.FrameDelta));
        Assert.Equal(failedPosts, m_failedPosts);
    }
}
