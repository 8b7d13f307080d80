/*
 * Carries message 2312: a short skill id and an sbyte state, passed between the network layer and
 * its listeners. Data.Marshal writes msgid, skillid and state in that order, and Data.Unmarshal
 * reads them back in the same order. The protocol class wraps those calls with a fresh output
 * stream, a reused input stream and a listener event that Process fires.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2312 to the room server: switches the clothes skill on (state 1) or off (0).
    /// </summary>
    public class use_skill_c2s : IProtocol {

        public static readonly ushort MSGID = 2312;
        private event ProtocolDelegate onReceiveEvent;
        public static ushort GetMsgId() {
            return MSGID;
        }

        /// <summary>
        /// Normal event rules apply: adding the same delegate twice makes Process call it twice,
        /// and each RemoveReceiveListener drops one registration.
        /// </summary>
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:use_skill_c2s no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        /// <summary>
        /// The returned Data is always new, but the stream field behind it is reused on every call.
        /// </summary>
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public short skillid;
        public sbyte state;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2312;
            skillid = 0;
            state = 0;
        }

        /// <summary>
        /// state is an sbyte, so it ranges from -128 to 127; the class summary gives 1 for on and 0
        /// for off.
        /// </summary>
        public Data(short skillid, sbyte state) {
            msgid = 2312;
            this.skillid = skillid;
            this.state = state;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(skillid);
            os.Marshal(state);
            return os;
        }

        /// <summary>
        /// Reads the types in the same order and widths Marshal writes them: ushort, then short,
        /// then sbyte.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            skillid = os.Unmarshal_short();
            state = os.Unmarshal_sbyte();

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
        /// Data(5, 1) prints as "(2312,5,1,)", trailing comma included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(skillid).Append(',');
            builder.Append(state).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
