/*
 * Describes one team entry for the follow list. It carries no message id of its own, so it is
 * serialised inside a containing message; the shown one is the list in the 1322 reply. Marshal
 * writes the nine fields in declaration order, and Unmarshal reads them in that same order.
 * ToBytes reuses a private stream to give a standalone byte form.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A followed team as the follow list shows it: id, name, icon, leader, members of the maximum, score, fans and rank (0 or below: unranked).
    /// </summary>
    public class zhandui : IMarshal {
        public ulong zhanduiid;
        public string zhanduiname;
        public ushort icon;
        public string leader;
        /// <summary>
        /// members and maxnum are separate counts; nothing in this class ties members to maxnum.
        /// </summary>
        public ushort members;
        public ushort maxnum;
        public uint score;
        public uint attentions;
        /// <summary>
        /// rankno is signed, unlike the other numbers, so negative values can be carried; 0 is also
        /// the default.
        /// </summary>
        public short rankno;
        OctetsStream _os_ = new OctetsStream();
        public zhandui() {
            zhanduiid = 0;
            zhanduiname = "";
            icon = 0;
            leader = "";
            members = 0;
            maxnum = 0;
            score = 0;
            attentions = 0;
            rankno = 0;
        }

        /// <summary>
        /// Fields are taken as given; string arguments are not checked for null.
        /// </summary>
        public zhandui(ulong zhanduiid, string zhanduiname, ushort icon, string leader, ushort members, ushort maxnum, uint score, uint attentions, short rankno) {
            this.zhanduiid = zhanduiid;
            this.zhanduiname = zhanduiname;
            this.icon = icon;
            this.leader = leader;
            this.members = members;
            this.maxnum = maxnum;
            this.score = score;
            this.attentions = attentions;
            this.rankno = rankno;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(zhanduiid);
            os.Marshal(zhanduiname);
            os.Marshal(icon);
            os.Marshal(leader);
            os.Marshal(members);
            os.Marshal(maxnum);
            os.Marshal(score);
            os.Marshal(attentions);
            os.Marshal(rankno);
            return os;
        }

        /// <summary>
        /// The read order must match Marshal exactly. The 1322 reply's list reader calls this once
        /// per entry, so a mismatch would also misplace every later entry in the same stream.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            zhanduiid = os.Unmarshal_ulong();
            zhanduiname = os.Unmarshal_string();
            icon = os.Unmarshal_ushort();
            leader = os.Unmarshal_string();
            members = os.Unmarshal_ushort();
            maxnum = os.Unmarshal_ushort();
            score = os.Unmarshal_uint();
            attentions = os.Unmarshal_uint();
            rankno = os.Unmarshal_short();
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
        /// A default entry prints as "(0,,0,,0,0,0,0,0,)", with empty name and leader between the
        /// commas.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(zhanduiid).Append(',');
            builder.Append(zhanduiname).Append(',');
            builder.Append(icon).Append(',');
            builder.Append(leader).Append(',');
            builder.Append(members).Append(',');
            builder.Append(maxnum).Append(',');
            builder.Append(score).Append(',');
            builder.Append(attentions).Append(',');
            builder.Append(rankno).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
