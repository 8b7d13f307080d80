/*
 * Encodes and decodes message 2327, which carries two ball ids and a list of pos values. Process
 * hands a decoded object to registered listeners or logs an error when there are none. Marshal
 * writes a Data into a new stream. Unmarshal reads each buffer into a newly created Data, so
 * returned objects stay independent, while the input stream object is reused across calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class eat_skinneedling_c2s : IProtocol {

        public static readonly ushort MSGID = 2327;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:eat_skinneedling_c2s no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream is reused for every Unmarshal and loaded with each new buffer through Replace
        /// and Init, so concurrent calls on one instance share its state.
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
        public ushort eatballid;
        public ushort targetballid;
        public List<pos> createballpos;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2327;
            eatballid = 0;
            targetballid = 0;
            createballpos = new List<pos>();
        }

        public Data(ushort eatballid, ushort targetballid, List<pos> createballpos) {
            msgid = 2327;
            this.eatballid = eatballid;
            this.targetballid = targetballid;
            this.createballpos = createballpos;
        }
        
        /// <summary>
        /// Wire order is msgid, eatballid, targetballid, a 16-bit count, then each pos. Unmarshal
        /// reads in exactly this order, so a change here must be made on both sides. The cast keeps
        /// only the low 16 bits of the list size.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(eatballid);
            os.Marshal(targetballid);
            os.Marshal((ushort)createballpos.Count);
            foreach(var _iter_ in createballpos)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        /// <summary>
        /// Appends to createballpos, which is empty because the protocol's Unmarshal calls this on
        /// a new Data. On a Data built with the three-argument constructor, the decoded positions
        /// are added to the caller's list.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            eatballid = os.Unmarshal_ushort();
            targetballid = os.Unmarshal_ushort();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                pos v = new pos();
                v.Unmarshal(os);
                createballpos.Add(v);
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
        /// Example: eatballid 5, targetballid 9 and two positions give "(2327,5,9,[p1,p2,])".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(eatballid).Append(',');
            builder.Append(targetballid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in createballpos)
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
