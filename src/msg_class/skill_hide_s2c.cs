/*
 * Ties message id 2313 to its payload. skill_hide_s2c is the protocol object that listeners
 * subscribe to, and the nested Data class holds the fields. Unmarshal turns received bytes into a
 * new Data through a reused stream, Process hands that object to every subscribed delegate, and
 * Marshal turns a Data back into bytes. The wire layout is msgid, a ulong player id, a short skill
 * id, an sbyte state, a uint time, then two floats.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2313 from the room server: a player hides (state 1) or shows; hidingtime is the fade in milliseconds.
    /// </summary>
    public class skill_hide_s2c : IProtocol {

        public static readonly ushort MSGID = 2313;
        /// <summary>
        /// Multicast delegate built up by AddReceiveListener and RemoveReceiveListener. It is null
        /// when no listener remains, which Process checks.
        /// </summary>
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
        /// Invokes every subscribed delegate with the decoded object. With none, it only logs an
        /// error through Unity and drops the data.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:skill_hide_s2c no handle ");
            }
        }
        
        /// <summary>
        /// Expects a Data of this nested class; any other object makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream shared by all Unmarshal calls on this instance. Replace loads the new bytes
        /// and Init runs before reading, so two calls running at once would read from the same
        /// buffer.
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
        public ulong playerid;
        public short skillid;
        public sbyte state;
        public uint hidingtime;
        public float weaken;
        public float speedoperate;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2313;
            playerid = 0;
            skillid = 0;
            state = 0;
            hidingtime = 0;
            weaken = 0f;
            speedoperate = 0f;
        }

        public Data(ulong playerid, short skillid, sbyte state, uint hidingtime, float weaken, float speedoperate) {
            msgid = 2313;
            this.playerid = playerid;
            this.skillid = skillid;
            this.state = state;
            this.hidingtime = hidingtime;
            this.weaken = weaken;
            this.speedoperate = speedoperate;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            os.Marshal(skillid);
            os.Marshal(state);
            os.Marshal(hidingtime);
            os.Marshal(weaken);
            os.Marshal(speedoperate);
            return os;
        }

        /// <summary>
        /// Reads in the exact order and widths that Marshal writes. msgid is taken from the stream
        /// as it comes, replacing the 2313 set by the constructor.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            skillid = os.Unmarshal_short();
            state = os.Unmarshal_sbyte();
            hidingtime = os.Unmarshal_uint();
            weaken = os.Unmarshal_float();
            speedoperate = os.Unmarshal_float();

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
            builder.Append(state).Append(',');
            builder.Append(hidingtime).Append(',');
            builder.Append(weaken).Append(',');
            builder.Append(speedoperate).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
