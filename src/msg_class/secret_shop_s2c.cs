/*
 * Handles message 4602. Its payload holds a list of shopitems, two ushort values for the next
 * refresh and the refresh cost, and a list of bought shop ids. Both lists travel as a ushort count
 * followed by the entries. Marshal and Unmarshal walk the fields in the same order, so one can
 * read what the other writes. The endpoint decodes incoming bytes into a new Data and passes it to
 * its listeners through Process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4602 reply: the mystery shop goods, the hour of the next refresh, the cost of a hand refresh and the shop ids already bought.
    /// </summary>
    public class secret_shop_s2c : IProtocol {

        public static readonly ushort MSGID = 4602;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:secret_shop_s2c no handle ");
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
        /// Encoded as a count, then each shopitems through the stream. Decoded by creating a new
        /// shopitems per entry and calling its Unmarshal.
        /// </summary>
        public List<shopitems> items;
        public ushort nextrefreshtime;
        public ushort handrefreshmoney;
        /// <summary>
        /// Count first, then each id as a ushort.
        /// </summary>
        public List<ushort> buyshopids;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4602;
            items = new List<shopitems>();
            nextrefreshtime = 0;
            handrefreshmoney = 0;
            buyshopids = new List<ushort>();
        }

        public Data(List<shopitems> items, ushort nextrefreshtime, ushort handrefreshmoney, List<ushort> buyshopids) {
            msgid = 4602;
            this.items = items;
            this.nextrefreshtime = nextrefreshtime;
            this.handrefreshmoney = handrefreshmoney;
            this.buyshopids = buyshopids;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            // Both counts are cast to ushort, so each list has to stay at or below 65535 entries
            // for the count to match what follows.
            os.Marshal((ushort)items.Count);
            foreach(var _iter_ in items)
            {
                os.Marshal(_iter_);
            }
            os.Marshal(nextrefreshtime);
            os.Marshal(handrefreshmoney);
            os.Marshal((ushort)buyshopids.Count);
            foreach(var _iter_ in buyshopids)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            items.Clear();
            // The loop runs count times. A count of 0 leaves the list empty, and reading goes
            // straight on to nextrefreshtime.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                shopitems v = new shopitems();
                v.Unmarshal(os);
                items.Add(v);
            }
            // These two fields sit between the lists, so reading them at any other point would
            // misalign every later value.
            nextrefreshtime = os.Unmarshal_ushort();
            handrefreshmoney = os.Unmarshal_ushort();
            buyshopids.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ushort v = os.Unmarshal_ushort();
                buyshopids.Add(v);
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
        /// Closing brackets get no comma after them. Default values print as (4602,[]0,0,[]), and a
        /// single bought id 3 turns the last part into [3,].
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in items)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(nextrefreshtime).Append(',');
            builder.Append(handrefreshmoney).Append(',');
            builder.Append('[');
            foreach(var _iter_ in buyshopids)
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
