/*
 * Holds one ranking row and converts it to and from an OctetsStream through IMarshal. It writes no
 * message id or length prefix of its own, so it is read and written as part of whatever stream the
 * caller passes. Marshal and Unmarshal walk the same eleven fields in the same order. The reader
 * has no tags to realign by, so any added, removed or reordered field has to change in both
 * methods together. ToBytes serializes the row through a stream the row keeps, and ToString gives
 * a comma-separated text dump.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// One row of the ranking at the end of a match; selfout 1 means the player was eliminated.
    /// </summary>
    public class result : IMarshal {
        public ulong playerid;
        public ushort rank;
        public ushort factionid;
        public string gamename;
        public string rolename;
        public float weight;
        public ushort eatnum;
        public ushort eatplaynum;
        public int reward;
        public short icon;
        public sbyte selfout;
        /// <summary>
        /// Scratch stream used only by ToBytes. It lives as long as the row, so repeated ToBytes
        /// calls on one row go through the same buffer.
        /// </summary>
        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// Every number starts at zero and every string is empty rather than null, so a fresh row
        /// has no null fields.
        /// </summary>
        public result() {
            playerid = 0;
            rank = 0;
            factionid = 0;
            gamename = "";
            rolename = "";
            weight = 0f;
            eatnum = 0;
            eatplaynum = 0;
            reward = 0;
            icon = 0;
            selfout = 0;
        }

        /// <summary>
        /// Stores the arguments as given. Unlike the parameterless constructor, it does not replace
        /// null strings with empty ones.
        /// </summary>
        public result(ulong playerid, ushort rank, ushort factionid, string gamename, string rolename, float weight, ushort eatnum, ushort eatplaynum, int reward, short icon, sbyte selfout) {
            this.playerid = playerid;
            this.rank = rank;
            this.factionid = factionid;
            this.gamename = gamename;
            this.rolename = rolename;
            this.weight = weight;
            this.eatnum = eatnum;
            this.eatplaynum = eatplaynum;
            this.reward = reward;
            this.icon = icon;
            this.selfout = selfout;
        }

        /// <summary>
        /// Writes the fields in declaration order, playerid first and selfout last. It returns the
        /// same stream, so an enclosing message can keep writing after the row.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(playerid);
            os.Marshal(rank);
            os.Marshal(factionid);
            os.Marshal(gamename);
            os.Marshal(rolename);
            os.Marshal(weight);
            os.Marshal(eatnum);
            os.Marshal(eatplaynum);
            os.Marshal(reward);
            os.Marshal(icon);
            os.Marshal(selfout);
            return os;
        }

        /// <summary>
        /// Reads the fields back in exactly Marshal's order, advancing the caller's stream, so the
        /// next reader of os starts right after selfout.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            playerid = os.Unmarshal_ulong();
            rank = os.Unmarshal_ushort();
            factionid = os.Unmarshal_ushort();
            gamename = os.Unmarshal_string();
            rolename = os.Unmarshal_string();
            weight = os.Unmarshal_float();
            eatnum = os.Unmarshal_ushort();
            eatplaynum = os.Unmarshal_ushort();
            reward = os.Unmarshal_int();
            icon = os.Unmarshal_short();
            selfout = os.Unmarshal_sbyte();
            return os;
        }

        /// <summary>
        /// Clear and Init run on the row's own stream before Marshal, so each call starts from a
        /// reset stream rather than a fresh one.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// For playerid 7, rank 1, factionid 0, gamename g, rolename r, weight 1.5, eatnum 3,
        /// eatplaynum 2, reward 10, icon 4 and selfout 0, this gives (7,1,0,g,r,1.5,3,2,10,4,0,).
        /// Every field is followed by a comma, the last one included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(playerid).Append(',');
            builder.Append(rank).Append(',');
            builder.Append(factionid).Append(',');
            builder.Append(gamename).Append(',');
            builder.Append(rolename).Append(',');
            builder.Append(weight).Append(',');
            builder.Append(eatnum).Append(',');
            builder.Append(eatplaynum).Append(',');
            builder.Append(reward).Append(',');
            builder.Append(icon).Append(',');
            builder.Append(selfout).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
