/*
 * Handles message 4617, which carries a short id and a short state after a claim. Incoming bytes
 * are decoded into a new Data and passed by Process to the listeners. Marshal and ToBytes encode
 * msgid, id and state in the same order that Unmarshal reads them.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4617: a seven-day reward state after a claim.
    /// </summary>
    public class sevenland_reward_s2c : IProtocol {

        public static readonly ushort MSGID = 4617;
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
        /// Forwards the decoded Data to every subscriber, or only logs an error when there are
        /// none.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:sevenland_reward_s2c no handle ");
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
        /// <summary>
        /// Both id and state are signed shorts, the same type as the id sent in message 4746.
        /// </summary>
        public short id;
        public short state;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4617;
            id = 0;
            state = 0;
        }

        public Data(short id, short state) {
            msgid = 4617;
            this.id = id;
            this.state = state;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(id);
            os.Marshal(state);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            id = os.Unmarshal_short();
            state = os.Unmarshal_short();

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
        /// Example: new Data(2, 1) prints as (4617,2,1,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(id).Append(',');
            builder.Append(state).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
