/*
 * Holds one ball id and a list of target ids, written and read as the id, a 16-bit count and that
 * many 16-bit ids.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace msg_class {
    public class eatball : IMarshal {
        public ushort eatballid;
        public List<ushort> targetballids;
        OctetsStream _os_ = new OctetsStream();
        public eatball() {
            eatballid = 0;
            targetballids = new List<ushort>();
        }

        public eatball(ushort eatballid, List<ushort> targetballids) {
            this.eatballid = eatballid;
            this.targetballids = targetballids;
        }
        
        /// <summary>
        /// The count is cast to ushort, keeping only the low 16 bits of the list size; Unmarshal
        /// depends on this prefix to know how many ids follow.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(eatballid);
            os.Marshal((ushort)targetballids.Count);
            foreach(var _iter_ in targetballids)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        /// <summary>
        /// Adds decoded ids to the existing list without clearing it, so the result holds just the
        /// decoded ids only when the list starts empty.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            eatballid = os.Unmarshal_ushort();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ushort v = os.Unmarshal_ushort();
                targetballids.Add(v);
            }

            return os;
        }

        /// <summary>
        /// Reuses this object's own stream rather than allocating one per call.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Example: id 3 with targets 8 and 9 gives "(3,[8,9,])".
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
            builder.Append(')');

            return builder.ToString();
        }
    }
    }
