/*
 * Carries message 2311: a ball id and a list of target ball ids. The outer class keeps the
 * listener delegates and converts bytes to a new nested Data and back, and Process passes each
 * decoded Data to the listeners. On the wire the payload is msgid, ballid, a ushort count, then
 * that many ushort ids.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2311 from the room server: the area skill of a ball flies to these balls.
    /// </summary>
    public class skill_hit_s2c : IProtocol {

        public static readonly ushort MSGID = 2311;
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
        /// Without any subscribed listener, the message is only logged as an error and is not
        /// delivered anywhere.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:skill_hit_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        /// <summary>
        /// Creates a fresh Data for every call, so returned objects do not share state, while the
        /// byte buffer unmarshalOct is reused per protocol instance.
        /// </summary>
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public ushort ballid;
        public List<ushort> targetballs;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2311;
            ballid = 0;
            targetballs = new List<ushort>();
        }

        /// <summary>
        /// Stores the caller's list by reference; Unmarshal later clears that same list before
        /// filling it.
        /// </summary>
        public Data(ushort ballid, List<ushort> targetballs) {
            msgid = 2311;
            this.ballid = ballid;
            this.targetballs = targetballs;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(ballid);
            // The count is cast to ushort, so more than 65535 targets would no longer match the
            // number of ids written after it.
            os.Marshal((ushort)targetballs.Count);
            foreach(var _iter_ in targetballs)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            ballid = os.Unmarshal_ushort();
            targetballs.Clear();
            // Reads the count once, then that many ushort ids; a count of 0 yields an empty list.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ushort v = os.Unmarshal_ushort();
                targetballs.Add(v);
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
            builder.Append(ballid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in targetballs)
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
