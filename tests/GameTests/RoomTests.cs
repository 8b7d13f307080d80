using System;
using System.Linq;
using System.Threading;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : IDisposable
{
    const ulong Me = 1, Bot = 9001;   // the bot of seed.json: balls 1 (52,50) and 2 (80,80); mine: 3 (50,50), weight 40
    RoomServer m_server = new RoomServer();

    public RoomTests()
    {
        Fresh.Start();
        m_server.Start();
        StandIn.PrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Stage.Build();
        AccountInfoMgr.Instance().PlayerID = Me;
        AccountInfoMgr.Instance().RoomType = GameDefine.ROOMTYPE_SINGLE;
        ServerMsgMgr.Instance().ConnectServer(m_server.Ip, m_server.Port, ok => ServerMsgMgr.Instance().JoinRoom(0));
        Assert.True(Until(() => RoomPlayerMgr.Instance().GetAllRoomPlayer().Count == 2));
        StandIn.RunFrames(3);
    }

    public void Dispose()
    {
        System.IO.File.Delete(StandIn.PrefsPath);
        NetworkManager.Instance().DisConnectRoom();
        m_server.Stop();
        StandIn.Reset();
    }

    // Frames until the condition holds, leaving the room server's replies time to arrive.
    static bool Until(Func<bool> done)
    {
        return StandIn.RunUntil(() => { Thread.Sleep(1); return done(); }, 3000);
    }

    static RoomBall Ball(ushort id)
    {
        return RoomBallMgr.Instance().GetRoomBall(id);
    }

    static Spore[] Spores()
    {
        return SporeMgr.Instance().GetComponentsInChildren<Spore>(true);
    }

    [Fact]
    public void JoiningCreatesThePlayersAndBallsOfTheReply()
    {
        MainRoomPlayer me = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        Assert.IsType<RealMainPlayer>(me);
        Assert.Equal(Me, me.PlayerID);
        Assert.IsType<MainRoomBall>(Ball(3));
        Assert.Equal(new Vector2(50, 50), (Vector2)Ball(3).transform.position);
        Assert.Equal(40f, Ball(3).GetWeight());
        Assert.Equal(new ushort[] { 1, 2 }, RoomPlayerMgr.Instance().GetRoomPlayer(Bot).GetPlayers());
        Assert.Equal(typeof(RoomBall), Ball(1).GetType());
        Assert.Equal(new Vector2(80, 80), (Vector2)Ball(2).transform.position);
        Assert.Equal("Bot", Ball(1).GetComponentsInChildren<Text>().Single(t => t.name == "Name").text);
    }

    [Fact]
    public void CreateElementPutsNeedlesPickupsAndSporesWhereItSays()
    {
        m_server.Push("[{\"msgid\":2317,\"elementdata\":[{\"id\":100,\"type\":1,\"posx\":10,\"posy\":20,\"weight\":5}," +
            "{\"id\":101,\"type\":2,\"posx\":30,\"posy\":40,\"weight\":1},{\"id\":102,\"type\":3,\"posx\":60.5,\"posy\":70,\"weight\":1}]}]");

        Assert.True(Until(() => Spores().Length == 1));
        Assert.Equal(new Vector2(10, 20), (Vector2)SkinNeedlingMgr.Instance().GetSkinNeeding(100).transform.position);
        Assert.Equal(new Vector2(30, 40), (Vector2)SurpriseMgr.Instance().GetSurprise(101).transform.position);
        Assert.Equal(new Vector2(60.5f, 70), (Vector2)Spores()[0].transform.position);
    }

    [Fact]
    public void EatingSetsTheEaterWeightRemovesWhatWasEatenAndTheLastBallKills()
    {
        m_server.Push("[{\"msgid\":2317,\"elementdata\":[{\"id\":102,\"type\":3,\"posx\":50,\"posy\":51,\"weight\":1}]}," +
            "{\"msgid\":2354,\"balls\":[{\"eatballid\":3,\"targetballids\":[1,102],\"weight\":21}]}]");

        Assert.True(Until(() => Ball(3).GetWeight() == 21f));
        RoomPlayer bot = RoomPlayerMgr.Instance().GetRoomPlayer(Bot);
        Assert.Null(Ball(1));
        Assert.False(Spores()[0].gameObject.activeSelf);
        Assert.False(bot.Die);

        m_server.Push("[{\"msgid\":2354,\"balls\":[{\"eatballid\":3,\"targetballids\":[2],\"weight\":31}]}]");

        Assert.True(Until(() => bot.Die));
        Assert.Empty(bot.GetPlayers());
    }

    [Fact]
    public void NeedleHitRemovesTheNeedleAndAddsThePlayersNewBalls()
    {
        m_server.Push("[{\"msgid\":2317,\"elementdata\":[{\"id\":100,\"type\":1,\"posx\":50,\"posy\":52,\"weight\":5}]}," +
            "{\"msgid\":2326,\"playerid\":1,\"playballid\":3,\"skinneedlingballid\":100,\"createballs\":[{\"ballid\":50,\"posx\":55,\"posy\":56,\"weight\":3}],\"playballweight\":4}]");

        Assert.True(Until(() => Ball(50) != null));
        Assert.Null(SkinNeedlingMgr.Instance().GetSkinNeeding(100));
        Assert.Equal(4f, Ball(3).GetWeight());
        Assert.IsType<MainRoomBall>(Ball(50));
        Assert.Equal(new Vector2(55, 56), (Vector2)Ball(50).transform.position);
        Assert.Equal(new ushort[] { 3, 50 }, RoomPlayerMgr.Instance().GetMainRoomPlayer().GetPlayers());
    }

    [Fact]
    public void SplitAndSpitAreSentOnlyAboveTheirWeights()
    {
        MainRoomPlayer me = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        Ball(3).SetWeight(GameDefine.SPIT_WEIGHT - 1);
        ServerMsgMgr.Instance().RequestDivision();
        ServerMsgMgr.Instance().RequestSpitSpore();
        StandIn.RunFrames(3);
        Thread.Sleep(50);
        StandIn.RunFrames(3);
        Assert.Single(me.GetPlayers());
        Assert.Empty(Spores());

        Ball(3).SetWeight(40);   // as the server has it: split in two of 20, each able to spit
        ServerMsgMgr.Instance().RequestDivision();
        Assert.True(Until(() => me.GetPlayers().Count == 2));
        Assert.All(me.GetPlayers(), id => Assert.Equal(20f, Ball(id).GetWeight()));

        ServerMsgMgr.Instance().RequestSpitSpore();
        Assert.True(Until(() => Spores().Length == 2));
    }

    [Fact]
    public void BlastListsTheOtherPlayersBallsInRange()
    {
        MainRoomPlayer me = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        me.ClothesID = 3;   // the blast skill, radius 4: the bot's ball 2 away is hit, the one 42 away is not

        me.UseVestmentSkill();

        Assert.True(Until(() => GameObject.Find("SkillBody") != null));
        StandIn.RunFrames(13);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SkillBody>());
        Assert.InRange(GameObject.Find("SkillBody").transform.position.x, 51.5f, 52f);
    }

    [Fact]
    public void HideSkillFadesThePlayerAndEnds()
    {
        MainRoomPlayer me = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        int ends = 0;
        me.m_eventHideOperateEnd += () => ends++;

        me.UseVestmentSkill();   // clothes 1 of the seed: the hide skill, 2 seconds

        Assert.True(Until(() => me.HideState));
        StandIn.RunFrames(30);
        Assert.InRange(me.GetAlpha(), 0.7f, 0.8f);
        Assert.False(me.CanEat());
        StandIn.RunFrames(40);
        Assert.Equal(1, ends);
        Assert.InRange(me.GetAlpha(), 0.45f, 0.5f);
    }

    [Fact]
    public void FireworkDearerThanTheGoldIsRefusedAndAnAffordableOneIsSent()
    {
        GameObject picker = StandIn.BuildPanel("YanHuaCtrl");
        StandIn.AddToScene(picker);
        YanHuaCtrl ctrl = picker.GetComponent<YanHuaCtrl>();
        Text left = picker.transform.Find("Left/LabelNum").GetComponent<Text>();
        AccountInfoMgr.Instance().Gold = 50;
        ctrl.Init();

        StandIn.Click(picker.transform.Find("ButtonCur").gameObject);
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(102), GameObject.Find("NoticeTip").GetComponent<Text>().text);

        AccountInfoMgr.Instance().Gold = 1000;
        StandIn.Click(picker.transform.Find("ButtonCur").gameObject);

        Assert.True(Until(() => AccountInfoMgr.Instance().Gold == 900));
        Assert.Equal("900", left.text);
    }

    [Fact]
    public void LeavingTheRoomClearsPlayersBallsAndPools()
    {
        m_server.Push("[{\"msgid\":2317,\"elementdata\":[{\"id\":100,\"type\":1,\"posx\":10,\"posy\":20,\"weight\":5}]}]");
        Assert.True(Until(() => SkinNeedlingMgr.Instance().GetSkinNeeding(100) != null));
        RoomPlayerMgr.Instance().GetMainRoomPlayer().DeleteBall(3);   // pools its skins
        Assert.NotNull(SkinPoolMgr.Instance().transform.GetComponentsInChildren<Transform>(true).Skip(1).FirstOrDefault());

        ServerMsgMgr.Instance().RequestLeaveRoom();

        Assert.True(Until(() => RoomPlayerMgr.Instance().GetAllRoomPlayer().Count == 0));
        Assert.Empty(RoomBallMgr.Instance().GetAllRoomBall());
        Assert.Empty(SkinNeedlingMgr.Instance().GetAllSkinNeeding());
        StandIn.RunFrame();
        Assert.Single(SkinPoolMgr.Instance().transform.GetComponentsInChildren<Transform>(true));
        Assert.False(NetworkManager.Instance().RoomConnected);
    }

    [Fact]
    public void PlayerInfoFillsAResultRow()
    {
        GameObject row = new GameObject("PlayerInfo");
        row.AddComponent<Button>();
        foreach (string child in new[] { "RankNum", "Name", "ID", "Weight", "EatNum", "EatPlayer", "Gold" })
            new GameObject(child).AddComponent<Text>().transform.SetParent(row.transform);
        foreach (string child in new[] { "Image", "Icon", "taopaoF" })
            new GameObject(child).transform.SetParent(row.transform);
        row.transform.Find("Icon").gameObject.AddComponent<Image>();

        row.AddComponent<PlayerInfo>().SetData(new msg_class.result(Me, 2, 3, "球", "r1", 42.5f, 7, 1, 30, 1, 1));

        Func<string, string> text = path => row.transform.Find(path).GetComponent<Text>().text;
        Assert.Equal(new[] { "2", "[3]球", "r1", "42.5", "7", "1", "30" },
            new[] { "RankNum", "Name", "ID", "Weight", "EatNum", "EatPlayer", "Gold" }.Select(text));
        Assert.True(row.transform.Find("Image").gameObject.activeSelf);
        Assert.True(row.transform.Find("taopaoF").gameObject.activeSelf);
    }
}
