/*
 * Decodes the server's notice that a chest slot was opened. Unmarshal loads the bytes into a
 * reused OctetsStream and builds a Data by reading msgid and then slot; Process hands that Data to
 * each registered listener. Unlike the request, Data carries no auth block, so its layout is just
 * two ushorts.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 115: the chest in the slot has been opened.
    /// </summary>
    public class open_box_s2c : IProtocol {

        /// <summary>
        /// Must match the literal 115 set in Data's constructors, which do not read this field.
        /// </summary>
        public static readonly ushort MSGID = 115;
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
                // Reached when a message arrives before any handler has been added; the message is
                // then lost.
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:open_box_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            // A fresh Data is built for each message, so listeners can keep the returned object.
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public ushort slot;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 115;
            slot = 0;
        }

        public Data(ushort slot) {
            msgid = 115;
            this.slot = slot;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(slot);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            // The order must match Marshal: msgid first, then slot. For example, a slot of 3
            // round-trips as the two ushorts 115 and 3.
            msgid = os.Unmarshal_ushort();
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
            builder.Append(slot).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
