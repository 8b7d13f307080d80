/*
 * Decodes message 4618, the top-up event state. After the ushort message id come the start time,
 * end time and gold charged as uints, then a ushort-counted list of ints and a ushort-counted list
 * of protodata records. The outer class builds a fresh Data in Unmarshal through a stream kept on
 * the instance and hands decoded objects to listeners in Process. Marshal writes a given Data back
 * out in the same layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4618: the top-up event window, the gold charged, the rewards taken and the rewards.
    /// </summary>
    public class feast_charge_s2c : IProtocol {

        public static readonly ushort MSGID = 4618;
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
        /// Without a listener, the decoded state is logged as an error and dropped.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:feast_charge_s2c no handle ");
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
        public uint starttime;
        public uint endtime;
        public uint chargegold;
        public List<int> haved;
        public List<protodata> rewards;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4618;
            starttime = 0;
            endtime = 0;
            chargegold = 0;
            haved = new List<int>();
            rewards = new List<protodata>();
        }

        /// <summary>
        /// Keeps references to the caller's lists, so Unmarshal on this Data clears and refills
        /// them; a null list makes Marshal throw.
        /// </summary>
        public Data(uint starttime, uint endtime, uint chargegold, List<int> haved, List<protodata> rewards) {
            msgid = 4618;
            this.starttime = starttime;
            this.endtime = endtime;
            this.chargegold = chargegold;
            this.haved = haved;
            this.rewards = rewards;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(starttime);
            os.Marshal(endtime);
            os.Marshal(chargegold);
            // Each list is preceded by its count as a ushort, so lists must stay below 65536
            // entries. Example: haved [3,5] with no rewards appends ushort 2, int 3, int 5, ushort
            // 0.
            os.Marshal((ushort)haved.Count);
            foreach(var _iter_ in haved)
            {
                os.Marshal(_iter_);
            }
            os.Marshal((ushort)rewards.Count);
            foreach(var _iter_ in rewards)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            // Reads in the order Marshal writes; haved entries are read as int, matching the int
            // elements Marshal writes.
            msgid = os.Unmarshal_ushort();
            starttime = os.Unmarshal_uint();
            endtime = os.Unmarshal_uint();
            chargegold = os.Unmarshal_uint();
            haved.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                int v = os.Unmarshal_int();
                haved.Add(v);
            }
            rewards.Clear();
            // Each reward is read into a new protodata, so entries are never shared with earlier
            // decodes.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                protodata v = new protodata();
                v.Unmarshal(os);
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
        /// Each list is bracketed, with a trailing comma after each item and no comma between the
        /// two groups. Example: msgid 4618, times 0, gold 0, haved [3,5] and no rewards give
        /// (4618,0,0,0,[3,5,][]).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(starttime).Append(',');
            builder.Append(endtime).Append(',');
            builder.Append(chargegold).Append(',');
            builder.Append('[');
            foreach(var _iter_ in haved)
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
