/*
 * Bundles a ball id, two positions and a second ball id into one record that is written and read
 * as ushort, pos, pos, ushort, in that order.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A spore spat by a ball: the ball, where it stands, the unit direction of the spit, then the ball fed (0: none).
    /// </summary>
    public class spit_ball : IMarshal {
        public ushort ballid;
        public pos ballpos;
        public pos targetballpos;
        public ushort feedballid;
        /// <summary>
        /// Private buffer reused by ToBytes; each call clears and reinitialises it before writing.
        /// </summary>
        OctetsStream _os_ = new OctetsStream();
        public spit_ball() {
            ballid = 0;
            ballpos = new pos();
            targetballpos = new pos();
            feedballid = 0;
        }

        /// <summary>
        /// Keeps the pos objects it is given rather than copying them, so a later Unmarshal
        /// rewrites those same objects in place.
        /// </summary>
        public spit_ball(ushort ballid, pos ballpos, pos targetballpos, ushort feedballid) {
            this.ballid = ballid;
            this.ballpos = ballpos;
            this.targetballpos = targetballpos;
            this.feedballid = feedballid;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(ballid);
            os.Marshal(ballpos);
            os.Marshal(targetballpos);
            os.Marshal(feedballid);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            ballid = os.Unmarshal_ushort();
            // Both positions are filled in place, not replaced, so ballpos and targetballpos must
            // be non-null; the parameterless constructor creates them.
            ballpos.Unmarshal(os);
            targetballpos.Unmarshal(os);
            feedballid = os.Unmarshal_ushort();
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
        /// Nested positions print through their own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(ballid).Append(',');
            builder.Append(ballpos).Append(',');
            builder.Append(targetballpos).Append(',');
            builder.Append(feedballid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
