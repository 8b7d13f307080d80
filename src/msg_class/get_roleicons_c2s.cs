/*
 * Packs message 560 (a list of ulong role ids behind the msgid and auth block) into bytes and
 * back, and dispatches decoded objects to listeners. Data gets auth from NetworkManager when
 * built, so callers pass only the ids. The layout is msgid, auth, a ushort count, then each id as
 * a ulong. Unmarshal reads exactly this order and Marshal writes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 560 request: the head icons (and names) of roles, answered by get_roleicons_s2c.
    /// </summary>
    public class get_roleicons_c2s : IProtocol {

        public static readonly ushort MSGID = 560;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_roleicons_c2s no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if given anything but this class's Data.
        /// </summary>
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
        public http_auth auth;
        public List<ulong> roleids;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 560;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            roleids = new List<ulong>();
        }

        /// <summary>
        /// Stores the caller's list by reference, so ids added to it afterwards are sent too.
        /// </summary>
        public Data(List<ulong> roleids) {
            msgid = 560;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.roleids = roleids;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            // A ushort count limits the list to 65,535 ids.
            os.Marshal((ushort)roleids.Count);
            foreach(var _iter_ in roleids)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Fills the auth object the constructor fetched; it is not recreated here.
            auth.Unmarshal(os);
            roleids.Clear();
            // An empty list is sent and read back as a count of 0 followed by no ids.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ulong v = os.Unmarshal_ulong();
                roleids.Add(v);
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
        /// Ids 10 and 20 with an auth of role 5 and key k print (560,(5,k,),[10,20,]).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(auth).Append(',');
            builder.Append('[');
            foreach(var _iter_ in roleids)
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
