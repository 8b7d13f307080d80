/*
 * Serializes one reward entry as two ints, reward id then state, and is decoded entry by entry
 * inside the reward list of message 4616.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A seven-day reward and its state, 0 while not taken.
    /// </summary>
    public class sevenland_reward : IMarshal {
        public int rewardid;
        /// <summary>
        /// Zero in the parameterless constructor, the same as the not-taken value.
        /// </summary>
        public int state;
        OctetsStream _os_ = new OctetsStream();
        public sevenland_reward() {
            rewardid = 0;
            state = 0;
        }

        public sevenland_reward(int rewardid, int state) {
            this.rewardid = rewardid;
            this.state = state;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(rewardid);
            os.Marshal(state);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            rewardid = os.Unmarshal_int();
            state = os.Unmarshal_int();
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
        /// Example: new sevenland_reward(3, 1) prints as (3,1,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(rewardid).Append(',');
            builder.Append(state).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
