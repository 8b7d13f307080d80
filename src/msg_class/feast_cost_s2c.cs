/*
 * Decodes message 4619, the contribution event state. After the ushort message id come the start
 * time, end time and contribution as uints, then a ushort-counted list of uints and a
 * ushort-counted list of protofriendly records. It has the same shape as message 4618, except that
 * haved holds uints instead of ints and the rewards are protofriendly, so code shared between the
 * two must not mix their element readers. The outer class decodes through a stream kept on the
 * instance and passes results to listeners in Process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4619: the contribution event window, the contribution, the rewards taken and the rewards.
    /// </summary>
    public class feast_cost_s2c : IProtocol {

        public static readonly ushort MSGID = 4619;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:feast_cost_s2c no handle ");
            }
        }
        
        /// <summary>
        /// The cast requires this file's Data; any other object throws InvalidCastException.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Held per protocol instance and reused by each Unmarshal call.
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
        public uint starttime;
        public uint endtime;
        public uint contribution;
        public List<uint> haved;
        public List<protofriendly> rewards;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4619;
            starttime = 0;
            endtime = 0;
            contribution = 0;
            haved = new List<uint>();
            rewards = new List<protofriendly>();
        }

        /// <summary>
        /// Stores the caller's lists by reference; a later Unmarshal on this Data clears and
        /// refills them, and null lists make Marshal throw.
        /// </summary>
        public Data(uint starttime, uint endtime, uint contribution, List<uint> haved, List<protofriendly> rewards) {
            msgid = 4619;
            this.starttime = starttime;
            this.endtime = endtime;
            this.contribution = contribution;
            this.haved = haved;
            this.rewards = rewards;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(starttime);
            os.Marshal(endtime);
            os.Marshal(contribution);
            // Counts are written as ushort, so each list must hold fewer than 65536 entries for
            // the reader to stay aligned.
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
            msgid = os.Unmarshal_ushort();
            starttime = os.Unmarshal_uint();
            endtime = os.Unmarshal_uint();
            contribution = os.Unmarshal_uint();
            // Clearing first lets a reused Data be decoded again without keeping entries from the
            // previous message.
            haved.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                // Read as uint because Marshal writes the uint elements of haved.
                uint v = os.Unmarshal_uint();
                haved.Add(v);
            }
            rewards.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                protofriendly v = new protofriendly();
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
        /// Example: msgid 4619, times 10 and 20, contribution 5, haved [1] and one reward give
        /// (4619,10,20,5,[1,][r,]), where r is the reward's own ToString output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(starttime).Append(',');
            builder.Append(endtime).Append(',');
            builder.Append(contribution).Append(',');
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
