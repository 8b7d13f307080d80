/*
 * Wraps message 2305, a list of skill_ball records, each a ball id with its own list of positions,
 * so the payload nests two counted lists. Data.Marshal writes msgid, a ushort count and each
 * skill_ball; Data.Unmarshal reads the count and decodes that many new skill_ball objects. The
 * outer class routes decoded Data to the listeners in Process and converts between bytes and Data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2305 to the room server: splits these balls.
    /// </summary>
    public class split_ball_c2s : IProtocol {

        public static readonly ushort MSGID = 2305;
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
        /// With no subscribed delegate, the data is not passed on and only an error is logged.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:split_ball_c2s no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        /// <summary>
        /// The stream is kept per protocol instance and reloaded with Replace on each call; the
        /// Data returned is new each time.
        /// </summary>
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public List<skill_ball> balls;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2305;
            balls = new List<skill_ball>();
        }

        /// <summary>
        /// Keeps the caller's list itself, which a later Unmarshal on this Data clears and refills.
        /// </summary>
        public Data(List<skill_ball> balls) {
            msgid = 2305;
            this.balls = balls;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal((ushort)balls.Count);
            foreach(var _iter_ in balls)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            balls.Clear();
            // Each new skill_ball starts with its own empty position list, which its Unmarshal
            // fills. For example, a count of 2 reads two ball ids, each followed by its own
            // position count and positions.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                skill_ball v = new skill_ball();
                v.Unmarshal(os);
                balls.Add(v);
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
            builder.Append('[');
            foreach(var _iter_ in balls)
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
