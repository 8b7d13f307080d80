/*
 * Holds one team member's role id and name and turns them to and from an OctetsStream, writing the
 * ulong id before the string name and reading them back in that order.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A member of a team: role id and name.
    /// </summary>
    public class zhanduirole : IMarshal {
        public ulong roleid;
        public string rolename;
        OctetsStream _os_ = new OctetsStream();
        public zhanduirole() {
            roleid = 0;
            rolename = "";
        }

        public zhanduirole(ulong roleid, string rolename) {
            this.roleid = roleid;
            this.rolename = rolename;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(roleid);
            os.Marshal(rolename);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            roleid = os.Unmarshal_ulong();
            rolename = os.Unmarshal_string();
            return os;
        }

        /// <summary>
        /// ToBytes reuses _os_, clearing and re-initialising it before each marshal.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Each field is followed by a comma, so roleid 7 and rolename abc give (7,abc,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(roleid).Append(',');
            builder.Append(rolename).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
