/*
 * Reads message 1320, the reply to an application, which carries a cooldown in seconds as a ulong.
 * Unmarshal fills a new Data from the reused input stream, reading msgid and then cooltime.
 * Process hands it to every listener, or logs an error if there is none.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 1320 reply: seconds until the player may apply again.
    /// </summary>
    public class zhandui_apply_s2c : IProtocol {

        public static readonly ushort MSGID = 1320;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:zhandui_apply_s2c no handle ");
            }
        }
        
        /// <summary>
        /// Writes msgid then cooltime into a new stream; passing anything other than this class's
        /// Data fails at the cast.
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


    public class Data : IMarshal {
        public ushort msgid;
        /// <summary>
        /// cooltime is unsigned, so it cannot be negative; 0 is also the default.
        /// </summary>
        public ulong cooltime;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 1320;
            cooltime = 0;
        }

        public Data(ulong cooltime) {
            msgid = 1320;
            this.cooltime = cooltime;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(cooltime);
            return os;
        }

        /// <summary>
        /// Reads in the order Marshal writes. msgid is taken from the stream and not checked, so
        /// bytes from another message yield whatever id they hold.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            cooltime = os.Unmarshal_ulong();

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
        /// Data(30) prints as "(1320,30,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(cooltime).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
