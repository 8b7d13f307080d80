/*
 * Pairs a reward id with a gold amount and serializes them as an int followed by a uint, reading
 * them back in the same order.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A top-up event reward and the gold to charge for it.
    /// </summary>
    public class protodata : IMarshal {
        public int rewardid;
        /// <summary>
        /// Unsigned on the wire, so negative amounts cannot be expressed.
        /// </summary>
        public uint needchargegold;
        OctetsStream _os_ = new OctetsStream();
        public protodata() {
            rewardid = 0;
            needchargegold = 0;
        }

        public protodata(int rewardid, uint needchargegold) {
            this.rewardid = rewardid;
            this.needchargegold = needchargegold;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(rewardid);
            os.Marshal(needchargegold);
            return os;
        }

        /// <summary>
        /// The field order here must match Marshal, or the two values would come back swapped.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            rewardid = os.Unmarshal_int();
            needchargegold = os.Unmarshal_uint();
            return os;
        }

        /// <summary>
        /// Reuses its own stream, cleared and re-initialized first so that earlier output does not
        /// linger.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(rewardid).Append(',');
            builder.Append(needchargegold).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
