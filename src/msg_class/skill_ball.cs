/*
 * Pairs a ball id with a list of positions and serialises them as the ushort id, a ushort count,
 * then each pos in turn. Unmarshal reads them back into the same list.
 */
using System.Collections.Generic;
using System.Text;

namespace msg_class {
    /// <summary>
    /// A split of a ball: the ball, then where its new half goes.
    /// </summary>
    public class skill_ball : IMarshal {
        public ushort ballid;
        public List<pos> targetballpos;
        OctetsStream _os_ = new OctetsStream();
        public skill_ball() {
            ballid = 0;
            targetballpos = new List<pos>();
        }

        /// <summary>
        /// Keeps the passed list itself, not a copy, so a later Unmarshal on this object clears and
        /// refills the caller's list.
        /// </summary>
        public skill_ball(ushort ballid, List<pos> targetballpos) {
            this.ballid = ballid;
            this.targetballpos = targetballpos;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(ballid);
            // The count goes out as a ushort, so the list must hold fewer than 65536 positions for
            // the count to match the items written after it.
            os.Marshal((ushort)targetballpos.Count);
            foreach(var _iter_ in targetballpos)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            ballid = os.Unmarshal_ushort();
            targetballpos.Clear();
            // Reads the count once, then builds and decodes that many new pos objects; a count of
            // 0 leaves the list empty.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                pos v = new pos();
                v.Unmarshal(os);
                targetballpos.Add(v);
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
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(ballid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in targetballpos)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
