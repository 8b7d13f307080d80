/*
 * Pairs a reward id with a required value, written as an int then a uint and read back the same
 * way. Its layout matches protodata's, so only the class used to decode decides what the bytes
 * mean.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A contribution event reward and the contribution it needs.
    /// </summary>
    public class protofriendly : IMarshal {
        public int rewardid;
        /// <summary>
        /// Unsigned, so the requirement ranges from 0 upward.
        /// </summary>
        public uint friendlyvalue;
        OctetsStream _os_ = new OctetsStream();
        public protofriendly() {
            rewardid = 0;
            friendlyvalue = 0;
        }

        public protofriendly(int rewardid, uint friendlyvalue) {
            this.rewardid = rewardid;
            this.friendlyvalue = friendlyvalue;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(rewardid);
            os.Marshal(friendlyvalue);
            return os;
        }

        /// <summary>
        /// Must read in Marshal's order: the int reward id first, then the uint value.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            rewardid = os.Unmarshal_int();
            friendlyvalue = os.Unmarshal_uint();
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
        /// For rewardid 3 and friendlyvalue 500, the text is "(3,500,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(rewardid).Append(',');
            builder.Append(friendlyvalue).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
