/*
 * Decodes message 1322, the followed-team list: a msgid, a ushort count, then that many zhandui
 * entries, each in zhandui's own field order. Unmarshal clears the Data's list and refills it
 * entry by entry, and Process delivers the filled Data to the listeners. Marshal writes the same
 * count-then-entries layout from the list's current contents.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 1322 reply: the followed teams.
    /// </summary>
    public class zhandui_attentions_s2c : IProtocol {

        public static readonly ushort MSGID = 1322;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:zhandui_attentions_s2c no handle ");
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
        /// The parameterless constructor always sets a new empty list; the other constructor keeps
        /// whatever reference it is given.
        /// </summary>
        public List<zhandui> list;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 1322;
            list = new List<zhandui>();
        }

        /// <summary>
        /// The list is stored by reference, not copied, so the caller's later changes show up in
        /// Marshal, and a later Unmarshal clears the caller's list.
        /// </summary>
        public Data(List<zhandui> list) {
            msgid = 1322;
            this.list = list;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            // The count is written as a ushort, so the list must hold at most 65,535 entries for
            // the reader to get the right number.
            os.Marshal((ushort)list.Count);
            foreach(var _iter_ in list)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Clearing first means a reused Data holds only the entries of the latest message.
            list.Clear();
            // The loop runs once per counted entry: a count of 0 leaves the list empty, and a
            // count of 2 reads two zhandui back to back from the same stream.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                zhandui v = new zhandui();
                v.Unmarshal(os);
                list.Add(v);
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
        /// A list with one default entry prints as "(1322,[(0,,0,,0,0,0,0,0,),])".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in list)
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
