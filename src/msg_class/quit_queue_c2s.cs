/*
 * Builds the request to leave a queue. Data holds msgid, an auth block fetched from NetworkManager
 * for that msgid, and a uint queue id. The protocol object marshals these in that order, or
 * decodes them back through a reused stream.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 110 request: leaves the login queue.
    /// </summary>
    public class quit_queue_c2s : IProtocol {

        /// <summary>
        /// Kept in step with the literal 110 used by Data's constructors.
        /// </summary>
        public static readonly ushort MSGID = 110;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:quit_queue_c2s no handle ");
            }
        }
        
        /// <summary>
        /// Writes into a new stream each time; a non-Data argument fails the cast.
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
        public uint queueid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 110;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            queueid = 0;
        }

        /// <summary>
        /// The auth block is fetched at construction, so the message carries whatever
        /// NetworkManager returns for 110 at that moment.
        /// </summary>
        public Data(uint queueid) {
            msgid = 110;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.queueid = queueid;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            // The queue id follows auth, so a reader must consume all of auth before reading it.
            os.Marshal(queueid);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Fills the auth object already set by the constructor instead of making a new one.
            auth.Unmarshal(os);
            queueid = os.Unmarshal_uint();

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
        /// For queue id 42, the text is "(110,&lt;auth&gt;,42,)", where &lt;auth&gt; is auth's own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append(queueid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
