/*
 * Handles message 4616, which carries two ulong times, a list of sevenland_reward entries and a
 * uint cost. The reward list travels as a ushort count followed by each entry's two ints.
 * resignmoney follows the list, so where it starts depends on the count read before it. The
 * endpoint decodes incoming bytes into a new Data and hands it to listeners through Process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4616: the seven-day event window, its reward states and the price of a make-up claim.
    /// </summary>
    public class sevenland_s2c : IProtocol {

        public static readonly ushort MSGID = 4616;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:sevenland_s2c no handle ");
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
        /// Written and read as ulong values; the code does not interpret them.
        /// </summary>
        public ulong starttime;
        public ulong endtime;
        public List<sevenland_reward> rewards;
        public uint resignmoney;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4616;
            starttime = 0;
            endtime = 0;
            rewards = new List<sevenland_reward>();
            resignmoney = 0;
        }

        public Data(ulong starttime, ulong endtime, List<sevenland_reward> rewards, uint resignmoney) {
            msgid = 4616;
            this.starttime = starttime;
            this.endtime = endtime;
            this.rewards = rewards;
            this.resignmoney = resignmoney;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(starttime);
            os.Marshal(endtime);
            // The count is cast to ushort, so the list must hold at most 65535 rewards for the
            // count to match the entries written.
            os.Marshal((ushort)rewards.Count);
            foreach(var _iter_ in rewards)
            {
                os.Marshal(_iter_);
            }
            os.Marshal(resignmoney);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            starttime = os.Unmarshal_ulong();
            endtime = os.Unmarshal_ulong();
            rewards.Clear();
            // Each pass creates a sevenland_reward and lets it read its two ints. A count of 0
            // skips straight to resignmoney.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                sevenland_reward v = new sevenland_reward();
                v.Unmarshal(os);
                rewards.Add(v);
            }
            resignmoney = os.Unmarshal_uint();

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
        /// Default values print as (4616,0,0,[]0,) because no comma follows the closing bracket.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(starttime).Append(',');
            builder.Append(endtime).Append(',');
            builder.Append('[');
            foreach(var _iter_ in rewards)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(resignmoney).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
