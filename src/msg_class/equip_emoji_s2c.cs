/*
 * Encodes and decodes message 482, which returns a list of emoji ids, a result code and a flag.
 * Process hands decoded data to listeners or logs an error when none exist. Unmarshal makes a new
 * Data each call, so returned objects are independent, and it reads from one input stream reused
 * across calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class equip_emoji_s2c : IProtocol {

        public static readonly ushort MSGID = 482;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:equip_emoji_s2c no handle ");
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
        public List<int> emojiids;
        public ushort result;
        public short flag;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 482;
            emojiids = new List<int>();
            result = 0;
            flag = 0;
        }

        public Data(List<int> emojiids, ushort result, short flag) {
            msgid = 482;
            this.emojiids = emojiids;
            this.result = result;
            this.flag = flag;
        }
        
        /// <summary>
        /// The list goes out as a 16-bit count followed by 32-bit ids, then result and flag; the
        /// cast keeps only the low 16 bits of the count. Unmarshal must read in this same order.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal((ushort)emojiids.Count);
            foreach(var _iter_ in emojiids)
            {
                os.Marshal(_iter_);
            }
            os.Marshal(result);
            os.Marshal(flag);
            return os;
        }

        /// <summary>
        /// Appends to emojiids, which starts empty on a new Data; on an object already holding ids,
        /// the decoded ones are added after them. Example: count 2 with ids 5 and 7, result 0, flag
        /// 1 leaves emojiids [5,7], result 0 and flag 1.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                int v = os.Unmarshal_int();
                emojiids.Add(v);
            }
            result = os.Unmarshal_ushort();
            flag = os.Unmarshal_short();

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
        /// No comma follows the closing bracket, as in "(482,[5,7,]0,1,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in emojiids)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(result).Append(',');
            builder.Append(flag).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
