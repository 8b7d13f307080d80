/*
 * Encodes and decodes message 481, which sends an http_auth value, an emoji id and a 16-bit flag.
 * Process forwards decoded data to listeners or logs an error if none are registered. Marshal
 * writes a given Data into a new stream. Unmarshal creates a new Data per call and fills it from a
 * reused input stream. Both constructors take auth from NetworkManager for message 481, so callers
 * supply only emojiid and flag.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class equip_emoji_c2s : IProtocol {

        public static readonly ushort MSGID = 481;
        private event ProtocolDelegate onReceiveEvent;
        public static ushort GetMsgId() {
            return MSGID;
        }

        public void AddReceiveListener(ProtocolDelegate p) {
            onReceiveEvent += p;
        }

        public void RemoveReceiveListener(ProtocolDelegate p) {
            onReceiveEvent -= p;
        }

        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:equip_emoji_c2s no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException when data is not this class's Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


        
        
    public class Data : IMarshal {
        public ushort msgid;
        public http_auth auth;
        public int emojiid;
        public short flag;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 481;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            emojiid = 0;
            flag = 0;
        }

        public Data(int emojiid, short flag) {
            msgid = 481;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.emojiid = emojiid;
            this.flag = flag;
        }
        
        /// <summary>
        /// Wire order: msgid, auth, a 32-bit emojiid, a 16-bit flag. Unmarshal reads the same
        /// sequence and decodes auth into the existing object.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(emojiid);
            os.Marshal(flag);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            auth.Unmarshal(os);
            emojiid = os.Unmarshal_int();
            flag = os.Unmarshal_short();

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
        /// Example: emoji 12, flag 1 gives "(481,a,12,1,)" where a is auth's own text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append(emojiid).Append(',');
            builder.Append(flag).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
