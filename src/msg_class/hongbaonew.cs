/*
 * Holds a role name and a uint amount and serializes them in that order. Marshal writes the string
 * then the uint, Unmarshal reads them back the same way, and ToBytes returns the encoded form from
 * a reused stream.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A red-packet exchange of a player: the role name and the yuan exchanged.
    /// </summary>
    public class hongbaonew : IMarshal {
        public string rolename;
        public uint exchangermb;
        OctetsStream _os_ = new OctetsStream();
        public hongbaonew() {
            rolename = "";
            exchangermb = 0;
        }

        public hongbaonew(string rolename, uint exchangermb) {
            this.rolename = rolename;
            this.exchangermb = exchangermb;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(rolename);
            os.Marshal(exchangermb);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            rolename = os.Unmarshal_string();
            exchangermb = os.Unmarshal_uint();
            return os;
        }

        /// <summary>
        /// Clear and Init run before each Marshal because _os_ is kept across calls.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// A name of abc with amount 50 prints (abc,50,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(rolename).Append(',');
            builder.Append(exchangermb).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
