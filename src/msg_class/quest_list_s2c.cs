/*
 * Decodes the daily quest message. Unmarshal reads msgid, a counted list of qdata entries and a
 * counted list of int rewards into a new Data, and Process passes that Data to the listeners. Each
 * list is preceded by its own ushort count, and each qdata decodes itself, so the reader walks
 * through all quests before it reaches the reward count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4741: the day's missions and the activity rewards already claimed.
    /// </summary>
    public class quest_list_s2c : IProtocol {

        /// <summary>
        /// Data sets msgid to the literal 4741 rather than this field, so the two are kept equal by
        /// hand.
        /// </summary>
        public static readonly ushort MSGID = 4741;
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
        /// Every registered handler receives the same Data object; without any handler, only an
        /// error is logged.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:quest_list_s2c no handle ");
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
        public List<qdata> quests;
        public List<int> rewards;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4741;
            quests = new List<qdata>();
            rewards = new List<int>();
        }

        /// <summary>
        /// Both lists are stored by reference and must be non-null when marshaling, since Marshal
        /// reads their counts.
        /// </summary>
        public Data(List<qdata> quests, List<int> rewards) {
            msgid = 4741;
            this.quests = quests;
            this.rewards = rewards;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal((ushort)quests.Count);
            foreach(var _iter_ in quests)
            {
                os.Marshal(_iter_);
            }
            // The reward list gets its own count after the last quest. For two quests and rewards
            // 1 and 3, the wire holds count 2, both quests, count 2, then 1 and 3.
            os.Marshal((ushort)rewards.Count);
            foreach(var _iter_ in rewards)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Both lists are cleared before filling so that a reused Data keeps no earlier
            // entries.
            quests.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                qdata v = new qdata();
                v.Unmarshal(os);
                quests.Add(v);
            }
            rewards.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                int v = os.Unmarshal_int();
                rewards.Add(v);
            }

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
        /// The two lists are printed back to back with no comma between them; one quest q and
        /// rewards 1 and 3 give "(4741,[q,][1,3,])".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in quests)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append('[');
            foreach(var _iter_ in rewards)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
