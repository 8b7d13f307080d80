/*
 * Decodes message 3508, a reply that carries a string strid and a ushort like value after the
 * ushort message id. These are the same fields as request 3507, without its auth block. Unmarshal
 * on the outer class builds a fresh Data and fills it through a stream kept on the instance;
 * Process then hands the result to the registered listeners.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3508: the like state of a guestbook message.
    /// </summary>
    public class fabulous_message_s2c : IProtocol {

        public static readonly ushort MSGID = 3508;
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
        /// With no listener added, the decoded reply is only logged as an error and goes nowhere.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:fabulous_message_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Reused by every Unmarshal call on this protocol instance instead of allocating a stream
        /// per message.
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
        public string strid;
        public ushort like;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3508;
            strid = "";
            like = 0;
        }

        public Data(string strid, ushort like) {
            msgid = 3508;
            this.strid = strid;
            this.like = like;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(strid);
            os.Marshal(like);
            return os;
        }

        /// <summary>
        /// Reads msgid, strid and like in the order Marshal writes them; changing either order
        /// breaks the other side.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            strid = os.Unmarshal_string();
            like = os.Unmarshal_ushort();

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
        /// Example: msgid 3508, strid m1 and like 1 give (3508,m1,1,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(strid).Append(',');
            builder.Append(like).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
