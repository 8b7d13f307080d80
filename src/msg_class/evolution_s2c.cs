/*
 * Encodes and decodes message 477, whose payload is the message id followed by a 32-bit id.
 * Process forwards a decoded object to registered listeners or logs an error when none are
 * registered. Unmarshal creates a fresh Data for each buffer, so earlier results are not
 * overwritten, and it reads through one stream object kept on the protocol instance.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class evolution_s2c : IProtocol {

        public static readonly ushort MSGID = 477;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:evolution_s2c no handle ");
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
        public int evolutiontid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 477;
            evolutiontid = 0;
        }

        public Data(int evolutiontid) {
            msgid = 477;
            this.evolutiontid = evolutiontid;
        }
        
        /// <summary>
        /// Writes msgid before the id; Unmarshal relies on that order.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(evolutiontid);
            return os;
        }

        /// <summary>
        /// The msgid read from the stream replaces the 477 set by the constructor, so a buffer for
        /// another message is decoded with that other id.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            evolutiontid = os.Unmarshal_int();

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
        /// Example: id 8 gives "(477,8,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(evolutiontid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
