/*
 * Holds an id, a signed-byte type, x and y positions and a weight, and converts them to and from a
 * stream in that order.
 */
using System.Text;

namespace msg_class {
    public class element_data : IMarshal {
        public ushort id;
        public sbyte type;
        public float posx;
        public float posy;
        public float weight;
        OctetsStream _os_ = new OctetsStream();
        public element_data() {
            id = 0;
            type = 0;
            posx = 0f;
            posy = 0f;
            weight = 0f;
        }

        public element_data(ushort id, sbyte type, float posx, float posy, float weight) {
            this.id = id;
            this.type = type;
            this.posx = posx;
            this.posy = posy;
            this.weight = weight;
        }
        
        /// <summary>
        /// type is an sbyte, so it ranges from -128 to 127. Unmarshal reads the same five fields in
        /// the same order, so any change must be mirrored there.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(id);
            os.Marshal(type);
            os.Marshal(posx);
            os.Marshal(posy);
            os.Marshal(weight);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            id = os.Unmarshal_ushort();
            type = os.Unmarshal_sbyte();
            posx = os.Unmarshal_float();
            posy = os.Unmarshal_float();
            weight = os.Unmarshal_float();

            return os;
        }

        /// <summary>
        /// Reuses this object's _os_ rather than allocating a stream per call.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Example: id 4, type 1, position 2.5 by 3, weight 10 gives "(4,1,2.5,3,10,)" under a
        /// culture that uses a dot as the decimal separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(id).Append(',');
            builder.Append(type).Append(',');
            builder.Append(posx).Append(',');
            builder.Append(posy).Append(',');
            builder.Append(weight).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
    }
