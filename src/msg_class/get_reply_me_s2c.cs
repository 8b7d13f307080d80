/*
 * Decodes message 3520 into a Data holding two uints and a list of leavemsg entries, and passes it
 * to listeners through Process. Unmarshal creates a Data, loads the bytes into the shared
 * unmarshalOct stream and lets Data read msgid, total, start, a ushort element count and then that
 * many leavemsg records. Marshal writes the same layout from a Data, so the two must stay in step
 * when fields change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3520: replies to you from index start on, of total.
    /// </summary>
    public class get_reply_me_s2c : IProtocol {

        public static readonly ushort MSGID = 3520;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_reply_me_s2c no handle ");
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
        public uint total;
        public uint start;
        public List<leavemsg> messages;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3520;
            total = 0;
            start = 0;
            messages = new List<leavemsg>();
        }

        /// <summary>
        /// The list passed in is kept by reference, not copied, so later changes by the caller show
        /// up when the object is marshalled.
        /// </summary>
        public Data(uint total, uint start, List<leavemsg> messages) {
            msgid = 3520;
            this.total = total;
            this.start = start;
            this.messages = messages;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(total);
            os.Marshal(start);
            // The count goes out as a ushort, so the list is sized for at most 65,535 entries.
            os.Marshal((ushort)messages.Count);
            foreach(var _iter_ in messages)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            total = os.Unmarshal_uint();
            start = os.Unmarshal_uint();
            // Clear runs first so that entries from an earlier decode into the same object do not
            // remain.
            messages.Clear();
            // The loop runs once per counted entry: a count of 0 leaves messages empty, and a
            // count of 3 reads three leavemsg records in order.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                leavemsg v = new leavemsg();
                v.Unmarshal(os);
                messages.Add(v);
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
        /// Entries print inside brackets, each followed by a comma, with no comma after the closing
        /// bracket. Total 5, start 0 and two entries a and b give (3520,5,0,[a,b,]).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(total).Append(',');
            builder.Append(start).Append(',');
            builder.Append('[');
            foreach(var _iter_ in messages)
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
