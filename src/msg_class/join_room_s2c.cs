/*
 * Serializes and parses message 2301 from the room server, which carries a room id, its key and a
 * list of room_player records. Data.Marshal writes msgid, roomid and roomkey, then the player
 * count as a ushort, then each player. Data.Unmarshal reads the same layout, taking the count
 * first and then reading that many room_player records. The outer class decodes received bytes
 * through a stream it keeps between calls and hands the result to its listeners via Process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2301 from the room server: the room joined, the key to rejoin it, and its players with their balls.
    /// </summary>
    public class join_room_s2c : IProtocol {

        public static readonly ushort MSGID = 2301;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:join_room_s2c no handle ");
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
        public int roomid;
        public string roomkey;
        public List<room_player> players;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2301;
            roomid = 0;
            roomkey = "";
            players = new List<room_player>();
        }

        public Data(int roomid, string roomkey, List<room_player> players) {
            msgid = 2301;
            this.roomid = roomid;
            this.roomkey = roomkey;
            // The caller's list is stored, not copied, so changes made to it before Marshal show
            // up in the bytes sent. A null list makes Marshal throw on Count.
            this.players = players;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(roomid);
            os.Marshal(roomkey);
            // The count goes out as a ushort ahead of the entries; for example, three players
            // write 3 and then three player records. The reader relies on this prefix to know
            // where the list ends.
            os.Marshal((ushort)players.Count);
            foreach(var _iter_ in players)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            roomid = os.Unmarshal_int();
            roomkey = os.Unmarshal_string();
            // Clearing first stops a reused Data from keeping the players of an earlier message; a
            // count of 0 leaves the list empty.
            players.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                room_player v = new room_player();
                v.Unmarshal(os);
                players.Add(v);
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
            builder.Append(roomid).Append(',');
            builder.Append(roomkey).Append(',');
            // Players print inside brackets, each through its own ToString and followed by a
            // comma, e.g. (2301,7,abc,[p1,p2,],).
            builder.Append('[');
            foreach(var _iter_ in players)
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
