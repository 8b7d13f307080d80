/*
 * Builds and reads the reply for message 1314, which carries a team's info, a follow flag and a
 * list of honours. The protocol object hands a decoded reply to its listeners, or logs an error
 * when none is attached, and converts bytes to and from the nested Data. Data writes msgid, info
 * and isattention, then a ushort count followed by each honour, and reads them back in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 1314 reply: the team profile, whether the player follows it (1), then its honours.
    /// </summary>
    public class zhandui_view_s2c : IProtocol {

        public static readonly ushort MSGID = 1314;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:zhandui_view_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        /// <summary>
        /// unmarshalOct is one stream per protocol object, refilled and reset before each decode.
        /// </summary>
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public zhandui_info info;
        public ushort isattention;
        public List<zhdui_honor> honors;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 1314;
            // The constructor makes info and honors so that Unmarshal can fill them in place.
            info = new zhandui_info();
            isattention = 0;
            honors = new List<zhdui_honor>();
        }

        public Data(zhandui_info info, ushort isattention, List<zhdui_honor> honors) {
            msgid = 1314;
            this.info = info;
            this.isattention = isattention;
            this.honors = honors;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(info);
            os.Marshal(isattention);
            // The list length goes first so the reader knows how many entries follow; with two
            // honours the bytes are the count 2, then each honour's own marshaled form.
            os.Marshal((ushort)honors.Count);
            foreach(var _iter_ in honors)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            info.Unmarshal(os);
            isattention = os.Unmarshal_ushort();
            // Clearing first keeps a reused Data from gaining duplicates of earlier honours.
            honors.Clear();
            // The loop counts down from the length it reads, so a length of 0 reads no honours and
            // leaves the list empty.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                zhdui_honor v = new zhdui_honor();
                v.Unmarshal(os);
                honors.Add(v);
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
            builder.Append(info).Append(',');
            builder.Append(isattention).Append(',');
            // Honours print inside brackets, each with a trailing comma, for example
            // (1314,<info>,1,[(Cup,),],).
            builder.Append('[');
            foreach(var _iter_ in honors)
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
