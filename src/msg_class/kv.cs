/*
 * Holds one changed account attribute as a key plus three value slots, of type short, int and
 * string. Marshal writes all four fields in the order key, short, int, string, whichever slot
 * carries the value, and Unmarshal reads them back in that order. It has no message id of its own.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// An attribute of the account that changed: its key and its new value, in the field that fits its type.
    /// </summary>
    public class kv : IMarshal {
        public ushort key;
        public short _value_short;
        public int _value_int;
        public string _value_string;
        OctetsStream _os_ = new OctetsStream();
        public kv() {
            key = 0;
            _value_short = 0;
            _value_int = 0;
            _value_string = "";
        }

        public kv(ushort key, short _value_short, int _value_int, string _value_string) {
            this.key = key;
            this._value_short = _value_short;
            this._value_int = _value_int;
            this._value_string = _value_string;
        }

        /// <summary>
        /// Unused slots still take space: a value kept in the string slot is preceded by the short
        /// and int slots, written as whatever they hold, which is 0 after the default constructor.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(key);
            os.Marshal(_value_short);
            os.Marshal(_value_int);
            os.Marshal(_value_string);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            key = os.Unmarshal_ushort();
            _value_short = os.Unmarshal_short();
            _value_int = os.Unmarshal_int();
            _value_string = os.Unmarshal_string();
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
            builder.Append(_value_short).Append(',');
            builder.Append(_value_int).Append(',');
            builder.Append(_value_string).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
