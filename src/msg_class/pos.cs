/*
 * Holds a two-float point and writes it to an OctetsStream as posx then posy, reading it back in
 * the same order.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A point on the map: x, then y.
    /// </summary>
    public class pos : IMarshal {
        public float posx;
        public float posy;
        OctetsStream _os_ = new OctetsStream();
        public pos() {
            posx = 0f;
            posy = 0f;
        }

        public pos(float posx, float posy) {
            this.posx = posx;
            this.posy = posy;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(posx);
            os.Marshal(posy);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            posx = os.Unmarshal_float();
            posy = os.Unmarshal_float();
            return os;
        }

        /// <summary>
        /// Clears and re-initializes the single stream this object keeps, so each call serializes
        /// only the current values.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Prints "(1.5,2,)" for posx 1.5 and posy 2; the comma before the closing parenthesis is
        /// part of the format.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(posx).Append(',');
            builder.Append(posy).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
