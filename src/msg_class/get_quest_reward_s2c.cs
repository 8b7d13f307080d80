/*
 * Turns message 4611 between bytes and a Data object holding a ushort msgid and an int id, and
 * hands decoded objects to registered listeners. Unmarshal fills a new Data from the bytes,
 * Process passes an object to every subscribed delegate, and Marshal turns a Data back into bytes.
 * The wire layout is msgid then id, in the same order in both directions.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4611 reply: the activity reward id claimed.
    /// </summary>
    public class get_quest_reward_s2c : IProtocol {

        public static readonly ushort MSGID = 4611;
        /// <summary>
        /// Listeners are added and removed through the two methods below; when none are left the
        /// event is null and Process logs instead of dispatching.
        /// </summary>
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_quest_reward_s2c no handle ");
            }
        }
        
        /// <summary>
        /// The argument must be this class's nested Data; any other type throws
        /// InvalidCastException at the cast.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream is kept per instance and reused by every Unmarshal call; Replace and then
        /// Init run on it before each read.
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
        public int id;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4611;
            id = 0;
        }

        public Data(int id) {
            msgid = 4611;
            this.id = id;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(id);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            // msgid is read from the stream, so a decoded object carries the value that was sent
            // even though the constructor set 4611.
            msgid = os.Unmarshal_ushort();
            id = os.Unmarshal_int();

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
        /// Each field is followed by a comma, so new Data(7) prints (4611,7,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(id).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
