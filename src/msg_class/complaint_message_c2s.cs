/*
 * Builds the report request under message id 3511, decodes it back, and hands decoded objects to
 * subscribed handlers. The nested Data carries msgid, the auth block, the owner id and the string
 * id of the message. Marshal writes these in that order and Unmarshal reads them the same way.
 * Both Data constructors get auth from NetworkManager for id 3511, so creating any Data, even one
 * used only for decoding, calls into NetworkManager.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3511: reports a guestbook message.
    /// </summary>
    public class complaint_message_c2s : IProtocol {

        public static readonly ushort MSGID = 3511;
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
        /// Raises the event when at least one handler is subscribed; otherwise it only logs an
        /// error and the data goes nowhere.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:complaint_message_c2s no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if data is not this class's nested Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// A single stream reused across decodes on this instance; Replace loads the new bytes and
        /// Init precedes the read.
        /// </summary>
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
        public ulong owner;
        public string strid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3511;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            owner = 0;
            strid = "";
        }

        public Data(ulong owner, string strid) {
            msgid = 3511;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.owner = owner;
            this.strid = strid;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(owner);
            os.Marshal(strid);
            return os;
        }

        /// <summary>
        /// Fills the auth object set by the constructor instead of replacing it, then reads owner
        /// and strid in the order Marshal wrote them.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            auth.Unmarshal(os);
            owner = os.Unmarshal_ulong();
            strid = os.Unmarshal_string();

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
        /// Output looks like (3511,auth,owner,strid,) with a trailing comma after the last field.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append(owner).Append(',');
            builder.Append(strid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
