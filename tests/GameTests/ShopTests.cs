using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using LuaFramework;
using msg_class;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : IDisposable
{
    HallServer m_server = new HallServer();

    public ShopTests()
    {
        Fresh.Start();
        m_server.Start();
        AppConst.HttpUrl = m_server.Url;
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<ProtoManager>();
        scene.AddComponent<NetworkManager>();
        scene.AddComponent<ResLoadMgr>();
        scene.AddComponent<Timer>();
        scene.AddComponent<FocusMgr>();
        scene.AddComponent<FireHallMgr>();
        scene.AddComponent<SeasonMatchMgr>();
        foreach (string panel in new[] { "BuyGoldPanel", "TipPanel", "FireChangeRecordPanel", "SeasonSettlementPanel" })
        {
            Open(panel).SetActive(false);
        }
        ServerMsgMgr.Instance();
        SevenLandMgr.Instance().Init();
        // Joining the game brings the account's money and items and the running events; the
        // heartbeat the server time.
        NetworkManager.Instance().SendHttpMsg(role_join_game_c2s.MSGID, new role_join_game_c2s.Data().ToBytes());
        NetworkManager.Instance().SendHttpHeartBeat();
        StandIn.RunUntil(() => TimeSynchronization.ServerTimestamp > 0 && AccountInfoMgr.Instance().Money == 500, 10);
    }

    public void Dispose()
    {
        m_server.Stop();
        StandIn.Reset();
    }

    static GameObject Open(string panel)
    {
        GameObject go = StandIn.BuildPanel(panel);
        StandIn.AddToScene(go);
        return go;
    }

    static string Text(GameObject root, string path)
    {
        return root.transform.Find(path).GetComponent<Text>().text;
    }

    static void Receive(ushort msgId, object data)
    {
        IProtocol protocol;
        MessageManager.Instance().GetMsg(msgId, out protocol);
        protocol.Process(data);
    }

    static List<string> ShownNames(Transform content)
    {
        var names = new List<string>();
        foreach (PiFuContainer c in content.GetComponentsInChildren<PiFuContainer>())
            names.Add(c.transform.Find("Name").GetComponent<Text>().text + (c.transform.Find("Flag").gameObject.activeSelf ? "+" : ""));
        return names;
    }

    [Fact]
    public void SkinPanelListsTheTabsSkinsInTableOrderAndItsRedDotFollowsEvolution()
    {
        GameObject go = Open("PiFuPanel");
        Transform content = go.transform.Find("Scroll View/Viewport/Content");
        GameObject redDot = go.transform.Find("title/tg3/FocusTag").gameObject;

        go.GetComponent<PiFuPanel>().SetEnable(true);
        StandIn.RunFrame();
        // Owned skins (+) and unowned plain ones by sortid; evolved, time-limited and limited-sale ones stay out.
        Assert.Equal(new[] { "海盗", "骑士+", "小丑+" }, ShownNames(content));
        Assert.Equal(530f, content.GetComponent<RectTransform>().sizeDelta.y);
        Assert.True(redDot.activeSelf); // 骑士 can evolve with the two stones held

        Receive(evolution_s2c.MSGID, new evolution_s2c.Data(204));
        StandIn.RunFrame();
        Assert.False(redDot.activeSelf);

        StandIn.Click(go.transform.Find("title/tg1"));
        Assert.Equal(new[] { "星球" }, ShownNames(content));
    }

    [Fact]
    public void MysteryStoreAsksTheServerAndShowsItsGoodsWithTheNextRefreshHour()
    {
        GameObject go = Open("MysteryStorePanel");
        go.GetComponent<MysteryStorePanel>().SetEnable(true);
        Transform content = go.transform.Find("BackGround/Goods/ScrollView/Viewport/Content");
        Assert.True(StandIn.RunUntil(() => content.childCount == 4, 10));

        Assert.Equal("下一次刷新时间：" + (DateTime.Now.Hour > 21 ? "明日" : "") + "21点整", Text(go, "BackGround/Bottom/Time"));
        Assert.Equal("20", Text(go, "BackGround/Bottom/BtnRefresh/Image/Text"));
        // By shop id; the gold price is red with 30 gold held.
        Assert.Equal("<color=#FFFFFFFF>100</color>", Text(content.GetChild(1).gameObject, "Money/Amount"));
        Assert.Equal("<color=#FF0000FF>50</color>", Text(content.GetChild(2).gameObject, "Money/Amount"));
        Assert.Equal("(2)", Text(content.GetChild(3).gameObject, "Money/HaveMoneyAmount"));
        Assert.Equal("喇叭", Text(content.GetChild(1).gameObject, "UIItem/Name"));
    }

    [Fact]
    public void BuyingAGoodWithTooLittleGoldOpensTheChargePromptAndWithEnoughMoneyConfirmsThenMarksItBought()
    {
        GameObject go = Open("MysteryStorePanel");
        go.GetComponent<MysteryStorePanel>().SetEnable(true);
        Transform content = go.transform.Find("BackGround/Goods/ScrollView/Viewport/Content");
        StandIn.RunUntil(() => content.childCount == 4, 10);

        StandIn.Click(content.GetChild(2).Find("BtnBuy"));
        Assert.True(go.transform.Find("BackGround/ChargePanel").gameObject.activeSelf);
        StandIn.Click(go.transform.Find("BackGround/ChargePanel/BtnCharge"));
        Assert.True(BuyGoldPanel.Instance().gameObject.activeSelf);
        Assert.False(go.activeSelf);

        go.GetComponent<MysteryStorePanel>().SetEnable(true);
        StandIn.RunFrames(2);
        Transform good = content.GetChild(1);
        StandIn.Click(good.Find("BtnBuy"));
        Assert.Equal("你确定花费  100", Text(go, "BackGround/BuySurePanel/BuyInfo"));
        StandIn.Click(go.transform.Find("BackGround/BuySurePanel/BtnConfirm"));
        Assert.True(StandIn.RunUntil(() => Text(good.gameObject, "BtnBuy/Text") == "已购买", 10));
        Assert.False(good.Find("BtnBuy").GetComponent<Button>().interactable);
        Assert.Equal(400, AccountInfoMgr.Instance().Money);
        Assert.Equal(5, ItemsMgr.Instance().GetItemCount(401));
    }

    [Fact]
    public void RedPacketPanelShowsTheBalanceAndExchangesAndRunsTheNewsTicker()
    {
        AccountInfoMgr.Instance().m_attr.nHongBao = 12;
        AccountInfoMgr.Instance().m_attr.nExchangeTimes = 1;
        GameObject go = Open("MyHongBaoPanel");
        go.GetComponent<MyHongBaoPanel>().SetEnable(true);

        Assert.Equal("12", Text(go, "one/HongBaoBi"));
        Assert.Equal("1/3", Text(go, "one/LeftTimes"));
        Assert.Equal("20元", go.transform.Find("one/Scroll View/Viewport/Content").GetChild(4).Find("Text").GetComponent<Text>().text);
        Assert.True(StandIn.RunUntil(() => Text(go, "Roll/Viewport/Img3/content") != "", 200));
        Assert.Equal("<color=white>阿花</color> <color=#ff5f5f>兑换了10元</color>", Text(go, "Roll/Viewport/Img2/content"));

        StandIn.Click(go.transform.Find("one/ButtonLog"));
        Assert.True(StandIn.RunUntil(() => Text(FireChangeRecordPanel.Instance().gameObject, "Records") == "HB0001  5元\nHB0002  10元\n", 10));
    }

    [Fact]
    public void DailyTopUpGiftShowsProgressOffersTheRewardOnlyWhenReachedAndMarksItTaken()
    {
        GameObject go = Open("TTGoodGiftPanel");
        go.GetComponent<TTGoodGiftPanel>().SetEnable(true);
        Assert.True(StandIn.RunUntil(() => Text(go, "ChargeReward/Text") != "", 10));
        Assert.Equal("( 0 / 50 )", Text(go, "ChargeReward/Text"));
        Assert.True(go.transform.Find("ButtonCharge").gameObject.activeSelf);
        Assert.False(go.transform.Find("ButtonGet").gameObject.activeSelf);
        Assert.Equal("进化石", Text(go, "ChargeReward/Rewards/UIItem1/Name"));
        StandIn.Click(go.transform.Find("ButtonCharge"));
        Assert.True(BuyGoldPanel.Instance().gameObject.activeSelf);

        // Reached only by a real payment, which the server stand-in never reports.
        Receive(dday_charge_s2c.MSGID, new dday_charge_s2c.Data(60, 50, 0, new List<itemdata>(), 50));
        Assert.Equal("领 取", Text(go, "ButtonGet/Text"));
        Assert.True(TTGoodGiftMgr.Instance().HaveRewardCanGet());
        StandIn.Click(go.transform.Find("ButtonGet"));
        StandIn.RunFrames(3);
        Assert.Equal("领 取", Text(go, "ButtonGet/Text")); // the server has no payment: nothing given

        Receive(dday_reward_s2c.MSGID, new dday_reward_s2c.Data(1));
        Assert.Equal("已领取", Text(go, "ButtonGet/Text"));
        Assert.False(go.transform.Find("ButtonGet").GetComponent<Button>().interactable);
        Assert.False(TTGoodGiftMgr.Instance().HaveRewardCanGet());
    }

    [Fact]
    public void ActivityNodeCanBeClaimedOnlyWhenItsPointsAreReached()
    {
        GameObject panel = Open("ActiveRewardPanel");
        panel.SetActive(false);
        DailyMissonMgr.Instance().SetMissions(new List<qdata> { new qdata(1, new List<int> { 1, 1 }, 1), new qdata(2, new List<int> { 0, 1 }, 0) });
        GameObject small = Open("ProgressNode"), big = Open("ProgressNode");
        small.GetComponent<ProgressNode>().SetData(0);
        big.GetComponent<ProgressNode>().SetData(1);
        small.GetComponent<ProgressNode>().RefreshState();
        big.GetComponent<ProgressNode>().RefreshState();
        Assert.True(small.transform.Find("Flag").gameObject.activeSelf);
        Assert.False(big.transform.Find("Flag").gameObject.activeSelf);

        StandIn.Click(big.transform.Find("Button"));
        Assert.Equal("未达成", Text(panel, "bg/Button/Text"));
        Assert.Equal("20", Text(panel, "bg/LabelNum"));
        StandIn.Click(panel.transform.Find("bg/Button"));
        Assert.True(panel.activeSelf);

        StandIn.Click(small.transform.Find("Button"));
        Assert.Equal("可领取", Text(panel, "bg/Button/Text"));
        StandIn.Click(panel.transform.Find("bg/Button"));
        Assert.False(panel.activeSelf);
        Protoactive_reward reward = Singleton<ProtoManager>.instance.ProtoActRewardTable.get(1);
        Assert.True(StandIn.RunUntil(() => DailyMissonMgr.Instance().GetRewardState(reward) == eActiveItemState.eActiveItemState_already, 10));
    }

    [Fact]
    public void EventManagersAnswerFromTheServersDataAndTime()
    {
        Assert.True(FeastChargeMgr.Instance().IsActiveInTime());
        Assert.False(FeastChargeMgr.Instance().NeedNotice());
        Assert.Equal(eActiveItemState.eActiveItemState_not, FeastChargeMgr.Instance().GetRewardState(1));
        Assert.True(FeastCostMgr.Instance().NeedNotice());
        Assert.Equal(new[] { eActiveItemState.eActiveItemState_already, eActiveItemState.eActiveItemState_can, eActiveItemState.eActiveItemState_not },
            new[] { FeastCostMgr.Instance().GetRewardState(1), FeastCostMgr.Instance().GetRewardState(2), FeastCostMgr.Instance().GetRewardState(3) });
        Assert.False(FeastLotteryMgr.Instance().IsActiveInTime()); // opens in an hour
        Assert.False(FeastLotteryMgr.Instance().NeedNotice());
        Assert.Equal("消耗:20钻+1个券", FeastLotteryMgr.Instance().GetCostString());

        FireHallMgr.Instance().RequestFireData();
        Assert.True(StandIn.RunUntil(() => FireHallMgr.Instance().GetData(1) != null, 10));
        Assert.Null(FireHallMgr.Instance().GetData(20)); // red-packet mode is dropped
        Assert.Equal(1u, FireHallMgr.Instance().CheckSurvial());
        Assert.Equal(2u, FireHallMgr.Instance().CheckFireHall());
        Assert.True(FireHallMgr.Instance().CheckActiveFire());

        SeasonMatchMgr.Instance().RefreshSeasonData();
        Assert.Equal("上赛季：5段3星  排名88\n本赛季：4段0星", Text(SeasonSettlementPanel.Instance().gameObject, "Info"));

        Assert.True(SevenLandMgr.Instance().IsActiveTime());
        Assert.Equal(new[] { eSevenLandState.eSevenLandState_already, eSevenLandState.eSevenLandState_pass, eSevenLandState.eSevenLandState_can, eSevenLandState.eSevenLandState_not },
            new[] { SevenLandMgr.Instance().GetLandState(1), SevenLandMgr.Instance().GetLandState(2), SevenLandMgr.Instance().GetLandState(3), SevenLandMgr.Instance().GetLandState(4) });
        Assert.True(SevenLandMgr.Instance().HaveRewardCanGet());
        Receive(sevenland_reward_s2c.MSGID, new sevenland_reward_s2c.Data(2, 1));
        Receive(sevenland_reward_s2c.MSGID, new sevenland_reward_s2c.Data(3, 1));
        Assert.False(SevenLandMgr.Instance().HaveRewardCanGet());
    }
}
