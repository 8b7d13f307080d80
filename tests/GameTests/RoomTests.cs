/*
 * Plays whole matches against a local RoomServer and HallServer. The constructor logs in as a
 * guest and types "ball_1" into the hall, so every test starts in the hall with that room name.
 * Join and Quit wrap the buttons that enter and leave a room and wait for the reply. Ball, Name
 * and Find look up the room's balls and GamePanel widgets, and Until keeps running frames while
 * the servers answer. A log hook counts "has no receiver" messages and exceptions for the tests
 * that check both stay at zero.
 */
using System;
using System.Linq;
using System.Threading;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The match as a user plays it: the servers on 127.0.0.1, the scene of the Stage, a guest login, the
// room name typed in the hall, the join button, then the match's controls. The room of seed.json: the
// bot's balls 1 (52,50) and 2 (80,80), Bot2's ball 3 (84,80), mine 4 (50,50) of weight 40.
public class RoomTests : IDisposable
{
    HallServer m_hall = new HallServer();
    RoomServer m_room = new RoomServer();
    int m_noReceiver, m_exceptions;

    public RoomTests()
    {
        Fresh.Start();
        StandIn.PrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        m_room.Start();
        m_hall.RoomPort = m_room.Port;
        m_room.Hall = m_hall;
        m_hall.Start();
        AppConst.HttpUrl = m_hall.Url;
        StandIn.LogMessage += CountErrors;
        Stage.Build();
        StandIn.RunFrames(3);
        Click("LoginPanel", "ButtonGuest");
        Click("GuidePanel", "ButtonClose");
        // The typed text becomes the player's own ball name, which the join test reads back on
        // ball 4.
        StandIn.Type(MainPanel.Instance().transform.Find("one/InputField").GetComponent<InputField>(), "ball_1");
    }

    public void Dispose()
    {
        StandIn.LogMessage -= CountErrors;
        NetworkManager.Instance().DisConnectRoom();
        m_hall.Stop();
        m_room.Stop();
        System.IO.File.Delete(StandIn.PrefsPath);
        StandIn.Reset();
    }

    void CountErrors(string message, string stack, LogType type)
    {
        // Both counters can rise for the same message, since the text check and the log type check
        // are separate.
        if (message.Contains("has no receiver"))
            m_noReceiver++;
        if (type == LogType.Exception)
            m_exceptions++;
    }

    // Frames until the condition holds, leaving the servers' replies time to arrive.
    static bool Until(Func<bool> done)
    {
        // Each check sleeps 1 ms so the servers' replies can arrive between frames.
        return StandIn.RunUntil(() => { Thread.Sleep(1); return done(); }, 6000);
    }

    static void Click(string panel, string path)
    {
        StandIn.Click(GameObject.Find(panel).transform.Find(path));
        StandIn.RunFrames(5);
    }

    static T Find<T>(string path) where T : Component
    {
        // Looks only under GamePanel, unlike the hall lookups done through MainPanel.
        return GamePanel.Instance().transform.Find(path).GetComponent<T>();
    }

    static MainRoomPlayer Join()
    {
        Click("MainPanel", "one/JoinRoom");
        // The main room player exists only once the room's join reply has been handled.
        Assert.True(Until(() => RoomPlayerMgr.Instance().GetMainRoomPlayer() != null));
        return RoomPlayerMgr.Instance().GetMainRoomPlayer();
    }

    static void Quit()
    {
        Click("GamePanel", "ButtonQuit");
        Click("QuitPanel", "ButtonOK");
        Assert.True(Until(() => GameStateMgr.Instance().CurrentGameState == eGameState.eGameState_Hall));
    }

    static RoomBall Ball(ushort id)
    {
        // Tests read a null result as the ball having been removed.
        return RoomBallMgr.Instance().GetRoomBall(id);
    }

    static string Name(RoomBall ball)
    {
        // Single throws unless the ball has exactly one child Text named "Name".
        return ball.GetComponentsInChildren<Text>().Single(t => t.name == "Name").text;
    }

    [Fact]
    public void JoiningCreatesThePlayersAndBallsOfTheReplyUnderTheTypedName()
    {
        MainRoomPlayer me = Join();

        Assert.IsType<RealMainPlayer>(me);
        Assert.Equal(new ushort[] { 4 }, me.GetPlayers());
        Assert.IsType<MainRoomBall>(Ball(4));
        Assert.Equal("ball_1", Name(Ball(4)));
        Assert.Equal(40f, Ball(4).GetWeight());
        // GetType is compared exactly, so ball 1 must be a plain RoomBall and not a subclass.
        Assert.Equal(typeof(RoomBall), Ball(1).GetType());
        Assert.Equal(new Vector2(80, 80), (Vector2)Ball(2).transform.position);
        Assert.Equal("Bot", Name(Ball(1)));
    }

    [Fact]
    public void TheWatchdogMeasuresTheRoomDelayAndTellsOfADroppedLink()
    {
        Join();
        int replies = 0;
        TimeSynchronization.m_eventRoomDelay += delay => replies++;

        // Two delay events mean two watchdog round trips to the room have completed.
        Assert.True(Until(() => replies == 2));
        Assert.True(TimeSynchronization.RoomDelay > 0);

        // Stopping the room server drops the link, and the notice panel reports it. Closing the
        // notice returns to the hall.
        m_room.Stop();
        Assert.True(Until(() => NoticePanel.Instance().gameObject.activeSelf));
        Assert.Equal("连接已断开", NoticePanel.Instance().transform.Find("Text").GetComponent<Text>().text);
        Click("NoticePanel", "ButtonClose");
        Assert.Equal(eGameState.eGameState_Hall, GameStateMgr.Instance().CurrentGameState);
    }

    [Fact]
    public void ASelfSkillIsWornWithTheSwitchWhoseCloseEndsTheHideAndTheSpeed()
    {
        MainRoomPlayer me = Join();   // the first join wears clothes 1: hiding, faded in 2 seconds
        Assert.False(Find<Transform>("UISkill").gameObject.activeSelf);
        Click("GamePanel", "UISwitchSkill/Open");
        Assert.True(Until(() => me.HideState));
        Button close = Find<Button>("UISwitchSkill/Close");
        Assert.False(close.interactable);   // the switch's cooldown of 2 seconds
        // At 30 frames a second, 70 frames is just over the 2 seconds of fade and cooldown.
        StandIn.RunFrames(70);
        Assert.InRange(me.GetAlpha(), 0.45f, 0.55f);
        Assert.True(close.interactable);
        Click("GamePanel", "UISwitchSkill/Close");
        Assert.True(Until(() => !me.HideState));
        StandIn.RunFrames(70);
        Assert.InRange(me.GetAlpha(), 0.95f, 1.05f);
        Assert.True(me.CanEat());

        Quit();
        me = Join();   // clothes 2: speed, an effect on each ball
        Click("GamePanel", "UISwitchSkill/Open");
        // The speed skill shows as a cloned effect child under the player's first ball.
        Func<bool> speed = () => Ball(me.GetPlayers()[0]).transform.Find("effect_speed(Clone)") != null;
        Assert.True(Until(speed));
        StandIn.RunFrames(70);
        Click("GamePanel", "UISwitchSkill/Close");
        Assert.True(Until(() => !speed()));
        Assert.True(Find<Transform>("UISwitchSkill/Open").gameObject.activeSelf);
    }

    [Fact]
    public void TheFireworkPickerShowsTheAccountsGoldClosesWhenIdleAndSetsOneOffFromIt()
    {
        Click("MainPanel", "ButtonMysteryStore");
        Click("MysteryStorePanel", "BackGround/Bottom/BtnRefresh");   // 20 of the account's 30 gold
        Click("MysteryStorePanel", "BackGround/ButtonClose");
        Join();
        Text left = Find<Text>("YanHuaCtrl/Left/LabelNum");
        GameObject list = GamePanel.Instance().transform.Find("YanHuaCtrl/Scroll View").gameObject;
        Assert.Equal("10", left.text);

        Click("GamePanel", "YanHuaCtrl/ButtonMore");
        Assert.True(list.activeSelf);
        // 180 frames is 6 seconds at 30 frames a second, long enough for the idle list to close by
        // itself.
        StandIn.RunFrames(30 * 6);
        Assert.False(list.activeSelf);

        Click("GamePanel", "YanHuaCtrl/ButtonCur");   // firework 1, 10 gold

        // The firework's cost takes the remaining 10 gold, and the match's label and, after
        // quitting, the hall's label both show 0.
        Assert.True(Until(() => AccountInfoMgr.Instance().Gold == 0));
        Assert.Equal("0", left.text);
        Assert.Equal(0, m_noReceiver);
        Quit();
        Assert.True(Until(() => MainPanel.Instance().transform.Find("MoneyInfo/Gold/Text").GetComponent<Text>().text == "0"));
    }

    [Fact]
    public void DraggingTheJoystickMovesTheBallAndAimsTheSplit()
    {
        MainRoomPlayer me = Join();

        Assert.True(StandIn.Drag(GamePanel.Instance().transform.Find("Joystick").gameObject, new Vector2(10, 0)));

        // A drag of 10 along x gives the unit direction (1, 0).
        Assert.Equal(new Vector2(1, 0), me.ForceDir);
        Assert.True(Ball(4).transform.position.x > 50);
        Vector3 dragged = Ball(4).transform.position;
        Click("GamePanel", "ButtonSplit");
        Assert.True(Until(() => me.GetPlayers().Count == 2));
        // The new ball lands more than 1 unit further along x than ball 4, along the drag's aim.
        Assert.True(Ball(me.GetPlayers()[1]).transform.position.x > Ball(4).transform.position.x + 1);
        Assert.True(Ball(4).transform.position.x >= dragged.x);   // kept where the drag put it
    }

    [Fact]
    public void SplitAndSpitAreSentOnlyAboveTheirWeights()
    {
        MainRoomPlayer me = Join();
        // One below SPIT_WEIGHT is too light for either action, so neither request is sent.
        Ball(4).SetWeight(GameDefine.SPIT_WEIGHT - 1);
        Click("GamePanel", "ButtonSplit");
        Click("GamePanel", "ButtonSpit");
        // The sleep and three frames give any reply time to arrive, so the asserts that follow
        // show that nothing came back.
        Thread.Sleep(50);
        StandIn.RunFrames(3);
        Assert.Single(me.GetPlayers());
        // Passing true also counts inactive spores.
        Assert.Empty(SporeMgr.Instance().GetComponentsInChildren<Spore>(true));

        Ball(4).SetWeight(40);   // as the server has it: split in two of 20, each able to spit
        Click("GamePanel", "ButtonSplit");
        Assert.True(Until(() => me.GetPlayers().Count == 2));
        Assert.All(me.GetPlayers(), id => Assert.Equal(20f, Ball(id).GetWeight()));

        Click("GamePanel", "ButtonSpit");
        // Two spores are expected, one from each half.
        Assert.True(Until(() => SporeMgr.Instance().GetComponentsInChildren<Spore>(true).Length == 2));
    }

    [Fact]
    public void TheSeedsMapElementsAndPushesReachTheRoomWhichARejoinGetsAsTheyLeftIt()
    {
        Join();
        // Needle 100 at (78, 85) and surprise 101 at (40, 60) come from the seeded map.
        Assert.True(Until(() => SkinNeedlingMgr.Instance().GetSkinNeedling(100) != null));
        Assert.Equal(new Vector2(78, 85), (Vector2)SkinNeedlingMgr.Instance().GetSkinNeedling(100).transform.position);
        Assert.Equal(new Vector2(40, 60), (Vector2)SurpriseMgr.Instance().GetSurprise(101).transform.position);

        // Ball 50 appears when the bot's ball bursts on needle 100. The asserts after it check
        // what that burst left behind: a new needle and surprise, needle 100 gone, Bot2 out, and
        // ball 2 down to weight 10.
        Assert.True(Until(() => Ball(50) != null));   // the bot's ball 2 hit needle 100 and burst

        Assert.NotNull(SkinNeedlingMgr.Instance().GetSkinNeedling(102));
        Assert.NotNull(SurpriseMgr.Instance().GetSurprise(103));
        Assert.Null(SkinNeedlingMgr.Instance().GetSkinNeedling(100));
        Assert.Null(Ball(3));   // eaten by ball 2: Bot2 is out
        Assert.True(RoomPlayerMgr.Instance().GetRoomPlayer(9002).Die);
        Assert.Equal(10f, Ball(2).GetWeight());
        Assert.Equal(new ushort[] { 1, 2, 50 }, RoomPlayerMgr.Instance().GetRoomPlayer(9001).GetPlayers());

        Quit();
        // The rejoin gets the room's current state, not the seed: needle 100 is still gone and the
        // bot keeps balls 1, 2 and 50.
        Join();
        Assert.True(Until(() => SkinNeedlingMgr.Instance().GetSkinNeedling(102) != null));
        Assert.Null(SkinNeedlingMgr.Instance().GetSkinNeedling(100));
        Assert.NotNull(SurpriseMgr.Instance().GetSurprise(103));
        Assert.Equal(new ushort[] { 1, 2, 50 }, RoomPlayerMgr.Instance().GetRoomPlayer(9001).GetPlayers());
    }

    [Fact]
    public void APickupStopsOnItsTargetAndARejoinsNeedlesFollowNothing()
    {
        Join();
        Assert.True(Until(() => SurpriseMgr.Instance().GetSurprise(101) != null));
        Surprise pickup = SurpriseMgr.Instance().GetSurprise(101);
        pickup.MoveTo(new Vector2(44.5f, 60), new Vector2(1, 0), 30);   // a unit a frame
        StandIn.RunFrames(10);
        // From x = 40, the target is 4.5 units away, but 10 frames at one unit each would cover
        // 10. Ending within 0.01 of the target shows the move stops there.
        Assert.True(Vector2.Distance(new Vector2(44.5f, 60), pickup.transform.position) < 0.01f);

        foreach (SkinNeedling needle in SkinNeedlingMgr.Instance().GetAllSkinNeedling().Values)
            TrackPlayer.TrackTransform(needle.gameObject, Ball(4).transform, 1, null);
        Quit();
        Join();
        Assert.True(Until(() => SkinNeedlingMgr.Instance().GetSkinNeedling(102) != null));
        Assert.All(SkinNeedlingMgr.Instance().GetAllSkinNeedling().Values, n => Assert.Null(n.GetComponent<TrackPlayer>()));
    }

    [Fact]
    public void AFollowJoinWithNoPlayerFiledUnderItsTeamFindsNoTeam()
    {
        int added = 0;
        TeamMgr.Instance().m_eventAddRoomTeamPlayer += (id, self) => added++;
        // The player is joined straight into a team room with team 7, without any player filed
        // under that team.
        TeamMgr.Instance().DoJoinGameWithTeam("127.0.0.1", (uint)m_room.Port, "", GameDefine.ROOMTYPE_TEAM, 7);

        TeamMgr.Instance().FindMyRoomTeam();
        // With no such player, FindMyRoomTeam raises no add event.
        Assert.Equal(0, added);
    }

    [Fact]
    public void EachJoinWearsTheNextClothesAndItsSkillKindReachesTheServer()
    {
        // The list gives the skill kind expected on each successive join, since each join wears
        // the next clothes.
        foreach (int kind in new[] { GameDefine.SKILLTARGET_SELF, GameDefine.SKILLTARGET_SELF, GameDefine.SKILLTARGET_BLAST,
            GameDefine.SKILLTARGET_FIRE, GameDefine.SKILLTARGET_THUNDER })
        {
            MainRoomPlayer me = Join();
            Assert.Equal(kind, me.Skill.targettpe);
            // Self skills use the switch's Open button, and the other kinds use the UISkill
            // button.
            Click("GamePanel", kind == GameDefine.SKILLTARGET_SELF ? "UISwitchSkill/Open" : "UISkill");
            Assert.True(me.SwitchSkillOpen);
            if (kind != GameDefine.SKILLTARGET_SELF)   // the bot's ball 2 away is hit
            {
                Assert.False(Find<Button>("UISkill").interactable);   // cooling down
                // A "SkillBody" object must appear and then disappear for each targeted skill.
                Assert.True(Until(() => GameObject.Find("SkillBody") != null));
                Assert.True(Until(() => GameObject.Find("SkillBody") == null));
            }

            Quit();
            // Quitting must clear every ball and needle and drop the room link, so the next join
            // in the loop starts from an empty room.
            Assert.Empty(RoomBallMgr.Instance().GetAllRoomBall());
            Assert.Empty(SkinNeedlingMgr.Instance().GetAllSkinNeedling());
            Assert.False(NetworkManager.Instance().RoomConnected);
        }
    }

    [Fact]
    public void TheMatchEndsWithAResultRowAPlayerAndClosingReturnsToTheHall()
    {
        // A match time of 1 is set before joining so the room ends almost at once.
        m_room.MatchTime = 1;
        Join();

        Assert.True(Until(() => GameStateMgr.Instance().CurrentGameState == eGameState.eGameState_End));

        Transform[] rows = EndPanel.Instance().GetComponentsInChildren<PlayerInfo>().Select(r => r.transform).ToArray();
        Func<Transform, string, string> text = (row, path) => row.Find(path).GetComponent<Text>().text;
        // The rows follow the rank order: the player first, then Bot, then the eaten Bot2.
        Assert.Equal(new[] { "ball_1", "Bot", "Bot2" }, rows.Select(r => text(r, "Name")));
        Assert.Equal(new[] { "1", "10001", "40", "0", "30" }, new[] { "RankNum", "ID", "Weight", "EatNum", "Gold" }.Select(p => text(rows[0], p)));
        Assert.Equal(new[] { "24", "1", "1" }, new[] { "Weight", "EatNum", "EatPlayer" }.Select(p => text(rows[1], p)));
        Assert.True(rows[0].Find("Image").gameObject.activeSelf);
        Assert.False(rows[1].Find("Image").gameObject.activeSelf);
        // The taopaoF marker is shown only on the eaten player's row.
        Assert.True(rows[2].Find("taopaoF").gameObject.activeSelf);   // Bot2, eaten
        Assert.False(rows[1].Find("taopaoF").gameObject.activeSelf);
        Assert.False(GamePanel.Instance().gameObject.activeSelf);
        // Clicking Bot's row asks for its profile, and the panel that opens shows its name.
        StandIn.Click(rows[1]);   // Bot's row: its profile
        Assert.True(Until(() => RankInfoPanel.Instance().gameObject.activeSelf));
        Assert.Contains(RankInfoPanel.Instance().GetComponentsInChildren<Text>(), t => t.text == "Bot");
        Click("RankInfoPanel", "ButtonReturn");

        Click("EndPanel", "ButtonClose");
        Assert.Equal(eGameState.eGameState_Hall, GameStateMgr.Instance().CurrentGameState);
        Assert.True(MainPanel.Instance().gameObject.activeSelf);
        Assert.False(NetworkManager.Instance().RoomConnected);
    }

    [Fact]
    public void ATrumpetLineInAMatchShowsOverTheMatch()
    {
        Join();
        // One CONFIG_HEART_BEAT period of frames runs before waiting for the trumpet notice to
        // appear in the game panel.
        StandIn.RunFrames((int)(GameDefine.CONFIG_HEART_BEAT / StandIn.FrameDelta));
        Assert.True(Until(() => GamePanel.Instance().transform.Find("TrumpetNotice(Clone)") != null));
        Assert.Equal("小红", Find<Text>("TrumpetNotice(Clone)/GamePanel/PlayerName").text);
        // Showing the line must not log any exception.
        Assert.Equal(0, m_exceptions);
    }
}
