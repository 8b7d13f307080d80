/*
 * Holds one charm-ranking row and turns it into bytes and back through OctetsStream. Marshal
 * writes the four fields in the order roleid, name, icon, friendly, and Unmarshal reads them in
 * that same order, so that order is the byte layout. ToBytes runs Marshal into a stream kept by
 * the instance.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A row of a charm ranking: the giver's id, name and icon, and the charm given.
    /// </summary>
    public class charmfriendly : IMarshal {
        public ulong roleid;
        public string name;
        public ushort icon;
        public uint friendly;
        /// <summary>
        /// Kept for ToBytes only; Clear and Init reset it on each call so output from an earlier
        /// call is not carried into the next.
        /// </summary>
        OctetsStream _os_ = new OctetsStream();
        public charmfriendly() {
            roleid = 0;
            name = "";
            icon = 0;
            friendly = 0;
        }

        public charmfriendly(ulong roleid, string name, ushort icon, uint friendly) {
            this.roleid = roleid;
            this.name = name;
            this.icon = icon;
            this.friendly = friendly;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(roleid);
            os.Marshal(name);
            os.Marshal(icon);
            os.Marshal(friendly);
            return os;
        }

        /// <summary>
        /// Reads must follow Marshal's order exactly; swapping two reads would misread that field
        /// and every field after it.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            roleid = os.Unmarshal_ulong();
            name = os.Unmarshal_string();
            icon = os.Unmarshal_ushort();
            friendly = os.Unmarshal_uint();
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
        /// Each field is followed by a comma, the last one too: roleid 5, name "ab", icon 2,
        /// friendly 10 gives "(5,ab,2,10,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(roleid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(icon).Append(',');
            builder.Append(friendly).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
