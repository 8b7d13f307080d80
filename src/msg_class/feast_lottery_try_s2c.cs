/*
 * Decodes message 4743, the result of a draw: the ushort message id, a ushort taken value, a
 * protolucklottery record of the same type as in message 4620, and an itemdata. Unmarshal creates
 * a Data whose default constructor allocates both records, then fills them in place through a
 * stream kept on the instance.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4743 reply: the free draws left, the next prize pool and the prize drawn.
    /// </summary>
    public class feast_lottery_try_s2c : IProtocol {

        public static readonly ushort MSGID = 4743;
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
        /// Without a listener, the draw result is logged as an error and lost.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:feast_lottery_try_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Reused across Unmarshal calls on this protocol instance.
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
        public ushort taken;
        public protolucklottery lottery;
        public itemdata selectitem;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4743;
            taken = 0;
            lottery = new protolucklottery();
            selectitem = new itemdata();
        }

        /// <summary>
        /// Keeps the caller's lottery and selectitem objects; a later Unmarshal overwrites their
        /// fields, and a null one makes Unmarshal throw.
        /// </summary>
        public Data(ushort taken, protolucklottery lottery, itemdata selectitem) {
            msgid = 4743;
            this.taken = taken;
            this.lottery = lottery;
            this.selectitem = selectitem;
        }
        
        /// <summary>
        /// Layout: msgid, taken, lottery, selectitem. Unmarshal must read in exactly this order or
        /// later fields shift.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(taken);
            os.Marshal(lottery);
            os.Marshal(selectitem);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            taken = os.Unmarshal_ushort();
            // Both records are decoded into the existing objects rather than into new ones.
            lottery.Unmarshal(os);
            selectitem.Unmarshal(os);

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
        /// Example: taken 1 gives (4743,1,L,S,), where L and S are the records' own ToString
        /// output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(taken).Append(',');
            builder.Append(lottery).Append(',');
            builder.Append(selectitem).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
