/*
 * Handles message 2308, whose Data holds a ball id, a ballpos value and a list of target ball ids,
 * with the list written as a ushort count followed by each id. The protocol class turns a Data
 * into bytes and back and forwards decoded objects to its listeners; this message carries no auth
 * block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2308 to the room server: the blast skill of a ball hits these balls.
    /// </summary>
    public class blast_enemy_c2s : IProtocol {

        public static readonly ushort MSGID = 2308;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:blast_enemy_c2s no handle ");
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
        public ushort ballid;
        public pos ballpos;
        public List<ushort> targetballs;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2308;
            ballid = 0;
            // The parameterless constructor builds an empty pos and list so Unmarshal can fill
            // them in place.
            ballpos = new pos();
            targetballs = new List<ushort>();
        }

        public Data(ushort ballid, pos ballpos, List<ushort> targetballs) {
            msgid = 2308;
            this.ballid = ballid;
            this.ballpos = ballpos;
            this.targetballs = targetballs;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(ballid);
            // ballpos sits between the ball id and the target count; Unmarshal reads it back with
            // pos.Unmarshal at the same point.
            os.Marshal(ballpos);
            // Targets 7, 12 and 30 are written as count 3, then 7, 12, 30.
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
            ballpos.Unmarshal(os);
            // Clearing first means the list holds only the ids from this stream; a count of 0
            // leaves it empty.
            targetballs.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                // Each target id is read as a ushort, the same type as ballid.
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
            builder.Append(ballpos).Append(',');
            builder.Append('[');
            // Targets appear in brackets after ballpos, each followed by a comma.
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
