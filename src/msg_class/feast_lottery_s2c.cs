/*
 * Decodes message 4620, the lottery event state: the ushort message id, the start and end times as
 * uints, a ushort taken value and a protolucklottery record. Unmarshal on the outer class creates
 * a Data, whose default constructor allocates the lottery record. It then fills that Data in place
 * through a stream kept on the instance, and Process passes the result to listeners.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4620: the lottery event window, the free draws left and the prize pool.
    /// </summary>
    public class feast_lottery_s2c : IProtocol {

        public static readonly ushort MSGID = 4620;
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
        /// With no listener, the state is logged as an error and discarded.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:feast_lottery_s2c no handle ");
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
        public ushort taken;
        public protolucklottery lottery;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4620;
            starttime = 0;
            endtime = 0;
            taken = 0;
            lottery = new protolucklottery();
        }

        /// <summary>
        /// Keeps the caller's lottery object, so Unmarshal on this Data overwrites that object's
        /// fields; a null lottery makes Unmarshal throw.
        /// </summary>
        public Data(uint starttime, uint endtime, ushort taken, protolucklottery lottery) {
            msgid = 4620;
            this.starttime = starttime;
            this.endtime = endtime;
            this.taken = taken;
            this.lottery = lottery;
        }
        
        /// <summary>
        /// The wire order is msgid, starttime, endtime, taken, lottery; Unmarshal reads in the same
        /// order.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(starttime);
            os.Marshal(endtime);
            os.Marshal(taken);
            os.Marshal(lottery);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            starttime = os.Unmarshal_uint();
            endtime = os.Unmarshal_uint();
            taken = os.Unmarshal_ushort();
            // Fills the existing lottery object rather than assigning a new one, so it must be
            // non-null before decoding.
            lottery.Unmarshal(os);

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
        /// Example: msgid 4620, times 10 and 20, and taken 2 give (4620,10,20,2,L,), where L is the
        /// lottery's own ToString output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(starttime).Append(',');
            builder.Append(endtime).Append(',');
            builder.Append(taken).Append(',');
            builder.Append(lottery).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
