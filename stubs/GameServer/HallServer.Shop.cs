// The hall server stand-in's shops and activities: the account's money and items, the mystery shop,
// red-packet news, the daily top-up gift (progress comes only from real payments, which this
// stand-in never reports), activity rewards by the points of the day's missions, timed modes and the
// server time, missions and event data sent on joining the game.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using msg_class;

namespace GameServer
{
    public partial class HallServer
    {
        JsonData m_shopSeed;
        uint m_uNow;
        // The account: ids 1 to 3 are money, gold and tokens, the rest its items.
        Dictionary<int, int> m_dicItems = new Dictionary<int, int>();
        List<ushort> m_listBought = new List<ushort>();
        int m_nDDayCharge;
        ushort m_uDDayReward;
        List<int> m_listQuestReward = new List<int>();
        // The tables of the day's missions and their reward boxes, read once.
        ProtoTable<Protoquest> m_quests = new ProtoTable<Protoquest>("quest");
        ProtoTable<Protoactive_reward> m_questRewards = new ProtoTable<Protoactive_reward>("active_reward");

        void InitShop()
        {
            // A copy of its own: the feast and seven-day claims change it, and the seed is shared by every server.
            m_shopSeed = JsonMapper.ToObject(Seed.Get("shop").ToJson());
            m_uNow = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            m_dicItems[1] = (int)m_shopSeed["money"];
            m_dicItems[2] = (int)m_shopSeed["gold"];
            m_dicItems[3] = (int)m_shopSeed["token"];
            foreach (string key in m_shopSeed["items"].Keys)
            {
                m_dicItems[int.Parse(key)] = (int)m_shopSeed["items"][key];
            }
            m_nDDayCharge = (int)m_shopSeed["ddaycharge"]["chargegold"];

            Handler join = m_handlers[role_join_game_c2s.MSGID];
            On(role_join_game_c2s.MSGID, (request, replies) =>
            {
                join(request, replies);
                OnJoinShop(replies);
            });
            On(secret_shop_c2s.MSGID, (request, replies) => replies.Add(ShopGoods()));
            On(refresh_shop_c2s.MSGID, (request, replies) =>
            {
                int nCost = (int)m_shopSeed["refreshcost"];
                if (m_dicItems[2] >= nCost)
                {
                    m_dicItems[2] -= nCost;
                    m_listBought.Clear();
                    replies.Add(Changes(2));
                }
                replies.Add(ShopGoods());
            });
            On(secret_shop_buy_c2s.MSGID, (request, replies) =>
            {
                ushort uShopID = ((secret_shop_buy_c2s.Data)request).shopid;
                foreach (JsonData good in m_shopSeed["goods"])
                {
                    int nMoneyType = (int)good["moneytype"], nItemID = (int)good["itemid"];
                    if ((int)good["shopid"] != uShopID || m_listBought.Contains(uShopID) || Count(nMoneyType) < (int)good["moneynum"])
                    {
                        continue;
                    }
                    m_dicItems[nMoneyType] -= (int)good["moneynum"];
                    Give(nItemID, (int)good["itemnum"]);
                    m_listBought.Add(uShopID);
                    replies.Add(Changes(nMoneyType, nItemID));
                    replies.Add(new secret_shop_buy_s2c.Data(uShopID));
                }
            });
            On(exchange_hongbao_news_c2s.MSGID, (request, replies) =>
            {
                var news = new List<hongbaonew>();
                foreach (JsonData hb in m_shopSeed["hongbaonews"])
                {
                    news.Add(new hongbaonew((string)hb["rolename"], (uint)(int)hb["exchangermb"]));
                }
                replies.Add(new exchange_hongbao_news_s2c.Data(news));
            });
            On(dday_charge_c2s.MSGID, (request, replies) =>
            {
                JsonData dday = m_shopSeed["ddaycharge"];
                var items = new List<itemdata>();
                foreach (JsonData item in dday["items"])
                {
                    items.Add(new itemdata((uint)(int)item["protoid"], (uint)(int)item["num"]));
                }
                ulong uLeft = (ulong)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
                replies.Add(new dday_charge_s2c.Data(uLeft, (ushort)m_nDDayCharge, m_uDDayReward, items, (ushort)(int)dday["target"]));
            });
            // The gift is given only once the day's top-up has reached its target.
            On(dday_reward_c2s.MSGID, (request, replies) =>
            {
                if (m_nDDayCharge >= (int)m_shopSeed["ddaycharge"]["target"] && m_uDDayReward == 0)
                {
                    m_uDDayReward = 1;
                    var changed = new List<int>();
                    foreach (JsonData item in m_shopSeed["ddaycharge"]["items"])
                    {
                        int nID = (int)item["protoid"];
                        Give(nID, (int)item["num"]);
                        changed.Add(nID);
                    }
                    replies.Add(Changes(changed.ToArray()));
                }
                replies.Add(new dday_reward_s2c.Data(m_uDDayReward));
            });
            // A reward is given once, when the points of the finished missions reach it.
            On(get_quest_reward_c2s.MSGID, (request, replies) =>
            {
                int nID = ((get_quest_reward_c2s.Data)request).id;
                Protoactive_reward reward = m_questRewards.get(nID);
                if (reward != null && !m_listQuestReward.Contains(nID) && ActiveValue() >= reward.activevlue)
                {
                    m_listQuestReward.Add(nID);
                    for (int i = 0; i < reward.itemids.Count; i++)
                    {
                        Give(reward.itemids[i], reward.itemnums[i]);
                    }
                    replies.Add(Changes(reward.itemids.ToArray()));
                    replies.Add(new get_quest_reward_s2c.Data(nID));
                }
            });
            On(money_war_time_c2s.MSGID, (request, replies) =>
            {
                var times = new List<firetime>();
                foreach (JsonData ft in m_shopSeed["firetimes"])
                {
                    times.Add(new firetime((ushort)(int)ft["id"], At(ft["start"]), At(ft["end"]), (ushort)(int)ft["model"], (ushort)(int)ft["active"]));
                }
                replies.Add(new money_war_time_s2c.Data(times));
            });
            InitFeast();
            On(exchange_log_c2s.MSGID, (request, replies) =>
            {
                var logs = new List<exchangelog>();
                foreach (JsonData log in m_shopSeed["exchangelog"])
                {
                    logs.Add(new exchangelog((int)log["money"], (string)log["code"]));
                }
                replies.Add(new exchange_log_s2c.Data(logs));
            });
        }

        // The points of the day's finished missions.
        int ActiveValue()
        {
            int nValue = 0;
            foreach (JsonData quest in m_shopSeed["quests"])
            {
                if ((int)quest["parms"][0] >= (int)quest["parms"][1])
                {
                    nValue += m_quests.get((int)quest["questid"]).activevalue;
                }
            }
            return nValue;
        }

        // A seed time: seconds from the server's start.
        uint At(JsonData offset)
        {
            return (uint)(m_uNow + (int)offset);
        }

        int Count(int nID)
        {
            int nNum;
            m_dicItems.TryGetValue(nID, out nNum);
            return nNum;
        }

        // The account gets nNum more of that item.
        void Give(int nID, int nNum)
        {
            m_dicItems[nID] = Count(nID) + nNum;
        }

        item_change_s2c.Data Changes(params int[] ids)
        {
            var items = new List<itemdata>();
            foreach (int nID in ids)
            {
                items.Add(new itemdata((uint)nID, (uint)Count(nID)));
            }
            return new item_change_s2c.Data(items);
        }

        secret_shop_s2c.Data ShopGoods()
        {
            var goods = new List<shopitems>();
            foreach (JsonData good in m_shopSeed["goods"])
            {
                goods.Add(new shopitems((ushort)(int)good["shopid"], (ushort)(int)good["moneytype"], (ushort)(int)good["moneynum"],
                    (uint)(int)good["itemid"], (uint)(int)good["itemnum"]));
            }
            return new secret_shop_s2c.Data(goods, (ushort)(int)m_shopSeed["refreshhour"], (ushort)(int)m_shopSeed["refreshcost"], new List<ushort>(m_listBought));
        }

        // On joining: the account's money and items, then the data of the running events.
        void OnJoinShop(List<IMarshal> replies)
        {
            // The server's time first: the hall reads the events' windows against it.
            replies.Add(new http_heart_beat_s2c.Data((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
            replies.Add(Changes(new List<int>(m_dicItems.Keys).ToArray()));

            var quests = new List<qdata>();
            foreach (JsonData quest in m_shopSeed["quests"])
            {
                quests.Add(new qdata((int)quest["questid"], new List<int> { (int)quest["parms"][0], (int)quest["parms"][1] }, (ushort)(int)quest["state"]));
            }
            replies.Add(new quest_list_s2c.Data(quests, new List<int>(m_listQuestReward)));

            JsonData seven = m_shopSeed["sevenland"];
            ulong uStart = (ulong)new DateTimeOffset(DateTime.Today.AddDays((int)seven["startday"])).ToUnixTimeSeconds();
            var rewards = new List<sevenland_reward>();
            for (int i = 1; i <= (int)seven["days"]; i++)
            {
                rewards.Add(new sevenland_reward(i, Has(seven["taken"], i) ? 1 : 0));
            }
            replies.Add(new sevenland_s2c.Data(uStart, uStart + 86400ul * (ulong)(int)seven["days"], rewards, (uint)(int)seven["resignmoney"]));

            JsonData charge = m_shopSeed["feastcharge"];
            var chargeRewards = new List<protodata>();
            foreach (JsonData r in charge["rewards"])
            {
                chargeRewards.Add(new protodata((int)r["rewardid"], (uint)(int)r["needchargegold"]));
            }
            var chargeHaved = new List<int>();
            foreach (JsonData id in charge["haved"])
            {
                chargeHaved.Add((int)id);
            }
            replies.Add(new feast_charge_s2c.Data(At(charge["start"]), At(charge["end"]), (uint)(int)charge["chargegold"], chargeHaved, chargeRewards));

            JsonData cost = m_shopSeed["feastcost"];
            var costRewards = new List<protofriendly>();
            foreach (JsonData r in cost["rewards"])
            {
                costRewards.Add(new protofriendly((int)r["rewardid"], (uint)(int)r["friendlyvalue"]));
            }
            var costHaved = new List<uint>();
            foreach (JsonData id in cost["haved"])
            {
                costHaved.Add((uint)(int)id);
            }
            replies.Add(new feast_cost_s2c.Data(At(cost["start"]), At(cost["end"]), (uint)(int)cost["contribution"], costHaved, costRewards));

            JsonData lottery = m_shopSeed["feastlottery"];
            var pool = new List<itemdata>();
            foreach (JsonData item in lottery["items"])
            {
                pool.Add(new itemdata((uint)(int)item["protoid"], (uint)(int)item["num"]));
            }
            replies.Add(new feast_lottery_s2c.Data(At(lottery["start"]), At(lottery["end"]), (ushort)(int)lottery["taken"],
                new protolucklottery((ushort)(int)lottery["needgold"], (ushort)(int)lottery["needlotteryitem"], pool)));

            JsonData season = m_shopSeed["season"];
            var shows = new List<ShowItem>();
            foreach (JsonData item in season["items"])
            {
                shows.Add(new ShowItem { protoid = (uint)(int)item["protoid"], num = (uint)(int)item["num"] });
            }
            replies.Add(new season_match_s2c.Data((ushort)(int)season["hisgrade"], (ushort)(int)season["hisstar"], (ushort)(int)season["nowgrade"],
                (ushort)(int)season["nowstar"], (ushort)(int)season["hisrankno"], shows));
        }
    }
}
