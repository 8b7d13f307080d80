/*
 * Holds one role's id, name, icon and isfriend value and converts them to and from an OctetsStream
 * in that order. It carries no message id, so it is read and written as part of a larger stream.
 * ToBytes serializes it alone through a stream the object keeps, and ToString gives a
 * comma-separated dump.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A role's head icon and name, and whether you follow him (FriendType).
    /// </summary>
    public class roleicon : IMarshal {
        public ulong roleid;
        public string name;
        public ushort icon;
        public ushort isfriend;
        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// Zero ids and an empty name, so a fresh object has no null field.
        /// </summary>
        public roleicon() {
            roleid = 0;
            name = "";
            icon = 0;
            isfriend = 0;
        }

        public roleicon(ulong roleid, string name, ushort icon, ushort isfriend) {
            this.roleid = roleid;
            this.name = name;
            this.icon = icon;
            this.isfriend = isfriend;
        }

        /// <summary>
        /// Writes roleid, name, icon and isfriend in order, and returns the same stream so an
        /// enclosing message can keep writing.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(roleid);
            os.Marshal(name);
            os.Marshal(icon);
            os.Marshal(isfriend);
            return os;
        }

        /// <summary>
        /// Reads the same four fields in Marshal's order from the caller's stream.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            roleid = os.Unmarshal_ulong();
            name = os.Unmarshal_string();
            icon = os.Unmarshal_ushort();
            isfriend = os.Unmarshal_ushort();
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
        /// For roleid 5, name a, icon 2 and isfriend 1, this gives (5,a,2,1,), with a comma after
        /// every field.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(roleid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(icon).Append(',');
            builder.Append(isfriend).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
