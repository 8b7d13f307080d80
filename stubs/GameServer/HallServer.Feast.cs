// The hall server stand-in's feast and seven-day claims: a lottery draw from the seed's pool (a free
// draw first, else gold and tokens), the feasts' rewards once their top-up or contribution reaches
// them, and the seven-day reward of the day itself or, for the seed's price in gold, of a passed day
// not taken; a claim that is not due or not paid for gets no answer.
using System;
using System.Collections.Generic;
using LitJson;
using msg_class;

namespace GameServer
{
    public partial class HallServer
    {
        Random m_random = new Random();

        void InitFeast()
        {
            On(feast_lottery_try_c2s.MSGID, (request, replies) =>
            {
                JsonData lottery = m_shopSeed["feastlottery"];
                int nTaken = (int)lottery["taken"], nGold = (int)lottery["needgold"], nTicket = (int)lottery["needlotteryitem"];
                uint uNow = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                if (uNow < At(lottery["start"]) || uNow > At(lottery["end"]))
                    return;
                if (nTaken > 0)
                    lottery["taken"] = nTaken - 1;
                else if (Count(2) >= nGold && Count(3) >= nTicket)
                {
                    m_dicItems[2] -= nGold;
                    m_dicItems[3] -= nTicket;
                }
                else
                    return;
                var pool = new List<itemdata>();
                foreach (JsonData item in lottery["items"])
                {
                    pool.Add(new itemdata((uint)(int)item["protoid"], (uint)(int)item["num"]));
                }
                itemdata prize = pool[m_random.Next(pool.Count)];
                Give((int)prize.protoid, (int)prize.num);
                replies.Add(Changes(2, 3, (int)prize.protoid));
                replies.Add(new feast_lottery_try_s2c.Data((ushort)(int)lottery["taken"], new protolucklottery((ushort)nGold, (ushort)nTicket, pool), prize));
            });
            On(feast_reward_c2s.MSGID, (request, replies) =>
            {
                var claim = (feast_reward_c2s.Data)request;
                JsonData feast = m_shopSeed[claim.type == 0 ? "feastcharge" : "feastcost"];
                int nHave = (int)feast[claim.type == 0 ? "chargegold" : "contribution"];
                foreach (JsonData reward in feast["rewards"])
                {
                    if ((int)reward["rewardid"] == claim.id && nHave >= (int)reward[claim.type == 0 ? "needchargegold" : "friendlyvalue"] && !Has(feast["haved"], claim.id))
                    {
                        feast["haved"].Add(claim.id);
                        replies.Add(new feast_reward_s2c.Data(claim.type, claim.id));
                    }
                }
            });
            On(sevenland_reward_c2s.MSGID, (request, replies) =>
            {
                short nID = ((sevenland_reward_c2s.Data)request).id;
                JsonData seven = m_shopSeed["sevenland"];
                int nToday = 1 - (int)seven["startday"], nPrice = nID < nToday ? (int)seven["resignmoney"] : 0;
                if (nID >= 1 && nID <= nToday && !Has(seven["taken"], nID) && Count(2) >= nPrice)
                {
                    m_dicItems[2] -= nPrice;
                    seven["taken"].Add((int)nID);
                    replies.Add(Changes(2));
                    replies.Add(new sevenland_reward_s2c.Data(nID, 1));
                }
            });
        }

        static bool Has(JsonData list, int nID)
        {
            foreach (JsonData id in list)
            {
                if ((int)id == nID)
                    return true;
            }
            return false;
        }
    }
}
