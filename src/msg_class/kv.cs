using System.Text;

namespace msg_class {
    /// <summary>
    /// An attribute of the account that changed: its key and new value.
    /// </summary>
    public class kv : IMarshal {
        public int key;
        public int value;
        OctetsStream _os_ = new OctetsStream();
        public kv() {
            key = 0;
            value = 0;
        }

        public kv(int key, int value) {
            this.key = key;
            this.value = value;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(key);
            os.Marshal(value);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            key = os.Unmarshal_int();
            value = os.Unmarshal_int();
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
            builder.Append(key).Append(',');
            builder.Append(value).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
