using System.Text;

namespace msg_class {
    /// <summary>
    /// A team's profile: id, name, icon, leader, declaration, level, members of the maximum, score, rank (0: unranked), fans and the join condition (check type, grade needed).
    /// </summary>
    public class zhandui_info : IMarshal {
        public ulong zhanduiid;
        public string zhanduiname;
        public ushort icon;
        public ulong leaderid;
        public string leader;
        public string notice;
        public ushort level;
        public ushort members;
        public ushort maxnum;
        public ushort score;
        public ushort rankno;
        public ulong attentions;
        public ushort chktype;
        public ushort needgrade;
        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// The strings start empty rather than null, so an unfilled profile has no null fields.
        /// </summary>
        public zhandui_info() {
            zhanduiid = 0;
            zhanduiname = "";
            icon = 0;
            leaderid = 0;
            leader = "";
            notice = "";
            level = 0;
            members = 0;
            maxnum = 0;
            score = 0;
            rankno = 0;
            attentions = 0;
            chktype = 0;
            needgrade = 0;
        }

        /// <summary>
        /// The arguments follow the wire order, fourteen in all; each ushort field holds 0 to
        /// 65535.
        /// </summary>
        public zhandui_info(ulong zhanduiid, string zhanduiname, ushort icon, ulong leaderid, string leader, string notice, ushort level, ushort members, ushort maxnum, ushort score, ushort rankno, ulong attentions, ushort chktype, ushort needgrade) {
            this.zhanduiid = zhanduiid;
            this.zhanduiname = zhanduiname;
            this.icon = icon;
            this.leaderid = leaderid;
            this.leader = leader;
            this.notice = notice;
            this.level = level;
            this.members = members;
            this.maxnum = maxnum;
            this.score = score;
            this.rankno = rankno;
            this.attentions = attentions;
            this.chktype = chktype;
            this.needgrade = needgrade;
        }

        /// <summary>
        /// This order is the wire format. Unmarshal reads exactly the same sequence, so moving,
        /// adding or removing a field shifts every later read on both sides.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(zhanduiid);
            os.Marshal(zhanduiname);
            os.Marshal(icon);
            os.Marshal(leaderid);
            os.Marshal(leader);
            os.Marshal(notice);
            os.Marshal(level);
            os.Marshal(members);
            os.Marshal(maxnum);
            os.Marshal(score);
            os.Marshal(rankno);
            os.Marshal(attentions);
            os.Marshal(chktype);
            os.Marshal(needgrade);
            return os;
        }

        /// <summary>
        /// There is no length or version check: each read takes the next bytes as given, so the
        /// sender must use this exact field order.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            zhanduiid = os.Unmarshal_ulong();
            zhanduiname = os.Unmarshal_string();
            icon = os.Unmarshal_ushort();
            leaderid = os.Unmarshal_ulong();
            leader = os.Unmarshal_string();
            notice = os.Unmarshal_string();
            level = os.Unmarshal_ushort();
            members = os.Unmarshal_ushort();
            maxnum = os.Unmarshal_ushort();
            score = os.Unmarshal_ushort();
            rankno = os.Unmarshal_ushort();
            attentions = os.Unmarshal_ulong();
            chktype = os.Unmarshal_ushort();
            needgrade = os.Unmarshal_ushort();
            return os;
        }

        /// <summary>
        /// _os_ is reused and cleared before every write, so nothing from an earlier call ends up
        /// in the result.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// All fourteen values are followed by a comma, so the text ends ",)". An empty name or
        /// notice shows as two commas in a row.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(zhanduiid).Append(',');
            builder.Append(zhanduiname).Append(',');
            builder.Append(icon).Append(',');
            builder.Append(leaderid).Append(',');
            builder.Append(leader).Append(',');
            builder.Append(notice).Append(',');
            builder.Append(level).Append(',');
            builder.Append(members).Append(',');
            builder.Append(maxnum).Append(',');
            builder.Append(score).Append(',');
            builder.Append(rankno).Append(',');
            builder.Append(attentions).Append(',');
            builder.Append(chktype).Append(',');
            builder.Append(needgrade).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
