/*
 * Links the shop and activity screens to the server. Each public method builds a c2s message Data,
 * serializes it with ToBytes and sends it over HTTP through NetworkManager, while InitShopMsg ties
 * each s2c message id to an On handler. Each handler casts its untyped payload to that message's
 * Data class. It then copies the fields into a manager singleton, such as MysteryStoreMgr,
 * TTGoodGiftMgr, FireHallMgr, SevenLandMgr or the feast managers, or straight into AccountInfoMgr
 * and ItemsMgr. The handlers keep no state here, so whatever a message carries lives on only in
 * those managers.
 */
using System;
using System.Collections.Generic;
using msg_class;

/// <summary>
/// ServerMsgMgr's shops and activities: the mystery shop, red packets, the daily top-up gift, the
/// activity rewards and the event data that feeds their managers.
/// </summary>
public partial class ServerMsgMgr
{
    /// <summary>
    /// Each handler casts its payload to the Data class of the id it is paired with here, so
    /// pairing an id with another message's handler makes that cast throw InvalidCastException.
    /// </summary>
    private void InitShopMsg()
    {
        RegisterMsg(secret_shop_s2c.MSGID, OnSecretShop);
        RegisterMsg(secret_shop_buy_s2c.MSGID, OnSecretShopBuy);
        RegisterMsg(item_change_s2c.MSGID, OnItemChange);
        RegisterMsg(exchange_hongbao_news_s2c.MSGID, OnExchangeHongBaoNews);
        RegisterMsg(dday_charge_s2c.MSGID, OnDDayCharge);
        RegisterMsg(dday_reward_s2c.MSGID, OnDDayReward);
        RegisterMsg(get_quest_reward_s2c.MSGID, OnGetQuestReward);
        RegisterMsg(money_war_time_s2c.MSGID, OnMoneyWarTime);
        RegisterMsg(exchange_log_s2c.MSGID, OnExchangeLog);
        RegisterMsg(sevenland_s2c.MSGID, OnSevenLand);
        RegisterMsg(sevenland_reward_s2c.MSGID, OnSevenLandReward);
        RegisterMsg(feast_charge_s2c.MSGID, OnFeastCharge);
        RegisterMsg(feast_cost_s2c.MSGID, OnFeastCost);
        RegisterMsg(feast_lottery_s2c.MSGID, OnFeastLottery);
        RegisterMsg(season_match_s2c.MSGID, OnSeasonMatch);
        RegisterMsg(daysign_s2c.MSGID, OnDaySign);
        RegisterMsg(evolution_s2c.MSGID, OnEvolution);
        RegisterMsg(equip_emoji_s2c.MSGID, OnEquipEmoji);
        RegisterMsg(quest_list_s2c.MSGID, OnQuestList);
        RegisterMsg(feast_lottery_try_s2c.MSGID, OnFeastLotteryTry);
        RegisterMsg(feast_reward_s2c.MSGID, OnFeastReward);
    }

    // Requests go through the scene's NetworkManager of the moment.
    public void SecretShop()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(secret_shop_c2s.MSGID, new secret_shop_c2s.Data().ToBytes());
    }

    public void RefreshShop()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(refresh_shop_c2s.MSGID, new refresh_shop_c2s.Data().ToBytes());
    }

    /// <summary>
    /// The shopid in the reply is what OnSecretShopBuy hands to MysteryStoreMgr.OnBuy.
    /// </summary>
    public void SecretShopBuy(UInt16 shopId)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(secret_shop_buy_c2s.MSGID, new secret_shop_buy_c2s.Data(shopId).ToBytes());
    }

    public void ExchangeHongBaoNews(uint uNewID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(exchange_hongbao_news_c2s.MSGID, new exchange_hongbao_news_c2s.Data(uNewID).ToBytes());
    }

    public void DDayCharge()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(dday_charge_c2s.MSGID, new dday_charge_c2s.Data().ToBytes());
    }

    public void DDayReward()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(dday_reward_c2s.MSGID, new dday_reward_c2s.Data().ToBytes());
    }

    /// <summary>
    /// The id in the reply reaches DailyMissonMgr.OnGetReward through OnGetQuestReward.
    /// </summary>
    public void RequestGetquestreward(int nID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(get_quest_reward_c2s.MSGID, new get_quest_reward_c2s.Data(nID).ToBytes());
    }

    public void MoneyWarTime()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(money_war_time_c2s.MSGID, new money_war_time_c2s.Data().ToBytes());
    }

    public void RequestExchangeLog()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(exchange_log_c2s.MSGID, new exchange_log_c2s.Data().ToBytes());
    }

    public void FeastLotteryTry()
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(feast_lottery_try_c2s.MSGID, new feast_lottery_try_c2s.Data().ToBytes());
    }

    // nType 0 the top-up feast, 1 the contribution feast.
    public void FeastReward(ushort nType, int nID)
    {
        LuaFramework.NetworkManager.Instance().SendHttpMsg(feast_reward_c2s.MSGID, new feast_reward_c2s.Data(nType, nID).ToBytes());
    }

    public void SevenLandReward(short nID)
    {
        // SevenLandPanel.OnClickDay calls this with the clicked row's day once its gold check
        // passes, and the day's new state comes back through OnSevenLandReward.
        LuaFramework.NetworkManager.Instance().SendHttpMsg(sevenland_reward_c2s.MSGID, new sevenland_reward_c2s.Data(nID).ToBytes());
    }

    void OnSecretShop(object data)
    {
        secret_shop_s2c.Data msg = (secret_shop_s2c.Data)data;
        // A new MysteryGoods is built for each message and carries the whole shop state at once
        // (items, next refresh time, the handrefreshmoney value and the bought ids) instead of
        // patching the previous one.
        MysteryGoods goods = new MysteryGoods();
        goods.ShopItems = msg.items;
        goods.NextRefreshTime = msg.nextrefreshtime;
        goods.HandRefreshMoneyAmount = msg.handrefreshmoney;
        goods.BuyShopIds = msg.buyshopids;
        MysteryStoreMgr.Instance().OnMysteryGoods(goods);
    }

    void OnSecretShopBuy(object data)
    {
        MysteryStoreMgr.Instance().OnBuy(((secret_shop_buy_s2c.Data)data).shopid);
    }

    /// <summary>
    /// Ids 1 to 3 are the money, gold and tokens; a skin whose count falls to 0 is gone.
    /// </summary>
    void OnItemChange(object data)
    {
        // Each num is an absolute count that is assigned, not added: protoid 2 with num 500 sets
        // Gold to 500 whatever it held before.
        foreach (itemdata item in ((item_change_s2c.Data)data).items)
        {
            int nID = (int)item.protoid;
            switch (nID)
            {
                case 1:
                    AccountInfoMgr.Instance().Money = (int)item.num;
                    break;
                case 2:
                    AccountInfoMgr.Instance().Gold = (int)item.num;
                    break;
                case 3:
                    AccountInfoMgr.Instance().Token = (int)item.num;
                    break;
                default:
                    // This is read before SetItemCount overwrites the count, so bHadSkin describes
                    // the account as it was before this message.
                    bool bHadSkin = AccountInfoMgr.Instance().IsHasSkin(nID);
                    ItemsMgr.Instance().SetItemCount(nID, (int)item.num);
                    // The delete event fires only when all four checks hold: the skin was owned,
                    // its count is now 0, the id is in the skin proto table and a listener is
                    // attached. For example, an owned skin 2005 that the table lists, arriving
                    // with num 0, calls m_eventDelSkin(2005), while an unowned id or a count above
                    // 0 fires nothing.
                    if (bHadSkin && item.num == 0 && Singleton<ProtoManager>.instance.ProtoskinMgrTable.get(nID) != null
                        && AccountInfoMgr.Instance().m_eventDelSkin != null)
                    {
                        AccountInfoMgr.Instance().m_eventDelSkin((ushort)nID);
                    }
                    break;
            }
        }
    }

    void OnExchangeHongBaoNews(object data)
    {
        // A new list is built on every message and replaces the manager's list through
        // SetHBNewsList; an empty news array yields an empty list.
        List<ExchangeHongBaoNew> list = new List<ExchangeHongBaoNew>();
        foreach (hongbaonew hb in ((exchange_hongbao_news_s2c.Data)data).news)
        {
            ExchangeHongBaoNew news = new ExchangeHongBaoNew();
            news.roleName = hb.rolename;
            news.exchangermb = hb.exchangermb;
            list.Add(news);
        }
        ExchangeHongBaoNewMgr.Instance().SetHBNewsList(list);
    }

    void OnDDayCharge(object data)
    {
        dday_charge_s2c.Data msg = (dday_charge_s2c.Data)data;
        DDayChargeData charge = new DDayChargeData();
        // lefttime goes into TimeSpan exactly as received, with no conversion.
        charge.TimeSpan = msg.lefttime;
        charge.DayChargeGold = msg.daychargegold;
        charge.IsReward = msg.isreward;
        charge.listItems = msg.items;
        charge.ProtoDayChargeGold = msg.protodaychargegold;
        TTGoodGiftMgr.Instance().GetChargeData(charge);
    }

    void OnDDayReward(object data)
    {
        TTGoodGiftMgr.Instance().GetDDayReward(((dday_reward_s2c.Data)data).isreward);
    }

    void OnGetQuestReward(object data)
    {
        DailyMissonMgr.Instance().OnGetReward(((get_quest_reward_s2c.Data)data).id);
    }

    void OnMoneyWarTime(object data)
    {
        // Reset runs first so that this message's times replace the stored ones instead of being
        // appended to them.
        FireHallMgr.Instance().Reset();
        foreach (firetime ft in ((money_war_time_s2c.Data)data).times)
        {
            FireActivety fa = new FireActivety();
            fa.uID = ft.id;
            fa.uStartTime = ft.starttime;
            fa.uEndTime = ft.endtime;
            fa.uModel = ft.model;
            // Any nonzero active value counts as active, and 0 counts as inactive.
            fa.bActive = ft.active != 0;
            FireHallMgr.Instance().AddData(fa);
        }
    }

    void OnExchangeLog(object data)
    {
        // The whole log list is rebuilt for each message and handed to FireHallMgr in one call.
        List<FireChangeRecord> list = new List<FireChangeRecord>();
        foreach (exchangelog log in ((exchange_log_s2c.Data)data).logs)
        {
            FireChangeRecord fr = new FireChangeRecord();
            fr.dMoney = log.money;
            fr.strChangeCode = log.code;
            list.Add(fr);
        }
        FireHallMgr.Instance().GetFireChangeData(list);
    }

    void OnSevenLand(object data)
    {
        sevenland_s2c.Data msg = (sevenland_s2c.Data)data;
        // ResignMoney is the gold price that SevenLandPanel.OnClickDay compares against before it
        // lets a passed day be made up.
        SevenLandMgr.Instance().ResignMoney = msg.resignmoney;
        SevenLandMgr.Instance().SetData(msg.starttime, msg.endtime, msg.rewards);
    }

    void OnSevenLandReward(object data)
    {
        sevenland_reward_s2c.Data msg = (sevenland_reward_s2c.Data)data;
        // Only the one day named by id gets its new state; the rest of the activity is not
        // reloaded.
        SevenLandMgr.Instance().RefreshData(msg.id, msg.state);
    }

    void OnFeastCharge(object data)
    {
        feast_charge_s2c.Data msg = (feast_charge_s2c.Data)data;
        FeastChargeMgr.Instance().InitData(msg.starttime, msg.endtime, msg.chargegold, msg.haved, msg.rewards);
    }

    void OnFeastCost(object data)
    {
        feast_cost_s2c.Data msg = (feast_cost_s2c.Data)data;
        FeastCostMgr.Instance().InitData(msg.starttime, msg.endtime, msg.contribution, msg.haved, msg.rewards);
    }

    void OnFeastLottery(object data)
    {
        feast_lottery_s2c.Data msg = (feast_lottery_s2c.Data)data;
        FeastLotteryMgr.Instance().InitData(msg.starttime, msg.endtime, msg.taken, msg.lottery);
    }

    void OnSeasonMatch(object data)
    {
        season_match_s2c.Data msg = (season_match_s2c.Data)data;
        // The history and current grade and star, the history rank and the list are copied into
        // one SeasonMatchData and saved together.
        SeasonMatchData smd = new SeasonMatchData();
        smd.hisgrade = msg.hisgrade;
        smd.hisstar = msg.hisstar;
        smd.nowgrade = msg.nowgrade;
        smd.nowstar = msg.nowstar;
        smd.hisrankno = msg.hisrankno;
        smd.list = msg.list;
        SeasonMatchMgr.Instance().SaveData(smd);
    }

    void OnQuestList(object data)
    {
        quest_list_s2c.Data msg = (quest_list_s2c.Data)data;
        DailyMissonMgr.Instance().SetMissions(msg.quests, msg.rewards);
    }

    void OnFeastLotteryTry(object data)
    {
        feast_lottery_try_s2c.Data msg = (feast_lottery_try_s2c.Data)data;
        // The taken value reaches FeastLotteryMgr before the draw result and the selected item are
        // delivered.
        FeastLotteryMgr.Instance().TakenChanged(msg.taken);
        FeastLotteryMgr.Instance().OnTryLotteryResult(msg.lottery, msg.selectitem);
    }

    void OnFeastReward(object data)
    {
        feast_reward_s2c.Data msg = (feast_reward_s2c.Data)data;
        // Type 0 marks the reward in FeastChargeMgr and any other value marks it in FeastCostMgr,
        // matching FeastReward's nType; for example, type 1 with id 3 calls
        // FeastCostMgr.HaveGetReward(3).
        if (msg.type == 0)
        {
            FeastChargeMgr.Instance().HaveGetReward(msg.id);
        }
        else
        {
            FeastCostMgr.Instance().HaveGetReward(msg.id);
        }
    }

    void OnDaySign(object data)
    {
        // The day-sign value from the message replaces the account's previous one.
        AccountInfoMgr.Instance().DaySign = ((daysign_s2c.Data)data).daysign;
    }

    // The evolved skin is the account's now.
    void OnEvolution(object data)
    {
        // The evolved skin's count is set to 1, whatever it held before.
        ItemsMgr.Instance().SetItemCount(((evolution_s2c.Data)data).evolutiontid, 1);
    }

    void OnEquipEmoji(object data)
    {
        // The emoji id list from the message replaces the account's list as a whole.
        AccountInfoMgr.Instance().m_listEquipEmoji = ((equip_emoji_s2c.Data)data).emojiids;
    }
}
