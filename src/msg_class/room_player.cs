/*
 * Holds one room player and converts it to and from an OctetsStream with no message id of its own,
 * so it travels inside a larger stream. The wire layout mixes scalars with two length-prefixed
 * lists. It runs playerid, name, factionid, clothesid, a ushort skin count and that many ints,
 * then lifes, then a ushort ball count and that many ball records. Unmarshal reads the same
 * sequence back, clearing each list before refilling it. ToBytes serializes the same fields, and
 * ToString dumps them.
 */
using System.Collections.Generic;
using System.Text;

namespace msg_class {
    /// <summary>
    /// A player of a room: its id, name, faction, clothes, skins and lives, then its balls.
    /// </summary>
    public class room_player : IMarshal {
        public ulong playerid;
        public string name;
        public ushort factionid;
        public short clothesid;
        /// <summary>
        /// Empty but not null after the parameterless constructor; the same holds for balls.
        /// </summary>
        public List<int> skins;
        public short lifes;
        public List<ball> balls;
        OctetsStream _os_ = new OctetsStream();
        public room_player() {
            playerid = 0;
            name = "";
            factionid = 0;
            clothesid = 0;
            skins = new List<int>();
            lifes = 0;
            balls = new List<ball>();
        }

        /// <summary>
        /// Keeps the caller's list references, not copies, so later changes to those lists show up
        /// here.
        /// </summary>
        public room_player(ulong playerid, string name, ushort factionid, short clothesid, List<int> skins, short lifes, List<ball> balls) {
            this.playerid = playerid;
            this.name = name;
            this.factionid = factionid;
            this.clothesid = clothesid;
            this.skins = skins;
            this.lifes = lifes;
            this.balls = balls;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(playerid);
            os.Marshal(name);
            os.Marshal(factionid);
            os.Marshal(clothesid);
            // The count is cast to ushort, so skins and balls must each stay at or below 65535
            // entries for the prefix to match. For example, skins [5,7] write 2, 5, 7.
            os.Marshal((ushort)skins.Count);
            foreach(var _iter_ in skins)
            {
                os.Marshal(_iter_);
            }
            // lifes sits between the two lists, so a reader must consume every skin before it
            // reaches lifes.
            os.Marshal(lifes);
            os.Marshal((ushort)balls.Count);
            foreach(var _iter_ in balls)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            playerid = os.Unmarshal_ulong();
            name = os.Unmarshal_string();
            factionid = os.Unmarshal_ushort();
            clothesid = os.Unmarshal_short();
            // Clearing first keeps a second Unmarshal on the same object from appending to the old
            // skins.
            skins.Clear();
            // Counts down from the ushort just read. A count of 0 leaves skins empty and goes
            // straight on to lifes.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                int v = os.Unmarshal_int();
                skins.Add(v);
            }
            lifes = os.Unmarshal_short();
            balls.Clear();
            // Each pass builds a new ball and lets it read its own record before the next, so
            // ball's layout decides where the following data begins.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ball v = new ball();
                v.Unmarshal(os);
                balls.Add(v);
            }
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
        /// For playerid 1, name abc, factionid 2, clothesid 0, skins [5,7], lifes 3 and no balls,
        /// this gives (1,abc,2,0,[5,7,]3,[]). Each list entry is followed by a comma, and no comma
        /// is added after either closing bracket.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(playerid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(factionid).Append(',');
            builder.Append(clothesid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in skins)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(lifes).Append(',');
            builder.Append('[');
            foreach(var _iter_ in balls)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
