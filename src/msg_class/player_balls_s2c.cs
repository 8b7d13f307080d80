/*
 * Carries a player's ball list from the room server. Unmarshal fills a Data with msgid, playerid
 * and a counted list of ball entries, and Process forwards it to the registered listeners. Marshal
 * writes the same layout, a ushort count followed by each ball's own encoding, so both sides must
 * agree on ball's format.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2306 from the room server: balls of a player, new or changed, where they stand and their weights.
    /// </summary>
    public class player_balls_s2c : IProtocol {

        public static readonly ushort MSGID = 2306;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:player_balls_s2c no handle ");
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
        public ulong playerid;
        public List<ball> balls;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2306;
            playerid = 0;
            balls = new List<ball>();
        }

        /// <summary>
        /// The list passed in is stored as given, not copied, so later changes to it show up when
        /// the message is marshaled.
        /// </summary>
        public Data(ulong playerid, List<ball> balls) {
            msgid = 2306;
            this.playerid = playerid;
            this.balls = balls;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            // The count goes on the wire as a ushort, which limits the list to 65535 entries.
            os.Marshal((ushort)balls.Count);
            foreach(var _iter_ in balls)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            // Clearing first keeps entries from an earlier decode out of the result; a count of
            // zero leaves the list empty.
            balls.Clear();
            // Reads the count once, then decodes that many balls; with a count of 2, the loop runs
            // for len 2 and then len 1.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ball v = new ball();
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
        /// <summary>
        /// Gives msgid, playerid and the balls in brackets, each followed by a comma. For two balls
        /// a and b it prints "(2306,7,[a,b,])", with each ball shown by its own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(playerid).Append(',');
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
