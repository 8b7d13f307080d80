using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 1325 request: leave the team.
    /// </summary>
    public class zhandui_out_c2s : IProtocol {

        public static readonly ushort MSGID = 1325;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:zhandui_out_c2s no handle ");
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException for anything but this class's Data.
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


    /// <summary>
    /// Wire order: msgid, then the auth block. Nothing else is sent with this request.
    /// </summary>
    public class Data : IMarshal {
        public ushort msgid;
        public http_auth auth;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 1325;
            // The auth block is fetched once, when the Data is built, not when it is marshalled.
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // This reads into the auth object the constructor fetched, so that object must not be
            // null.
            auth.Unmarshal(os);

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
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
