using System.Text;

namespace msg_class {
    /// <summary>
    /// A season reward item and how many of it.
    /// </summary>
    public class ShowItem : IMarshal {
        public uint protoid;
        public uint num;
        OctetsStream _os_ = new OctetsStream();
        public ShowItem() {
            protoid = 0;
            num = 0;
        }

        public ShowItem(uint protoid, uint num) {
            this.protoid = protoid;
            this.num = num;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(protoid);
            os.Marshal(num);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            protoid = os.Unmarshal_uint();
            num = os.Unmarshal_uint();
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
            builder.Append(protoid).Append(',');
            builder.Append(num).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
