/*
 * Decodes the confirmation that a guestbook message was deleted, under message id 3510, and
 * delivers it to subscribed handlers. The nested Data has no auth block. It holds msgid, the owner
 * id and the message's string id, which Marshal writes and Unmarshal reads in that order. Handlers
 * get the Data built by Unmarshal through Process.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3510: the message was deleted.
    /// </summary>
    public class del_leave_message_s2c : IProtocol {

        public static readonly ushort MSGID = 3510;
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
        /// If no handler is subscribed, the message is only logged as an error.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:del_leave_message_s2c no handle ");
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
        /// One stream reused across decodes; Replace then Init ready it for each new byte array.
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
        public ulong owner;
        public string strid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3510;
            owner = 0;
            strid = "";
        }

        public Data(ulong owner, string strid) {
            msgid = 3510;
            this.owner = owner;
            this.strid = strid;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(owner);
            os.Marshal(strid);
            return os;
        }

        /// <summary>
        /// Overwrites every field from the stream, msgid included, with no check that it equals
        /// 3510.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            owner = os.Unmarshal_ulong();
            strid = os.Unmarshal_string();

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
        /// Output is (msgid,owner,strid,), e.g. owner 42 and strid "m1" give (3510,42,m1,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(owner).Append(',');
            builder.Append(strid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
