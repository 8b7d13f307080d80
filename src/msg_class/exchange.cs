/*
 * Holds an item id, a money type and an amount as three unsigned 32-bit values, written and read
 * in that order.
 */
using System.Text;

namespace msg_class {
    public class exchange : IMarshal {
        public uint itemid;
        public uint moneytype;
        public uint money;
        OctetsStream _os_ = new OctetsStream();
        public exchange() {
            itemid = 0;
            moneytype = 0;
            money = 0;
        }

        public exchange(uint itemid, uint moneytype, uint money) {
            this.itemid = itemid;
            this.moneytype = moneytype;
            this.money = money;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(itemid);
            os.Marshal(moneytype);
            os.Marshal(money);
            return os;
        }

        /// <summary>
        /// Reads the three fields in Marshal's order. All three share one type, so swapping two
        /// lines here would exchange their values without any error.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            itemid = os.Unmarshal_uint();
            moneytype = os.Unmarshal_uint();
            money = os.Unmarshal_uint();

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
        /// Example: item 100, type 2, amount 50 gives "(100,2,50,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(itemid).Append(',');
            builder.Append(moneytype).Append(',');
            builder.Append(money).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
    }
