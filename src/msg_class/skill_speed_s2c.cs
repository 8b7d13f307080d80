/*
 * Handles message 2314, whose payload is a ulong player id and a short skill id after the ushort
 * msgid. The protocol class decodes bytes into a new nested Data using a stream it keeps between
 * calls, hands the result to its subscribed delegates in Process, and can also encode a Data into
 * bytes.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2314 from the room server: a player speeds up with this skill.
    /// </summary>
    public class skill_speed_s2c : IProtocol {

        public static readonly ushort MSGID = 2314;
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
        /// Listeners added through AddReceiveListener all receive the same data object. Without
        /// any, Unity logs an error and nothing else happens.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:skill_speed_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        /// <summary>
        /// Reuses unmarshalOct across calls by loading each new byte array with Replace, but builds
        /// a new Data every time, so earlier results are not overwritten.
        /// </summary>
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public ulong playerid;
        public short skillid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2314;
            playerid = 0;
            skillid = 0;
        }

        public Data(ulong playerid, short skillid) {
            msgid = 2314;
            this.playerid = playerid;
            this.skillid = skillid;
        }
        
        /// <summary>
        /// Field order msgid, playerid, skillid must match Unmarshal. For example, msgid 2314,
        /// player 7 and skill 3 go out as a ushort, a ulong and a short.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            os.Marshal(skillid);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            skillid = os.Unmarshal_short();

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
            builder.Append(playerid).Append(',');
            builder.Append(skillid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
