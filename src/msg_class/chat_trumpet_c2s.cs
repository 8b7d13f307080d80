/*
 * Packs a trumpet chat line under message id 3513, decodes it back, and hands decoded objects to
 * listeners. The outer class does the routing. Marshal casts the object to its nested Data and
 * writes it. Unmarshal decodes bytes into a fresh Data. Process passes a decoded object to the
 * handlers added through AddReceiveListener. Data writes msgid, then the auth block, then the
 * message text, and both of its constructors get auth from NetworkManager for the same id.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3513: broadcasts a trumpet line.
    /// </summary>
    public class chat_trumpet_c2s : IProtocol {

        public static readonly ushort MSGID = 3513;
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
        /// With no subscriber the data is dropped and only an error is logged.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:chat_trumpet_c2s no handle ");
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if data is not this class's nested Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream per instance, reused by every decode; Replace loads the new bytes and Init
        /// runs before reading.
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
        public string message;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3513;
            // This runs even when the object is only a target for Unmarshal, which then reads into
            // this same auth object.
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            message = "";
        }

        public Data(string message) {
            msgid = 3513;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.message = message;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(message);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Reads into the existing auth object instead of creating one, so it relies on the
            // constructor having set auth.
            auth.Unmarshal(os);
            message = os.Unmarshal_string();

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
        /// Formats as (msgid,auth,message,) with a trailing comma; auth appears through its own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append(message).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
