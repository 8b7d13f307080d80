/*
 * Holds a single honour title and writes or reads it as one string on an OctetsStream; ToBytes
 * reuses its own stream, clearing and re-initialising it before each call.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// An honour a team has won: its title.
    /// </summary>
    public class zhdui_honor : IMarshal {
        public string honorname;
        OctetsStream _os_ = new OctetsStream();
        public zhdui_honor() {
            honorname = "";
        }

        public zhdui_honor(string honorname) {
            this.honorname = honorname;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(honorname);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            honorname = os.Unmarshal_string();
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
        /// A title Cup prints as (Cup,), with the comma after the field kept even though it is the
        /// only one.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(honorname).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
