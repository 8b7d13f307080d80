/*
 * Holds one quest's id, a list of int parameters and a state. They are written as questid, a
 * ushort count of parms, the parms themselves, and finally state.
 */
using System.Collections.Generic;
using System.Text;

namespace msg_class {
    /// <summary>
    /// A daily mission: its quest id, its progress and target in parms, and its state (0 while open).
    /// </summary>
    public class qdata : IMarshal {
        public int questid;
        /// <summary>
        /// Its length is sent ahead of it, so any number of values up to 65535 fits.
        /// </summary>
        public List<int> parms;
        public ushort state;
        OctetsStream _os_ = new OctetsStream();
        public qdata() {
            questid = 0;
            parms = new List<int>();
            state = 0;
        }

        public qdata(int questid, List<int> parms, ushort state) {
            this.questid = questid;
            this.parms = parms;
            this.state = state;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(questid);
            os.Marshal((ushort)parms.Count);
            foreach (var i in parms)
            {
                os.Marshal(i);
            }
            // State comes after the variable-length list, so a reader can reach it only by first
            // consuming every parameter.
            os.Marshal(state);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            questid = os.Unmarshal_int();
            // Cleared before reading, so decoding twice into the same object yields only the
            // latest values.
            parms.Clear();
            for (int n = os.Unmarshal_ushort(); n > 0; n--)
            {
                parms.Add(os.Unmarshal_int());
            }
            state = os.Unmarshal_ushort();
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
        /// For questid 5, parms 3 and 10, and state 0, the text is "(5,[3,10,],0,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(questid).Append(',');
            builder.Append('[');
            foreach (var i in parms)
            {
                builder.Append(i).Append(',');
            }
            builder.Append(']').Append(',');
            builder.Append(state).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
