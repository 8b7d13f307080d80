/*
 * Holds a rank number, role id, icon, role name and two counts as one record, written and read in
 * the same field order.
 */
using System.Text;

namespace msg_class {
    public class eatnum : IMarshal {
        public ushort rankno;
        public ulong roleid;
        public ushort icon;
        public string rolename;
        public ushort num;
        public ushort addnum;
        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// rolename starts as an empty string, so a new object holds a string rather than null.
        /// </summary>
        public eatnum() {
            rankno = 0;
            roleid = 0;
            icon = 0;
            rolename = string.Empty;
            num = 0;
            addnum = 0;
        }

        /// <summary>
        /// Stores every argument as given, including a null rolename.
        /// </summary>
        public eatnum(ushort rankno, ulong roleid, ushort icon, string rolename, ushort num, ushort addnum) {
            this.rankno = rankno;
            this.roleid = roleid;
            this.icon = icon;
            this.rolename = rolename;
            this.num = num;
            this.addnum = addnum;
        }
        
        /// <summary>
        /// This order is the wire format and Unmarshal mirrors it field by field. rolename sits in
        /// the middle, so its encoded length decides where num and addnum are read from.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(rankno);
            os.Marshal(roleid);
            os.Marshal(icon);
            os.Marshal(rolename);
            os.Marshal(num);
            os.Marshal(addnum);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            rankno = os.Unmarshal_ushort();
            roleid = os.Unmarshal_ulong();
            icon = os.Unmarshal_ushort();
            rolename = os.Unmarshal_string();
            num = os.Unmarshal_ushort();
            addnum = os.Unmarshal_ushort();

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
        /// Example: rank 1, role 1001, icon 3, name "a", num 10, addnum 2 gives
        /// "(1,1001,3,a,10,2,)"; every field, the last included, is followed by a comma.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(rankno).Append(',');
            builder.Append(roleid).Append(',');
            builder.Append(icon).Append(',');
            builder.Append(rolename).Append(',');
            builder.Append(num).Append(',');
            builder.Append(addnum).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
    }
