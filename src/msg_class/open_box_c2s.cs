/*
 * Wraps the request that opens a chest slot. The open_box_c2s protocol object converts a Data
 * instance to bytes and back through OctetsStream, and passes decoded instances to the listeners
 * registered on it. Data writes msgid, then an auth block from NetworkManager, then the slot, and
 * reads them back in that same order.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 114 request: opens the chest in a slot.
    /// </summary>
    public class open_box_c2s : IProtocol {

        /// <summary>
        /// Data's constructors set msgid to the literal 114 rather than reading MSGID, so the two
        /// must be changed together.
        /// </summary>
        public static readonly ushort MSGID = 114;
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
        /// With no listener attached, the data is dropped and only an error is logged.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:open_box_c2s no handle ");
            }
        }
        
        /// <summary>
        /// The argument must be this class's Data; any other type fails the cast.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            // The same stream object is reused on every call: Replace loads the new bytes, and
            // Init is called after it, before any field is read.
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public http_auth auth;
        public ushort slot;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 114;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            slot = 0;
        }

        public Data(ushort slot) {
            msgid = 114;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.slot = slot;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(slot);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Fills the auth object the constructor already obtained instead of creating one, so
            // this step depends on the constructor having set it.
            auth.Unmarshal(os);
            slot = os.Unmarshal_ushort();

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
            builder.Append(auth).Append(',');
            builder.Append(slot).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
