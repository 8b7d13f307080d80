/*
 * Holds one shop entry and converts it to and from the binary form of OctetsStream. Marshal writes
 * the five fields in a fixed order, Unmarshal reads them back in that same order, and ToBytes runs
 * Marshal into a private buffer to produce a byte array.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A mystery shop good: its shop id, the currency (1 money, 2 gold, 3 tokens, else an item id) and price, then the item sold and how many.
    /// </summary>
    public class shopitems : IMarshal {
        public ushort shopid;
        public ushort moneytype;
        public ushort moneynum;
        public uint itemid;
        public uint itemnum;
        OctetsStream _os_ = new OctetsStream();
        public shopitems() {
            shopid = 0;
            moneytype = 0;
            moneynum = 0;
            itemid = 0;
            itemnum = 0;
        }

        public shopitems(ushort shopid, ushort moneytype, ushort moneynum, uint itemid, uint itemnum) {
            this.shopid = shopid;
            this.moneytype = moneytype;
            this.moneynum = moneynum;
            this.itemid = itemid;
            this.itemnum = itemnum;
        }

        /// <summary>
        /// Writes three ushort fields, then two uint fields. Unmarshal must read them in exactly
        /// this order and with these widths, or every later field shifts.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(shopid);
            os.Marshal(moneytype);
            os.Marshal(moneynum);
            os.Marshal(itemid);
            os.Marshal(itemnum);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            shopid = os.Unmarshal_ushort();
            moneytype = os.Unmarshal_ushort();
            moneynum = os.Unmarshal_ushort();
            itemid = os.Unmarshal_uint();
            itemnum = os.Unmarshal_uint();
            return os;
        }

        /// <summary>
        /// Reuses the instance's own stream. Clear and Init reset it before each call, so bytes
        /// from an earlier call are not carried over.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Gives a debug form such as (3,1,50,1001,2,), with a comma after every field, the last
        /// one included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(shopid).Append(',');
            builder.Append(moneytype).Append(',');
            builder.Append(moneynum).Append(',');
            builder.Append(itemid).Append(',');
            builder.Append(itemnum).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
