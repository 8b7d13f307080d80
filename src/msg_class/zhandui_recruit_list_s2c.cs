using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 1312 reply: seconds left of the apply cool-down, then the recruiting teams.
    /// </summary>
    public class zhandui_recruit_list_s2c : IProtocol {

        public static readonly ushort MSGID = 1312;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:zhandui_recruit_list_s2c no handle ");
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


    /// <summary>
    /// Wire order: msgid, cooltime as a ulong, team count as a ushort, then each team. Marshal and
    /// Unmarshal must agree.
    /// </summary>
    public class Data : IMarshal {
        public ushort msgid;
        public ulong cooltime;
        public List<zhandui_info> list;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 1312;
            cooltime = 0;
            list = new List<zhandui_info>();
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy.
        /// </summary>
        public Data(ulong cooltime, List<zhandui_info> list) {
            msgid = 1312;
            this.cooltime = cooltime;
            this.list = list;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(cooltime);
            // Past 65535 teams the count wraps while every team is still written, so a reader
            // would lose its place.
            os.Marshal((ushort)list.Count);
            foreach(var _iter_ in list)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            cooltime = os.Unmarshal_ulong();
            // This clears teams left by an earlier read, so a reused Data holds only this reply.
            list.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                zhandui_info v = new zhandui_info();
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
        /// For cooltime 30 and an empty list, this gives "(1312,30,[])".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(cooltime).Append(',');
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
