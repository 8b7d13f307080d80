/*
 * Encodes one ball as its id, x and y position and weight, written and read back in that fixed
 * order through OctetsStream; ToBytes reuses the ball's own stream, cleared first, to return only
 * this ball's bytes.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A ball that the server creates: its id, where it stands, then its weight.
    /// </summary>
    public class ball : IMarshal {
        public ushort ballid;
        public float posx;
        public float posy;
        public float weight;
        OctetsStream _os_ = new OctetsStream();
        public ball() {
            ballid = 0;
            posx = 0f;
            posy = 0f;
            weight = 0f;
        }

        /// <summary>
        /// Fills all four fields directly, for building a ball without reading a stream.
        /// </summary>
        public ball(ushort ballid, float posx, float posy, float weight) {
            this.ballid = ballid;
            this.posx = posx;
            this.posy = posy;
            this.weight = weight;
        }

        /// <summary>
        /// Unmarshal reads the same four fields in this order; changing one side alone would shift
        /// every later value.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(ballid);
            os.Marshal(posx);
            os.Marshal(posy);
            os.Marshal(weight);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            ballid = os.Unmarshal_ushort();
            posx = os.Unmarshal_float();
            posy = os.Unmarshal_float();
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
        /// Prints the four fields in wire order for logging.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(ballid).Append(',');
            builder.Append(posx).Append(',');
            builder.Append(posy).Append(',');
            builder.Append(weight).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
