/*
 * Defines the handler for message 2303 and its nested Data payload, which carries nothing but the
 * message id. Marshal casts the caller's object to Data and writes the id into a new stream.
 * Unmarshal reads it back through a stream kept on the handler. Process hands decoded objects to
 * every subscribed listener, or logs an error when none exist. Unlike the login, join and logout
 * requests, building this Data makes no NetworkManager call, since it has no auth block.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2303 to the room server: a heartbeat.
    /// </summary>
    public class room_heart_beat_c2s : IProtocol {

        /// <summary>
        /// Data's constructor hard-codes the same 2303 into msgid.
        /// </summary>
        public static readonly ushort MSGID = 2303;
        private event ProtocolDelegate onReceiveEvent;
        public static ushort GetMsgId() {
            return MSGID;
        }

        /// <summary>
        /// Adding one delegate twice makes Process call it twice.
        /// </summary>
        public void AddReceiveListener(ProtocolDelegate p) {
            onReceiveEvent += p;
        }

        public void RemoveReceiveListener(ProtocolDelegate p) {
            onReceiveEvent -= p;
        }

        /// <summary>
        /// Subscribers run in the order added. With none, the data is dropped after the error log.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:room_heart_beat_c2s no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if data is not this handler's nested Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Reused by every Unmarshal call; Replace and Init load and prepare each new byte array.
        /// </summary>
        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    /// <summary>
    /// The whole payload is msgid, so the encoded message is just the id.
    /// </summary>
    public class Data : IMarshal {
        public ushort msgid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2303;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            return os;
        }

        /// <summary>
        /// Stores whatever id the stream holds, replacing the 2303 set by the constructor.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();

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
            builder.Append(msgid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
