/*
 * Holds one exchange entry, an amount and a code, and writes or reads it as a float followed by a
 * string, in the same order both ways.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// An exchange of the account: the amount and the exchange code.
    /// </summary>
    public class exchangelog : IMarshal {
        public float money;
        public string code;
        OctetsStream _os_ = new OctetsStream();
        public exchangelog() {
            money = 0f;
            code = "";
        }

        public exchangelog(float money, string code) {
            this.money = money;
            this.code = code;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(money);
            os.Marshal(code);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            money = os.Unmarshal_float();
            code = os.Unmarshal_string();
            return os;
        }

        /// <summary>
        /// Reuses the instance's own stream for each call, resetting it before Marshal fills it.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Renders, for example, money 1.5 and code A1 as (1.5,A1,), with the float formatted by
        /// the current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(money).Append(',');
            builder.Append(code).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
