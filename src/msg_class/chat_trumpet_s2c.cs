/*
 * Encodes and decodes the trumpet broadcast under message id 3514 and passes decoded objects to
 * subscribed handlers. Unmarshal builds a new nested Data from the bytes, and Process raises the
 * event with it. Data has no auth block. Its layout is msgid, roleid, iconid, name, message,
 * chattime, trumpetnum, and Marshal and Unmarshal must keep that order in step.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3514: a trumpet line broadcast, with the trumpet tickets the receiver has left.
    /// </summary>
    public class chat_trumpet_s2c : IProtocol {

        public static readonly ushort MSGID = 3514;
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
        /// Invokes every subscribed delegate; if there are none, the message goes unhandled and
        /// only an error is logged.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:chat_trumpet_s2c no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if data is not this class's nested Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared by all decodes on this instance; Replace swaps in the incoming bytes and Init is
        /// called before Data reads from it.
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
        public ulong roleid;
        public ushort iconid;
        public string name;
        public string message;
        public ulong chattime;
        public uint trumpetnum;

        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// msgid starts at 3514, but Unmarshal overwrites it with whatever id the stream holds.
        /// </summary>
        public Data() {
            msgid = 3514;
            roleid = 0;
            iconid = 0;
            name = "";
            message = "";
            chattime = 0;
            trumpetnum = 0;
        }

        public Data(ulong roleid, ushort iconid, string name, string message, ulong chattime, uint trumpetnum) {
            msgid = 3514;
            this.roleid = roleid;
            this.iconid = iconid;
            this.name = name;
            this.message = message;
            this.chattime = chattime;
            this.trumpetnum = trumpetnum;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(roleid);
            os.Marshal(iconid);
            os.Marshal(name);
            os.Marshal(message);
            os.Marshal(chattime);
            os.Marshal(trumpetnum);
            return os;
        }

        /// <summary>
        /// The msgid read here is not compared with 3514; the stream's value is kept as it is.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            roleid = os.Unmarshal_ulong();
            iconid = os.Unmarshal_ushort();
            name = os.Unmarshal_string();
            message = os.Unmarshal_string();
            chattime = os.Unmarshal_ulong();
            trumpetnum = os.Unmarshal_uint();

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
        /// Prints every field in wire order with a trailing comma, e.g. msgid 3514, roleid 7,
        /// iconid 1, name "ab", message "hi", chattime 100, trumpetnum 3 gives
        /// (3514,7,1,ab,hi,100,3,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(roleid).Append(',');
            builder.Append(iconid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(message).Append(',');
            builder.Append(chattime).Append(',');
            builder.Append(trumpetnum).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
