/*
 * Encodes and decodes message 3519 as a Data object and dispatches decoded objects to listeners
 * through Process. Data takes its auth block from NetworkManager when constructed, so a request
 * needs only start and count from the caller. On the wire the order is msgid, auth (a ulong role
 * id then a string key, as http_auth.Unmarshal reads it), start, count. Marshal and Unmarshal must
 * keep that order in step.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3519: asks for count replies to you from index start on.
    /// </summary>
    public class get_reply_me_c2s : IProtocol {

        public static readonly ushort MSGID = 3519;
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

        /// <summary>
        /// With no listener subscribed, the message is only logged as an error and dropped.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_reply_me_c2s no handle ");
            }
        }
        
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
        public uint start;
        public uint count;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3519;
            // auth is fetched for this msgid at construction, not at send time.
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            start = 0;
            count = 0;
        }

        public Data(uint start, uint count) {
            msgid = 3519;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.start = start;
            this.count = count;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(start);
            os.Marshal(count);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Reads into the auth object set by the constructor instead of creating one, so auth
            // must not be null here.
            auth.Unmarshal(os);
            start = os.Unmarshal_uint();
            count = os.Unmarshal_uint();

            return os;
        }

        /// <summary>
        /// _os_ is reused, so Clear and Init run before every Marshal call.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// With start 10, count 20 and an auth of role 5 and key k, prints (3519,(5,k,),10,20,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append(start).Append(',');
            builder.Append(count).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
