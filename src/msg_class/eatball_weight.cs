/*
 * Holds a ball id, a list of target ids and a float weight, encoded as the id, a 16-bit count, the
 * ids, then the weight. Because Unmarshal clears the id list first, one object can be decoded into
 * repeatedly, and the pool in eat_more_balls_s2c relies on this.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace msg_class {
    public class eatball_weight : IMarshal {
        public ushort eatballid;
        public List<ushort> targetballids;
        public float weight;
        OctetsStream _os_ = new OctetsStream();
        public eatball_weight() {
            eatballid = 0;
            targetballids = new List<ushort>();
            weight = 0.0f;
        }

        public eatball_weight(ushort eatballid, List<ushort> targetballids, float weight) {
            this.eatballid = eatballid;
            this.targetballids = targetballids;
            this.weight = weight;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(eatballid);
            os.Marshal((ushort)targetballids.Count);
            foreach(var _iter_ in targetballids)
            {
                os.Marshal(_iter_);
            }
            os.Marshal(weight);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            eatballid = os.Unmarshal_ushort();
            // Clearing makes a reused object hold only the latest ids instead of collecting them
            // across reads.
            if (targetballids != null) targetballids.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ushort v = os.Unmarshal_ushort();
                targetballids.Add(v);
            }
            // Read after the list, matching Marshal, so the count must be consumed correctly for
            // the weight to come from the right bytes.
            weight = os.Unmarshal_float();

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
        /// Example: id 2, targets 4 and 6, weight 1.5 gives "(2,[4,6,]1.5,)"; the float is
        /// formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(eatballid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in targetballids)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(weight).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
    }
