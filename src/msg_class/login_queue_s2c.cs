/*
 * Serializes and parses message 107, which carries an unsigned 32-bit queuenum after the message
 * id. Data.Marshal writes msgid then queuenum, and Data.Unmarshal reads them in that order. The
 * outer class decodes each received byte array into a new Data and passes it to its listeners
 * through Process.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 107: the role's place in the login queue; 0 when it may enter.
    /// </summary>
    public class login_queue_s2c : IProtocol {

        public static readonly ushort MSGID = 107;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:login_queue_s2c no handle ");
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
            // Each call returns a new Data, so a listener can keep it after later messages arrive.
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public uint queuenum;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 107;
            queuenum = 0;
        }

        /// <summary>
        /// Used to build a Data to send; queuenum is a uint, so it cannot hold a negative value.
        /// </summary>
        public Data(uint queuenum) {
            msgid = 107;
            this.queuenum = queuenum;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(queuenum);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // queuenum is read right after msgid; unlike request 106, no auth comes before it.
            queuenum = os.Unmarshal_uint();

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
            // For queuenum 5 this prints (107,5,).
            builder.Append(queuenum).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
