/*
 * Parses and builds message 3518, which holds an owner id followed by two counted lists, one of
 * leavemsg records and one of strings. Unmarshal reads the owner, then a ushort count and that
 * many leavemsg entries, then a second count and that many strings, so the message list must come
 * first on the wire. Process gives the filled Data to subscribed listeners or logs an error when
 * none are attached. Marshal writes the same sequence back out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3518: the guestbook of owner and the ids of its messages that you like.
    /// </summary>
    public class get_leave_message_s2c : IProtocol {

        public static readonly ushort MSGID = 3518;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_leave_message_s2c no handle ");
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
        public ulong owner;
        public List<leavemsg> messages;
        /// <summary>
        /// These are plain strings rather than records, each written and read with the stream's
        /// string methods.
        /// </summary>
        public List<string> fabulous;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3518;
            owner = 0;
            messages = new List<leavemsg>();
            fabulous = new List<string>();
        }

        public Data(ulong owner, List<leavemsg> messages, List<string> fabulous) {
            msgid = 3518;
            this.owner = owner;
            this.messages = messages;
            this.fabulous = fabulous;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(owner);
            // Each list gets its own ushort count just before its items; a list of more than 65535
            // entries would make its count disagree with what follows.
            os.Marshal((ushort)messages.Count);
            foreach(var _iter_ in messages)
            {
                os.Marshal(_iter_);
            }
            os.Marshal((ushort)fabulous.Count);
            foreach(var _iter_ in fabulous)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            owner = os.Unmarshal_ulong();
            // The list is cleared first so stale entries from a reused Data do not remain.
            messages.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                leavemsg v = new leavemsg();
                v.Unmarshal(os);
                messages.Add(v);
            }
            // This second count is read only after every leavemsg has consumed its bytes, so a
            // change to the leavemsg layout shifts where the count is found.
            fabulous.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                string v = os.Unmarshal_string();
                fabulous.Add(v);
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
            builder.Append(owner).Append(',');
            builder.Append('[');
            foreach(var _iter_ in messages)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            // The two lists print as adjacent bracket groups with no comma between them, so owner
            // 8, no messages and the strings a and b give (3518,8,[][a,b,]).
            builder.Append('[');
            foreach(var _iter_ in fabulous)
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
