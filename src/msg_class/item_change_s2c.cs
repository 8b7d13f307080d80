/*
 * Carries message 4622 as a Data holding the msgid and a list of itemdata records, and moves it
 * between bytes and objects, with Process passing objects to the subscribed delegates. After the
 * msgid comes a single ushort count for the whole list, then each record, which itemdata.Unmarshal
 * reads as a uint protoid then a uint num. Unmarshal builds a default Data and fills its list from
 * the reused unmarshalOct stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4622: the new counts of the account items that changed; ids 1 to 3 are its money, gold and tokens.
    /// </summary>
    public class item_change_s2c : IProtocol {

        public static readonly ushort MSGID = 4622;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:item_change_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared across calls on this instance; each decode reloads it with new bytes before Data
        /// reads from it.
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
        public List<itemdata> items;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4622;
            items = new List<itemdata>();
        }

        /// <summary>
        /// The list is stored by reference, not copied.
        /// </summary>
        public Data(List<itemdata> items) {
            msgid = 4622;
            this.items = items;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            // The ushort count caps the list at 65,535 items.
            os.Marshal((ushort)items.Count);
            foreach(var _iter_ in items)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            items.Clear();
            // A count of 2 reads two itemdata records, four uints in all; a count of 0 leaves
            // items empty after the Clear above.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                itemdata v = new itemdata();
                v.Unmarshal(os);
                items.Add(v);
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
        /// Items (1,100) and (2,5) print as (4622,[(1,100,),(2,5,),]).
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
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
