/*
 * Encodes and decodes message 476, which carries an http_auth value and a 32-bit id. Process
 * passes a decoded object to registered listeners or logs an error when there are none. Marshal
 * writes a given Data into a new stream. Unmarshal creates a new Data per call and reads into it
 * from a stream object reused across calls. Both Data constructors take auth from NetworkManager
 * for message 476 rather than from the caller.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class evolution_c2s : IProtocol {

        public static readonly ushort MSGID = 476;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:evolution_c2s no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared by every Unmarshal call on this instance; each call loads it with the new buffer
        /// through Replace and Init before reading.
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
        public int evolutionsid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 476;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            evolutionsid = 0;
        }

        public Data(int evolutionsid) {
            msgid = 476;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.evolutionsid = evolutionsid;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(evolutionsid);
            return os;
        }

        /// <summary>
        /// Reads msgid, then decodes auth into the object the constructor obtained, then the id, in
        /// Marshal's order; any difference in order would shift every later field.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            auth.Unmarshal(os);
            evolutionsid = os.Unmarshal_int();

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
        /// Example: id 30 gives "(476,a,30,)" where a is auth's ToString text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append(evolutionsid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
