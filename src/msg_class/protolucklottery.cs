/*
 * Describes a lottery draw's two costs and its prize list. Marshal writes needgold,
 * needlotteryitem, a ushort count and then each itemdata; Unmarshal rebuilds the list from that
 * count.
 */
using System.Collections.Generic;
using System.Text;

namespace msg_class {
    /// <summary>
    /// A lottery draw: its cost in gold and in lottery tickets, and the prize pool.
    /// </summary>
    public class protolucklottery : IMarshal {
        public ushort needgold;
        public ushort needlotteryitem;
        public List<itemdata> rewarditems;
        OctetsStream _os_ = new OctetsStream();
        public protolucklottery() {
            needgold = 0;
            needlotteryitem = 0;
            rewarditems = new List<itemdata>();
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy.
        /// </summary>
        public protolucklottery(ushort needgold, ushort needlotteryitem, List<itemdata> rewarditems) {
            this.needgold = needgold;
            this.needlotteryitem = needlotteryitem;
            this.rewarditems = rewarditems;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(needgold);
            os.Marshal(needlotteryitem);
            // The ushort count limits the prize list to 65535 items.
            os.Marshal((ushort)rewarditems.Count);
            foreach (var i in rewarditems)
            {
                os.Marshal(i);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            needgold = os.Unmarshal_ushort();
            needlotteryitem = os.Unmarshal_ushort();
            // Emptied before decoding so that a reused object does not collect prizes from earlier
            // reads.
            rewarditems.Clear();
            for (int n = os.Unmarshal_ushort(); n > 0; n--)
            {
                // Each prize is created fresh and filled by itemdata's own Unmarshal, which must
                // consume exactly the bytes its Marshal wrote for the next read to line up.
                itemdata v = new itemdata();
                v.Unmarshal(os);
                rewarditems.Add(v);
            }
            return os;
        }

        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// With costs 10 and 1 and no prizes, the text is "(10,1,[],)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(needgold).Append(',');
            builder.Append(needlotteryitem).Append(',');
            builder.Append('[');
            foreach (var i in rewarditems)
            {
                builder.Append(i).Append(',');
            }
            builder.Append(']').Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
