/*
 * A plain record of five fields that writes itself to an OctetsStream and reads itself back from
 * one, for nesting inside larger messages; unlike the protocol classes it carries no message id of
 * its own.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A timed mode: its id, its window, its mode and whether it is on (not 0).
    /// </summary>
    public class firetime : IMarshal {
        public ushort id;
        public uint starttime;
        public uint endtime;
        public ushort model;
        public ushort active;
        OctetsStream _os_ = new OctetsStream();
        public firetime() {
            id = 0;
            starttime = 0;
            endtime = 0;
            model = 0;
            active = 0;
        }

        public firetime(ushort id, uint starttime, uint endtime, ushort model, ushort active) {
            this.id = id;
            this.starttime = starttime;
            this.endtime = endtime;
            this.model = model;
            this.active = active;
        }

        /// <summary>
        /// The order id, starttime, endtime, model, active is the wire layout and must match
        /// Unmarshal field for field, with the same integer widths.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(id);
            os.Marshal(starttime);
            os.Marshal(endtime);
            os.Marshal(model);
            os.Marshal(active);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            id = os.Unmarshal_ushort();
            starttime = os.Unmarshal_uint();
            endtime = os.Unmarshal_uint();
            model = os.Unmarshal_ushort();
            active = os.Unmarshal_ushort();
            return os;
        }

        /// <summary>
        /// The shared _os_ is cleared and reinitialised first so bytes from an earlier call are not
        /// included; a default object prints as (0,0,0,0,0,) through ToString.
        /// </summary>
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
            builder.Append(id).Append(',');
            builder.Append(starttime).Append(',');
            builder.Append(endtime).Append(',');
            builder.Append(model).Append(',');
            builder.Append(active).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
