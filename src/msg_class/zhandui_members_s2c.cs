using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 1324 reply: the leader, the applications waiting for the leader, then the members.
    /// </summary>
    public class zhandui_members_s2c : IProtocol {

        /// <summary>
        /// Data sets msgid to this same 1324, and Unmarshal reads msgid from the wire without
        /// checking it against this value.
        /// </summary>
        public static readonly ushort MSGID = 1324;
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
        /// With no listener attached, the reply is only logged and then dropped.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:zhandui_members_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream serves every Unmarshal call on this instance, so two calls running at once
        /// would share its read state.
        /// </summary>
        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    /// <summary>
    /// Wire order: msgid, leaderid, applynum, member count as a ushort, then each member. Marshal
    /// and Unmarshal must keep this order.
    /// </summary>
    public class Data : IMarshal {
        public ushort msgid;
        public ulong leaderid;
        public ushort applynum;
        public List<zhanduirole> members;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 1324;
            leaderid = 0;
            applynum = 0;
            members = new List<zhanduirole>();
        }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list show up here.
        /// </summary>
        public Data(ulong leaderid, ushort applynum, List<zhanduirole> members) {
            msgid = 1324;
            this.leaderid = leaderid;
            this.applynum = applynum;
            this.members = members;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(leaderid);
            os.Marshal(applynum);
            // Past 65535 members the count wraps, but every member is still written, so a reader
            // would lose its place.
            os.Marshal((ushort)members.Count);
            foreach(var _iter_ in members)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            leaderid = os.Unmarshal_ulong();
            applynum = os.Unmarshal_ushort();
            // Without this, reusing a Data would add new members after the ones from the last
            // read.
            members.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                zhanduirole v = new zhanduirole();
                v.Unmarshal(os);
                members.Add(v);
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
        /// For leader 7, 2 applications and one member (5, Ann), this gives
        /// "(1324,7,2,[(5,Ann,),])".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(leaderid).Append(',');
            builder.Append(applynum).Append(',');
            builder.Append('[');
            foreach(var _iter_ in members)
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
