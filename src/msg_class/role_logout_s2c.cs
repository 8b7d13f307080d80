/*
 * Defines the handler for message 105 and its nested Data payload of message id and a ushort
 * result. Unmarshal decodes incoming bytes into a new Data through one stream kept on the handler.
 * Process passes that object to every subscriber, logging an error if there are none. Data can
 * also be built directly with a result code and serialized through Marshal or its own ToBytes.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 105: the role has logged out.
    /// </summary>
    public class role_logout_s2c : IProtocol {

        /// <summary>
        /// Both Data constructors write this same 105 into msgid.
        /// </summary>
        public static readonly ushort MSGID = 105;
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
        /// Subscribers are called in subscription order with one shared object. Without any, the
        /// reply is only logged as unhandled.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:role_logout_s2c no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException unless data is this handler's nested Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared across Unmarshal calls; Replace and Init load and prepare each new input.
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
        public ushort result;

        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// result starts at 0 until Unmarshal overwrites it.
        /// </summary>
        public Data() {
            msgid = 105;
            result = 0;
        }

        /// <summary>
        /// Only the result is a parameter; msgid stays fixed at 105.
        /// </summary>
        public Data(ushort result) {
            msgid = 105;
            this.result = result;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(result);
            return os;
        }

        /// <summary>
        /// Reads msgid then result, the same order Marshal writes them.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            result = os.Unmarshal_ushort();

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
            builder.Append(result).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
