/*
 * Carries message 2320, a list of result records, between bytes and a Data record. Unmarshal reads
 * a ushort count, then builds one result per entry, and each result reads its own fields from the
 * shared stream. Process hands the filled Data to the subscribed listeners or logs an error if
 * none are attached. Marshal writes the count and then each result in list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2320 from the room server: the match is over; a result row for each of its players.
    /// </summary>
    public class game_result_s2c : IProtocol {

        public static readonly ushort MSGID = 2320;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:game_result_s2c no handle ");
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
        /// The no-argument constructor builds this list empty; the other constructor stores the
        /// caller's list itself, so later changes to that list show up in what is marshaled.
        /// </summary>
        public List<result> results;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2320;
            results = new List<result>();
        }

        public Data(List<result> results) {
            msgid = 2320;
            this.results = results;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            // The int Count is cast to ushort; keep the list to at most 65535 results so the count
            // Unmarshal reads matches the records that follow.
            os.Marshal((ushort)results.Count);
            foreach(var _iter_ in results)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Clearing first keeps stale rows out when a Data is read twice; a count of 2 runs the
            // loop twice and adds two new result objects.
            results.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                result v = new result();
                v.Unmarshal(os);
                results.Add(v);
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
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in results)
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
