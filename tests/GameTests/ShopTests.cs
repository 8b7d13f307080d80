using System;
using System.Collections.Generic;
using GameServer;
using LuaFramework;
using msg_class;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shops, activities and teams as the player reaches them: the scene of the Stage, a guest login to
// the hall and the hall's buttons, against the hall server stand-in.
public class ShopTests : IDisposable
{
    /// <summary>
    /// A new server for each test instance, so accounts, items and team state start the same in
    /// every test.
    /// </summary>
    HallServer m_server = new HallServer();

    public ShopTests()
    {
        Fresh.Start();
        // A unique prefs file per test keeps saved settings from one test out of another. Dispose
        // deletes it.
        StandIn.PrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        m_server.Start();
        AppConst.HttpUrl = m_server.Url;
        Stage.Build();
        StandIn.RunFrames(3);
        Click("LoginPanel", "ButtonGuest");
        Click("GuidePanel", "ButtonClose");
        // Money reaching 500 is the sign the login reply has arrived. The result is not asserted:
        // a login that never completes fails in the test that follows.
        StandIn.RunUntil(() => AccountInfoMgr.Instance().Money == 500, 100);
    }

    public void Dispose()
    {
        m_server.Stop();
        System.IO.File.Delete(StandIn.PrefsPath);
        StandIn.Reset();
    }

    static void Click(string panel, string path)
    {
        // StandIn.Click reports whether the click landed. Asserting it makes a missing or blocked
        // button fail here rather than in a later check. The five frames let the panel react.
        Assert.True(StandIn.Click(GameObject.Find(panel).transform.Find(path)));
        StandIn.RunFrames(5);
    }

    static void Click(Transform tf)
    {
        Assert.True(StandIn.Click(tf));
        StandIn.RunFrames(5);
    }

    static string Text(Component root, string path)
    {
        // Transform.Find returns null for a wrong path, so this throws rather than returning a
        // wrong text.
        return root.transform.Find(path).GetComponent<Text>().text;
    }

    static bool Active(Component root, string path)
    {
        // activeSelf is the object's own flag, so this is true even when a parent is hidden.
        return root.transform.Find(path).gameObject.activeSelf;
    }

    static List<string> ShownNames(Transform content)
    {
        var names = new List<string>();
        // Each container's Name, with a "+" when its Flag child is active, in the hierarchy's
        // depth-first order, so the list follows the order on screen.
        foreach (PiFuContainer c in content.GetComponentsInChildren<PiFuContainer>())
            names.Add(c.transform.Find("Name").GetComponent<Text>().text + (c.transform.Find("Flag").gameObject.activeSelf ? "+" : ""));
        return names;
    }

    [Fact]
    public void TheWardrobeListsTheTablesSkinsAndASkinOpensThePreviewOfItsVestments()
    {
        Click("MainPanel", "ButtonShengYi");
        // Owned skins (+) and unowned plain ones by sortid, and the mall's time-limited one; evolved
        // and time-limited skins stay out.
        Assert.Equal(new[] { "海盗", "骑士+", "小丑+", "节日限定" }, ShownNames(PiFuPanel.Instance().transform.Find("Scroll View/Viewport/Content")));
        // The shop button's limit tag lights some frames after login, so this waits up to 100
        // frames.
        Assert.True(StandIn.RunUntil(() => Active(MainPanel.Instance(), "ButtonShop/LimitBuyTag"), 100));

        // With several "(Clone)" siblings the path reaches the first, 海盗 in the list above.
        Click("ShengYiPanel", "PiFuPanel/Scroll View/Viewport/Content/PiFuContainer(Clone)");
        Assert.Equal("海盗", Text(ChildPifuPanel.Instance(), "Name"));
        Click("ChildPifuPanel", "ButtonShow");
        Assert.Equal("战甲", Text(VestmentShowPanel.Instance(), "Name"));
        // Only the first two of the three page dots are active for this skin's vestments.
        Assert.Equal(new[] { true, true, false }, new[] { Active(VestmentShowPanel.Instance(), "PagNum/Dot0"), Active(VestmentShowPanel.Instance(), "PagNum/Dot1"), Active(VestmentShowPanel.Instance(), "PagNum/Dot2") });
    }

    [Fact]
    public void ThePreviewPagesOnFromItsPageAPressStopsItsEasingAndMoreVestmentsThanDotsAreShown()
    {
        Click("MainPanel", "ButtonShengYi");
        // Child 1 is 骑士, the second entry in the wardrobe order checked in the test above.
        Click(PiFuPanel.Instance().transform.Find("Scroll View/Viewport/Content").GetChild(1)); // 骑士: 3 vestments
        Click("ChildPifuPanel", "ButtonShow");
        VestmentShowPanel panel = VestmentShowPanel.Instance();
        GameObject scroll = panel.transform.Find("ScrollCamera/Scroll").gameObject;
        // Starting at step 1, a leftward drag pages forward. Name stays hidden while the scroll
        // moves and returns once it settles, on 雷衣.
        scroll.GetComponent<UIHorScroll>().ResetStep(1);
        StandIn.Drag(scroll, new Vector2(-2900f, 0f));
        Assert.True(StandIn.RunUntil(() => Active(panel, "Name"), 60));
        Assert.Equal("雷衣", Text(panel, "Name"));

        StandIn.Drag(scroll, new Vector2(2900f, 0f)); // back to page 1, eased for a second
        StandIn.RunFrames(25);
        // 25 frames is shorter than the second of easing back to page 1. A press then stops the
        // easing and pages on from where it is, so Name is hidden at once and the scroll settles
        // on page 0.
        StandIn.Drag(scroll, new Vector2(3000f, 0f)); // pressed before that ends: on to page 0
        Assert.False(Active(panel, "Name"));
        Assert.True(StandIn.RunUntil(() => Active(panel, "Name"), 60));
        Assert.Equal("战甲", Text(panel, "Name"));

        // Four vestments give four pages in Content while there are three dots, and the shown name
        // is 战甲 again.
        panel.SetVestmentShow(new List<int> { 1, 2, 3, 4 });
        StandIn.RunFrames(2);
        Assert.Equal(4, panel.transform.Find("ScrollCamera/Scroll/Content").childCount);
        Assert.Equal("战甲", Text(panel, "Name"));
    }

    [Fact]
    public void ARewardSlotEmptiedShowsItsItemAgain()
    {
        Click("MainPanel", "ButtonExtend3");
        Click(DalyActivityPanel.Instance().GetComponentsInChildren<ProgressNode>()[0].transform.Find("Button"));
        UIItem item = ActiveRewardPanel.Instance().transform.Find("bg/AreaShow/UIItem0").GetComponent<UIItem>();
        // Setting null empties the slot. Filling it again with item 401 must show the name once
        // more.
        item.SetItemData(1, null);
        item.SetItemData(1, ItemsMgr.Instance().GetItemData(401));
        Assert.Equal("喇叭", Text(item, "Name"));
    }

    [Fact]
    public void TheDailyActivityListsTheMissionsAndBoxesAndOnlyADueBoxIsGiven()
    {
        Click("MainPanel", "ButtonExtend3");
        DalyActivityPanel panel = DalyActivityPanel.Instance();
        Assert.Equal(3, panel.GetComponentsInChildren<MissionItem>().Length);
        Assert.Equal("20", Text(panel, "ActiveValue"));
        ProgressNode[] nodes = panel.GetComponentsInChildren<ProgressNode>();
        Assert.Equal(new[] { true, false }, new[] { Active(nodes[0], "Flag"), Active(nodes[1], "Flag") });

        // The reward panel's button text tells the box state: 未达成 for the box not reached and 可领取
        // for the due one. Claiming gives one item 401 and clears that box's Flag.
        Click(nodes[1].transform.Find("Button"));
        Assert.Equal("未达成", Text(ActiveRewardPanel.Instance(), "bg/Button/Text"));
        Click(nodes[0].transform.Find("Button"));
        Assert.Equal("可领取", Text(ActiveRewardPanel.Instance(), "bg/Button/Text"));
        Click("ActiveRewardPanel", "bg/Button");
        Assert.True(StandIn.RunUntil(() => ItemsMgr.Instance().GetItemCount(401) == 1, 100));
        Assert.False(Active(nodes[0], "Flag"));

        // The server holds 20 points: the 50-point box is refused even when asked for.
        ServerMsgMgr.Instance().RequestGetquestreward(2);
        // The request goes to the server without the panel. After 30 frames the box is still not
        // due and no second 401 was given.
        StandIn.RunFrames(30);
        Assert.Equal(eActiveItemState.eActiveItemState_not, DailyMissonMgr.Instance().GetRewardState(Singleton<ProtoManager>.instance.ProtoActRewardTable.get(2)));
        Assert.Equal(1, ItemsMgr.Instance().GetItemCount(401));
    }

    [Fact]
    public void AMissionOpensTheRedPacketsWhoseNewsRunAndWhoseLogListsTheExchangesUntilClosed()
    {
        Click("MainPanel", "ButtonExtend3");
        // The first mission's button closes the daily panel and opens the red-packet panel.
        Click(DalyActivityPanel.Instance().GetComponentsInChildren<MissionItem>()[0].transform.Find("Button"));
        Assert.False(DalyActivityPanel.Instance().gameObject.activeSelf);
        MyHongBaoPanel go = MyHongBaoPanel.Instance();
        Assert.True(go.gameObject.activeSelf);
        Assert.Equal("12", Text(go, "one/HongBaoBi"));
        Assert.Equal("1/3", Text(go, "one/LeftTimes"));
        Assert.Equal("20元", go.transform.Find("one/Scroll View/Viewport/Content").GetChild(4).Find("Text").GetComponent<Text>().text);
        // The news roll fills its slots over time. Once the third is filled, the second holds a
        // rich-text line built from a name and an amount.
        Assert.True(StandIn.RunUntil(() => Text(go, "Roll/Viewport/Img3/content") != "", 200));
        Assert.Equal("<color=white>阿花</color> <color=#ff5f5f>兑换了10元</color>", Text(go, "Roll/Viewport/Img2/content"));

        Click("MyHongBaoPanel", "one/ButtonLog");
        // The log is filled from a server reply: one line per exchange, id and amount separated by
        // two spaces and ending in a newline.
        Assert.True(StandIn.RunUntil(() => Text(FireChangeRecordPanel.Instance(), "Records") == "HB0001  5元\nHB0002  10元\n", 100));
        Click("FireChangeRecordPanel", "ButtonClose");
        Assert.False(FireChangeRecordPanel.Instance().gameObject.activeSelf);
    }

    [Fact]
    public void TheHallAsksForTheTimedModesSoTheirButtonsShowTheirTimes()
    {
        // The count of 2 is reached with no click, so the hall asks for the timed modes on its own
        // after login.
        Assert.True(StandIn.RunUntil(() => FireHallMgr.Instance().CheckFireHall() == 2, 100));
        Click("MainPanel", "one/ButtonFireHall");
        FireActivety fire = FireHallMgr.Instance().GetData(1);
        // The time line is the start and end of activity 1 through GetDateTime, joined by " - "
        // and ending in a newline.
        Assert.Equal(GameDefine.GetDateTime(fire.uStartTime) + " - " + GameDefine.GetDateTime(fire.uEndTime) + "\n", Text(FireHallPanel.Instance(), "Time"));
        Click("MainPanel", "one/ButtonSurvivalMode");
        // The survival-mode button replaces the text rather than appending to it: exactly one
        // non-empty line remains.
        Assert.Single(Text(FireHallPanel.Instance(), "Time").Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void AFeastDrawShowsItsPrizeForGoldAndATokenAndFeastAndSevenDayClaimsNeedToBeDue()
    {
        Click("MainPanel", "ButtonCharmActivity");
        FeastActivityPanel feast = FeastActivityPanel.Instance();
        Click("FeastActivityPanel", "Lottery/ButtonDraw");
        // The prize is random between the two items. From the 30 gold held at login one draw
        // leaves 10 gold and the tokens at 4.
        Assert.True(StandIn.RunUntil(() => Text(feast, "Lottery/Prize") != "", 100));
        Assert.Contains(Text(feast, "Lottery/Prize"), new[] { "喇叭 x1", "进化石 x1" });
        Assert.Equal(new[] { 10, 4 }, new[] { AccountInfoMgr.Instance().Gold, AccountInfoMgr.Instance().Token });
        // With 10 gold a second draw is refused and the token count does not move.
        Click("FeastActivityPanel", "Lottery/ButtonDraw"); // 10 gold left: refused
        StandIn.RunFrames(30);
        Assert.Equal(4, AccountInfoMgr.Instance().Token);

        // The third cost row's reward is claimable because the contribution is past its target,
        // and its state becomes already-taken.
        Click(feast.transform.Find("Cost").GetChild(2).Find("Button")); // contribution 120 of 100
        Assert.True(StandIn.RunUntil(() => FeastCostMgr.Instance().GetRewardState(2) == eActiveItemState.eActiveItemState_already, 100));
        Click("FeastActivityPanel", "ButtonClose");

        Click("MainPanel", "ButtonSevenLand");
        Transform days = SevenLandPanel.Instance().transform.Find("Days");
        Click(days.GetChild(3).Find("Button")); // today
        Assert.True(StandIn.RunUntil(() => Text(days.GetChild(3), "Button/Text") == "已领取", 100));
    }

    [Fact]
    public void AMissedSevenDayIsMadeUpForItsPriceInGoldAndRefusedWithATipWhenTheGoldIsShort()
    {
        Click("MainPanel", "ButtonSevenLand");
        Transform days = SevenLandPanel.Instance().transform.Find("Days");
        Click(days.GetChild(2).Find("Button")); // day 2, passed: 20 of the 30 gold
        Assert.True(StandIn.RunUntil(() => Text(days.GetChild(2), "Button/Text") == "已领取", 100));
        // The make-up price for day 2 is 20 gold, so 30 becomes 10.
        Assert.Equal(10, AccountInfoMgr.Instance().Gold);

        // Day 1 with 10 gold: the tip for notice 102 shows at once, before any frames. Asking the
        // server directly is refused too, and the day stays 可补领.
        Click(days.GetChild(1).Find("Button"));
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(102), GameObject.Find("NoticeTip").GetComponent<Text>().text);
        ServerMsgMgr.Instance().SevenLandReward(1); // the server refuses it too
        StandIn.RunFrames(30);
        Assert.Equal("可补领", Text(days.GetChild(1), "Button/Text"));
    }

    // The recruit list's n-th team applied to from its profile.
    static void Apply(int nRow)
    {
        // The recruit panel is created once the hall opens it, so this first waits for it to exist
        // and list all four teams.
        Assert.True(StandIn.RunUntil(() => ZDRecruitPanel.Instance() != null && ZDRecruitPanel.Instance().GetComponentsInChildren<RecruitItem>().Length == 4, 100));
        Click(ZDRecruitPanel.Instance().GetComponentsInChildren<RecruitItem>()[nRow].transform);
        Click("ZDViewRecuitInfoPanel", "bg/ButtonApply");
    }

    [Fact]
    public void AnAccountInATeamIsRefusedASecondApplicationAndTheRosterListsItOnce()
    {
        Click("MainPanel", "ButtonZD");
        // 星辰战队 is team 1001. GetMyID becoming 1001 shows the join went through.
        Apply(0); // 星辰战队, open to all
        Assert.True(StandIn.RunUntil(() => ZDMgr.Instance().GetMyID() == 1001, 100));
        // The second application, from a member, is refused. The roster below then has four rows:
        // the three members the recruit list shows as 3/30 and the account, listed once.
        Click("ZDViewRecuitInfoPanel", "bg/ButtonApply");
        StandIn.RunFrames(30);
        Click("ZDViewRecuitInfoPanel", "ButtonClose");
        Click("ZDYulanPanel", "bg/Group/TgMember");
        Assert.True(StandIn.RunUntil(() => ZDMemberPanel.Instance().GetComponentsInChildren<ZDMemberContainer>().Length > 0, 100));
        Assert.Equal(4, ZDMemberPanel.Instance().GetComponentsInChildren<ZDMemberContainer>().Length);
    }

    [Fact]
    public void ATeamAskingForTheAccountsLevelJoinsIt()
    {
        Click("MainPanel", "ButtonZD");
        Apply(3); // 新手营: 等级达到3级, the account's level (its grade is 2)
        Assert.True(StandIn.RunUntil(() => ZDMgr.Instance().GetMyID() == 1004, 100));
    }

    [Fact]
    public void TheMysteryStoreAndTopUpGiftBadgesLightAtLoginUntilOpened()
    {
        // Both badges light after login without any click. Opening and closing the store is enough
        // to clear its badge, and the charge badge is not checked further.
        Assert.True(StandIn.RunUntil(() => Active(MainPanel.Instance(), "ButtonMysteryStore/FocusTag") && Active(MainPanel.Instance(), "ButtonExtendDDayCharge/FocusTag"), 100));
        Click("MainPanel", "ButtonMysteryStore");
        Click("MysteryStorePanel", "BackGround/ButtonClose");
        Assert.True(StandIn.RunUntil(() => !Active(MainPanel.Instance(), "ButtonMysteryStore/FocusTag"), 100));
    }

    [Fact]
    public void MysteryStoreAsksTheServerAndShowsItsGoodsWithTheNextRefreshHour()
    {
        Click("MainPanel", "ButtonMysteryStore");
        MysteryStorePanel go = MysteryStorePanel.Instance();
        Transform content = go.transform.Find("BackGround/Goods/ScrollView/Viewport/Content");
        // The goods arrive in a server reply, so this waits for the four children.
        Assert.True(StandIn.RunUntil(() => content.childCount == 4, 100));

        // The expectation is built from the local clock. From 22:00 the next 21:00 is tomorrow,
        // while at 21:xx there is no "明日".
        Assert.Equal("下一次刷新时间：" + (DateTime.Now.Hour > 21 ? "明日" : "") + "21点整", Text(go, "BackGround/Bottom/Time"));
        Assert.Equal("20", Text(go, "BackGround/Bottom/BtnRefresh/Image/Text"));
        // By shop id; the gold price is red with 30 gold held.
        Assert.Equal("<color=#FFFFFFFF>100</color>", Text(content.GetChild(1), "Money/Amount"));
        // 50 gold is more than the 30 held, so it is red. The white 100 above is paid from the 500
        // money.
        Assert.Equal("<color=#FF0000FF>50</color>", Text(content.GetChild(2), "Money/Amount"));
        // The bracket shows how many of the good's item are already held.
        Assert.Equal("(2)", Text(content.GetChild(3), "Money/HaveMoneyAmount"));
        Assert.Equal("喇叭", Text(content.GetChild(1), "UIItem/Name"));
    }

    [Fact]
    public void BuyingAGoodWithTooLittleGoldOpensTheChargePromptAndWithEnoughMoneyConfirmsThenMarksItBought()
    {
        Click("MainPanel", "ButtonMysteryStore");
        MysteryStorePanel go = MysteryStorePanel.Instance();
        Transform content = go.transform.Find("BackGround/Goods/ScrollView/Viewport/Content");
        StandIn.RunUntil(() => content.childCount == 4, 100);

        // The 50-gold good cannot be paid with 30 gold, so the charge prompt opens. Its button
        // then swaps the store for BuyGoldPanel.
        Click(content.GetChild(2).Find("BtnBuy"));
        Assert.True(Active(go, "BackGround/ChargePanel"));
        Click("MysteryStorePanel", "BackGround/ChargePanel/BtnCharge");
        Assert.True(BuyGoldPanel.Instance().gameObject.activeSelf);
        Assert.False(go.gameObject.activeSelf);

        Click("MainPanel", "ButtonMysteryStore");
        Transform good = content.GetChild(1);
        Click(good.Find("BtnBuy"));
        // The text holds two spaces before the price.
        Assert.Equal("你确定花费  100", Text(go, "BackGround/BuySurePanel/BuyInfo"));
        Click("MysteryStorePanel", "BackGround/BuySurePanel/BtnConfirm");
        // After the server confirms, the good is marked bought and its button is disabled. Money
        // drops from 500 to 400 and the count of item 401 reaches 5.
        Assert.True(StandIn.RunUntil(() => Text(good, "BtnBuy/Text") == "已购买", 100));
        Assert.False(good.Find("BtnBuy").GetComponent<Button>().interactable);
        Assert.Equal(400, AccountInfoMgr.Instance().Money);
        Assert.Equal(5, ItemsMgr.Instance().GetItemCount(401));
    }

    [Fact]
    public void DailyTopUpGiftShowsProgressOffersTheRewardOnlyWhenReachedAndMarksItTaken()
    {
        Click("MainPanel", "ButtonExtendDDayCharge");
        TTGoodGiftPanel go = TTGoodGiftPanel.Instance();
        Assert.True(StandIn.RunUntil(() => Text(go, "ChargeReward/Text") != "", 100));
        // No payment has been made, so progress reads 0 of 50 and the claim button is hidden.
        Assert.Equal("( 0 / 50 )", Text(go, "ChargeReward/Text"));
        Assert.False(Active(go, "ButtonGet"));
        Assert.Equal("进化石", Text(go, "ChargeReward/Rewards/UIItem1/Name"));
        Click("TTGoodGiftPanel", "ButtonCharge");
        Assert.True(BuyGoldPanel.Instance().gameObject.activeSelf);

        // Reached only by a real payment, which the server stand-in never reports.
        Receive(dday_charge_s2c.MSGID, new dday_charge_s2c.Data(60, 50, 0, new List<itemdata>(), 50));
        // The injected charge data puts progress at 60 of 50, and the claim button appears ready.
        Assert.Equal("领 取", Text(go, "ButtonGet/Text"));
        Click("TTGoodGiftPanel", "ButtonGet");
        StandIn.RunFrames(30);
        Assert.Equal("领 取", Text(go, "ButtonGet/Text")); // the server has no payment: nothing given

        // An injected reward reply for 1 marks the reward taken, disables the button and leaves
        // nothing to claim.
        Receive(dday_reward_s2c.MSGID, new dday_reward_s2c.Data(1));
        Assert.Equal("已领取", Text(go, "ButtonGet/Text"));
        Assert.False(go.transform.Find("ButtonGet").GetComponent<Button>().interactable);
        Assert.False(TTGoodGiftMgr.Instance().HaveRewardCanGet());
    }

    [Fact]
    public void TheSeasonResultShowsOnEnteringTheHall()
    {
        // The settlement panel opens by itself on entering the hall.
        Assert.True(StandIn.RunUntil(() => SeasonSettlementPanel.Instance().gameObject.activeSelf, 100));
        Assert.Equal("上赛季：5段3星  排名88\n本赛季：4段0星", Text(SeasonSettlementPanel.Instance(), "Info"));
    }

    static void Receive(ushort msgId, object data)
    {
        IProtocol protocol;
        // Looks up the handler registered for the id and gives it the data directly, as if the
        // reply had come from the server, with no frames run.
        MessageManager.Instance().GetMsg(msgId, out protocol);
        protocol.Process(data);
    }
}
